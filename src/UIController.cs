/*
 * Shows the first sprite, swaps to the second after 5 seconds, hides the image after 10 seconds,
 * then shows maxheight every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIController : MonoBehaviour {
	
	public Image img;
	/// <summary>
	/// Needs at least two sprites, read by Start and Change1.
	/// </summary>
	public Sprite[] txtrs;
	
	public float maxheight;
	public Text score;
	private bool showscore;
	
	// Use this for initialization
	void Start () {
		img.sprite = txtrs[0];
		StartCoroutine(Change1(5f));
		StartCoroutine(Change2(10f));
		
		
	}
	// Update is called once per frame
	void Update () {
	
		if(showscore){
			// Rounds to three decimals: 2.34567 becomes 2346/1000, shown as 2.346.
			score.text = "je tower iz " + Mathf.Round(maxheight*1000)/1000 + "m tall!";
		}
	}
	
	IEnumerator Change1(float waitTime) {
		
        yield return new WaitForSeconds(waitTime);
		img.sprite = txtrs[1];
		
    }
	IEnumerator Change2(float waitTime) {
		
        yield return new WaitForSeconds(waitTime);
		img.enabled = false;
		showscore = true;
    }
	
}
