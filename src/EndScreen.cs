/*
 * Loads the Credits scene when the Jump button is pressed.
 */
using UnityEngine;

public class EndScreen : MonoBehaviour {

	void Update () {
		if (Input.GetButtonDown ("Jump")) {
			Application.LoadLevel ("Credits");
		}
	}
}
