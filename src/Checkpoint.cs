/*
 * Marks the object as the game's current checkpoint when the player enters it. Each frame it shows
 * the active or inactive sprite, depending on whether GameController points at this object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class Checkpoint : MonoBehaviour {

	private GameController controller;
	public Sprite activeSprite;
	public Sprite inactiveSprite;
	private SpriteRenderer rend;

	void Awake () {
		controller = GameObject.Find ("Game Controller").GetComponent<GameController>();
		rend = GetComponent<SpriteRenderer> ();
		// Loading these from Resources replaces any sprites assigned in the inspector.
		inactiveSprite = Resources.Load<Sprite> ("portal-red");
		activeSprite = Resources.Load<Sprite> ("portal-green");
	}

	void Update () {
		if (controller.checkpoint != gameObject) {
			rend.sprite = inactiveSprite;
		} else {
			rend.sprite = activeSprite;
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player") {
			GameObject.Find ("Game Controller").GetComponent<GameController> ().checkpoint = gameObject;
		}
	}
}
