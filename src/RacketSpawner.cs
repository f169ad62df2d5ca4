/*
 * Spawns one random prefab at start as a child of this object, then turns it by a random angle
 * about this object's up axis.
 */
using UnityEngine;

public class RacketSpawner : MonoBehaviour {
	
	public GameObject[] phonePrefabs;
	public GameObject phoneSpawn;
	
	// Use this for initialization
	void Start () {
		
		phoneSpawn = Instantiate(phonePrefabs[Random.Range(0,phonePrefabs.Length)], transform.position,transform.rotation) as GameObject;
		phoneSpawn.transform.parent = gameObject.transform;
		
		// Integer bounds give whole-degree angles from 0 to 359.
		phoneSpawn.transform.rotation = Quaternion.AngleAxis(Random.Range(0,360),gameObject.transform.up)  * transform.rotation ;
		
	}
	
}
