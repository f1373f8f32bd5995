using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Credits screen: it returns to scene 0 after 25 seconds, or sooner when Jump is pressed.
/// </summary>
public class credit: MonoBehaviour {
	void Start () {
		StartCoroutine ("ReturnToMenu");
	}
	IEnumerator ReturnToMenu ()	{
		Debug.Log ("Before Waiting 25 seconds");
		yield return new WaitForSeconds (25);
		Debug.Log ("After Waiting 25 Seconds");

		Application.LoadLevel (0);
	}
	void Update (){

		// Only a new press counts, so the Jump that loaded the credits from the end screen does not
		// skip them.
		if (Input.GetButtonDown ("Jump")) {

			Application.LoadLevel (0);
		} 
	}
}
