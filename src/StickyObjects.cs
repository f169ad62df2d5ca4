/*
 * On the first collision faster than 1 unit per second, plays a randomly pitched sound, welds to
 * what it hit, raises the UI's maxheight if it is higher, and removes this script.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]

public class StickyObjects : MonoBehaviour {
	
	public static Transform limit;
	
	private AudioSource audio;
	
	public UIController ucont;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		// Requires a scene object named Canvas carrying a UIController.
		ucont = GameObject.Find("Canvas").GetComponent<UIController>();
		
		if(limit == null)
		{
			limit = GameObject.Find("limit").transform;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.y < limit.position.y)
		{
			Destroy(transform.root.gameObject);
		}
	}
	void OnCollisionEnter(Collision collision){
		
		if(collision.relativeVelocity.magnitude>1){
			FixedJoint fx;
			
			audio.pitch = Random.Range(0.7f,2);
			audio.Play();
			
			fx = gameObject.AddComponent<FixedJoint>();
			fx.connectedBody = collision.rigidbody;
			if(ucont.maxheight <= transform.position.y){
				ucont.maxheight = transform.position.y;
			}
			
			// Removing the script stops both the fall check and further welds, so each object
			// sticks once.
			Destroy(GetComponent<StickyObjects>());
		}
	}
}
