/*
 * Plays the attached sound on collisions faster than 3 units per second, pitched higher for harder
 * impacts.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]

public class BlingAudio2 : MonoBehaviour {
	
	public 	GameObject 	lastHitObject;
	
	private AudioSource audio;
	
	public static Transform limit;
	
	public float pitchHigh = 5;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
	}
	
	void OnCollisionEnter(Collision collision){
		
		if(collision.relativeVelocity.magnitude>3){
			
			// Speed 20 or more gives pitch 6, while speed 11.5 gives 0.5 here and so pitch 3.15.
			pitchHigh = Mathf.Clamp((collision.relativeVelocity.magnitude-3)/17, 0,1);
			audio.pitch = (pitchHigh*5.7f)+0.3f;
			
			audio.Play();
		
		}
	}
	
}
