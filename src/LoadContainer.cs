using UnityEngine;

public class LoadContainer : MonoBehaviour {

	[SerializeField]
    GameObject data;

	public string name
    {
    	get { return data.name; }
    }

	public void AddData(GameObject data)
	{
		//This will be for dynamically loading data we want to preserve between scenes.
		this.data = data;
	}

	public GameObject GetData()
	{
		return data;
	}
}
