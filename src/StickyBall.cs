/*
 * Welds itself to the first thing it hits and then removes this script; until then, it destroys
 * its root object once it falls below the limit object.
 */
using UnityEngine;

public class StickyBall : MonoBehaviour {
	
	public static Transform limit;
	
	// Use this for initialization
	void Start () {
		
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
		
		FixedJoint fx;
		
		fx = gameObject.AddComponent<FixedJoint>();
		fx.connectedBody = collision.rigidbody;
		
		
		Destroy(GetComponent<StickyBall>());
	}
}
