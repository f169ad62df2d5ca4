/*
 * Each left mouse click fires a randomly picked prefab with a random sound pitch, a random tilt
 * per axis and a random scale per axis, launching it forward at speed.
 */
using UnityEngine;

public class PlayerCannon : MonoBehaviour {
	
	public GameObject[] ballPrefabs;
	public Rigidbody jnt;
 	public AudioSource audio;
 	private float nextFire;
 	public float speed = 10;
 	public float fireRate = 0.1f;
 	public bool fire = true;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
	}
	
	
	void FireRocket(){
		audio.pitch = Random.Range(0.6f,1.4f);
		audio.Play();
		// These Random.Range calls use integer bounds, so each axis gets -45 to 44 degrees.
		GameObject newK = Instantiate(ballPrefabs[Random.Range(0,ballPrefabs.Length)], transform.position,Quaternion.Euler(Random.Range(-45,45),Random.Range(-45,45),Random.Range(-45,45))) as GameObject;
		
		
		newK.transform.localScale = new Vector3(Random.Range(0.6f,1.2f),Random.Range(0.6f,1.2f),Random.Range(0.6f,1.2f));
		// The Rigidbody is looked up on the clone's root object only, not on its children.
		jnt = newK.GetComponent<Rigidbody>();
		jnt.velocity = transform.forward * speed;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time > nextFire && fire){
			nextFire = Time.time + fireRate;
		}
		if(Input.GetMouseButtonDown(0)){
			FireRocket();
		}
	}
}
