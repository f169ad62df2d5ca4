using UnityEngine;

public class ResetOnDie : MonoBehaviour {

	public static Transform limit;

	// Use this for initialization
	void Start () {

		// The static outlives the reload, but a destroyed Transform tests equal to null, so it is
		// found again.
		if(limit == null)
		{
			limit = GameObject.Find("limit").transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.y < limit.position.y)
		{
			Application.LoadLevel(0);
		}
	}
}
