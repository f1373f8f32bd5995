/*
 * In the editor, keeps a block's collider inside its parent Chunk's width and 200-unit height
 * while it is moved. In play mode, Start puts the object on the "Solid" layer and destroys this
 * component, so the clamping never runs in play.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[ExecuteInEditMode]
public class Block : MonoBehaviour {

	private BoxCollider2D box;

	void Awake () {
		box = GetComponent<BoxCollider2D> ();
	}

	void Start () {
		if (Application.isPlaying) {
			gameObject.layer = LayerMask.NameToLayer ("Solid");
			Destroy (this);
		}
	}

	void Update () {
		if (transform.parent != null) {
			Chunk chunk = transform.parent.gameObject.GetComponent<Chunk> ();
			if (chunk != null) {
				// Each bound is pulled in by the scaled collider half-size and shifted by its
				// offset. A chunk at x 0 of size 40, with a box of size 2, offset 0 and scale 1,
				// clamps x to [-19, 19].
				transform.position = new Vector2 (Mathf.Clamp (transform.position.x, chunk.gameObject.transform.position.x - chunk.size / 2 + ((box.size.x / 2 - box.center.x) * (transform.localScale.x)), chunk.gameObject.transform.position.x + chunk.size / 2 - ((box.size.x / 2 + box.center.x) * (transform.localScale.x))), Mathf.Clamp (transform.position.y, chunk.gameObject.transform.position.y - 100 + ((box.size.y / 2 - box.center.y) * (transform.localScale.y)), chunk.gameObject.transform.position.y + 100 - ((box.size.y / 2 + box.center.y) * (transform.localScale.y))));
			}
		}
	}

}
