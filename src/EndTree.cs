/*
 * Sets end on the PlayerController two parents above any Player-tagged collider entering the
 * trigger.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class EndTree : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player") {
			col.gameObject.transform.parent.transform.parent.GetComponent<PlayerController> ().end = true;
		}
	}
}
