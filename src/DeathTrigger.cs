/*
 * Turns its collider into a trigger and calls Respawn on the PlayerController two parents above
 * any Player-tagged collider that enters.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class DeathTrigger : MonoBehaviour {

	void Awake () {
		gameObject.GetComponent<BoxCollider2D> ().isTrigger = true;
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player") {
			col.transform.parent.transform.parent.gameObject.GetComponent<PlayerController> ().Respawn ();
		}
	}
}
