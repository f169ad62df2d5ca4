/*
 * Spawns a copy of the rocket body at this object's position and rotation and launches it forward
 * at speed, once on start and again on each press of the A key.
 */
using UnityEngine;

public class Fire1 : MonoBehaviour {
	
	
	public Rigidbody rocket;
 
	public float speed = 10;
	
	// Use this for initialization
	void Start () {
		
		Rigidbody rocketClone = Instantiate(rocket,transform.position,transform.rotation) as Rigidbody;
		rocketClone.velocity = transform.forward * speed;
		
	}
	
	void FireRocket(){
		
		Rigidbody rocketClone = Instantiate(rocket,transform.position,transform.rotation) as Rigidbody;
		rocketClone.velocity = transform.forward * speed;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)){
			
			FireRocket();
			
		}
		
		
	}
}
