/*
 * Fires a random prefab on the A key, or by chance when hit hard, using the last hard hit's speed
 * as the launch speed.
 */
using UnityEngine;

public class PrefabCanonRacket : MonoBehaviour {
	
	public GameObject[] ballPrefabs;
	public Rigidbody jnt;
 	public AudioSource audio;
 	public float speed = 10;
	public GameObject PrefabCanon;
	public float colVelocity;
	public float colChance = 85;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		colChance = 85;
		
	}
	
	
	void FireRocket(){
		audio.Play();
		GameObject newK = Instantiate(ballPrefabs[Random.Range(0,ballPrefabs.Length)], transform.position,transform.rotation) as GameObject;
		jnt = newK.GetComponentInChildren<Rigidbody>();
		jnt.velocity = transform.forward * colVelocity;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)){
			FireRocket();
		}
		
	}
	
	
	void OnCollisionEnter(Collision collision){
		
		// Random.Range(0,100) returns 0 to 99, so with colChance 85 a hit fires only for 86 to 99,
		// a 14% chance.
		if(collision.relativeVelocity.magnitude>5 && Random.Range(0,100)>colChance){
			colVelocity = collision.relativeVelocity.magnitude;
			FireRocket();
			// Each collision shot lowers colChance by 4, raising the odds, but never below 55,
			// which gives 44%.
			colChance = Mathf.Clamp(colChance-4,55,colChance);
		}
	}
}
