/*
 * While fire is true, every frame past nextFire spawns a random prefab, plays the sound and
 * launches the prefab forward at speed.
 */
using UnityEngine;

public class PrefabCanonMaster2 : MonoBehaviour {
	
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
		audio.Play();
		GameObject newK = Instantiate(ballPrefabs[Random.Range(0,ballPrefabs.Length)], transform.position,transform.rotation) as GameObject;
		jnt = newK.GetComponentInChildren<Rigidbody>();
		jnt.velocity = transform.forward * speed;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time > nextFire && fire){
			// With fireRate 0.1, shots are at least 0.1 seconds apart and never more than one per
			// frame.
			nextFire = Time.time + fireRate;
			FireRocket();
		}
		
	}
}
