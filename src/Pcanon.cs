/*
 * Each left mouse click plays the attached sound and spawns a randomly chosen prefab at this
 * object's pose, launching it forward at speed.
 */
using UnityEngine;

public class Pcanon : MonoBehaviour {
	public GameObject[] ballPrefabs;
	public Rigidbody jnt;
 	public AudioSource audio;
 	public float speed = 10;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
	}
	void FireRocket(){
		audio.Play();
		GameObject newK = Instantiate(ballPrefabs[Random.Range(0,ballPrefabs.Length)], transform.position,transform.rotation) as GameObject;
		// Velocity goes to the first Rigidbody found on the clone or its children.
		jnt = newK.GetComponentInChildren<Rigidbody>();
		jnt.velocity = transform.forward * speed;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			FireRocket();
		}
	}
}
