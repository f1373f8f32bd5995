using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Credits screen: it returns to scene 0 after 25 seconds, or sooner while Jump is held.
/// </summary>
public class credit: MonoBehaviour {
	void Start () {
		StartCoroutine ("MyMethod");
	}
	IEnumerator MyMethod ()	{
		Debug.Log ("Before Waiting 25 seconds");
		yield return new WaitForSeconds (25);
		Debug.Log ("After Waiting 25 Seconds");

		Application.LoadLevel (0);
	}
	void Update (){

		// GetButton fires on every frame it is held, not just on the press.
		if (Input.GetButton ("Jump")) {

			Application.LoadLevel (0);
		} 
	}
}
