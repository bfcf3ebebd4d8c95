/*
 * On Start, instantiates the prefab once at the spawner's position and rotation and parents it
 * under the spawner. Later Spawn calls return that instance, and a new one is made only after it
 * has been destroyed.
 */
using UnityEngine;

// handles simple spawning of a predetermined character on startup
// call spawn in order to generate that prefab 

public class CharacterSpawner : MonoBehaviour {

    public GameObject prefab;

    public GameObject instance { get; private set; }
    
    protected void Start() {
	Spawn();
    }
    
    public GameObject Spawn() {
	if( instance == null ) {
	    Transform parent = transform;
	    instance = (GameObject)Instantiate( prefab, parent.position, parent.rotation );
	    instance.transform.parent = parent;
	}
	return instance;
    }
}
