using System.Collections.Generic;
using SLinq;
using UnityEngine;

public class RigidbodyConfigurator : MonoBehaviour
{
    [System.Serializable]
    public class Configuration
    {
        public string name;
        public float drag;
        public float angularDrag;

        public Configuration(string name, Rigidbody rb)
        {
            this.name = name;
            this.drag = rb.drag;
            this.angularDrag = rb.angularDrag;
        }

        //this looks redundant but allows us to alter the Apply function to capture more functionality
        //while the serializable structure allows us to edit configurations in the unity inspector without altering the rigidbodyconfigurator
        public void Apply(Rigidbody rb)
        {
            rb.drag = drag;
            rb.angularDrag = angularDrag;
        }
    }

    [SerializeField]
    private Configuration[] _configurations;

    private Dictionary<string, Configuration> configurations;

    public void SetConfiguration(string id = "default")
    {
        if(configurations == null)
        {
            configurations = _configurations.ToDictionary(c => c.name);
            configurations["default"] = new Configuration("default", rigidbody);
        }

        configurations[id].Apply(rigidbody);
    }
}
