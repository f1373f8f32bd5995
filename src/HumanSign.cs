/*
 * Sets the player's animal to Human through the PlayerController two parents above a Player-tagged
 * collider.
 */
using UnityEngine;

public class HumanSign : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player") {
			col.gameObject.transform.parent.transform.parent.GetComponent<PlayerController> ().animal = PlayerController.Animal.Human;
		}
	}
}
