/*
 * Launches a copy of the rocket prefab forward at speed once on start and again on each Space key
 * press.
 */
using UnityEngine;

public class PrefabCanon : MonoBehaviour {
	
	public GameObject rocket;
	public Rigidbody jnt;
 
	public float speed = 10;
	
	// Use this for initialization
	void Start () {
		// Start needs the Rigidbody on the clone's root object, while FireRocket also finds one on
		// a child.
		GameObject newK = Instantiate(rocket,transform.position,transform.rotation) as GameObject;
		newK.GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}
	
	void FireRocket(){
		
		GameObject newK = Instantiate(rocket,transform.position,transform.rotation) as GameObject;
		jnt = newK.GetComponentInChildren<Rigidbody>();
		jnt.velocity = transform.forward * speed;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)){
			FireRocket();
		}
		
	}
	
}
