/*
 * Eases the camera toward its target each frame, then clamps it so the orthographic view stays
 * within cameraBounds. Start builds those bounds from the total width of LevelGenerator's chunks.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject target;
	public Texture2D background;
	public Rect cameraBounds;

	private Vector3 cameraTarget;
	private float cameraSpeed = 5.0f;

	void Start () {
		float totalLevelSize = 0;
		GameObject[] chunks = GameObject.Find ("Game Controller").GetComponent<LevelGenerator> ().chunks;
		for (int i = 0; i < chunks.Length; i++) {
			totalLevelSize += chunks [i].GetComponent<Chunk> ().size;
		}
		// Update treats position as the centre, so the bounds cover x from 0 to the level width
		// and y from 0 to 200.
		cameraBounds = new Rect (totalLevelSize / 2, 100, totalLevelSize, 200);
	}

	void Update () {
		cameraTarget = new Vector3 (target.transform.position.x, target.transform.position.y, target.transform.position.z - 10);
		// The lerp factor is deltaTime × 5, so each frame closes that fraction of the remaining
		// gap.
		transform.position = Vector3.Lerp (transform.position, cameraTarget, Time.deltaTime * cameraSpeed);
		float x, y;
		float height = 2f * camera.orthographicSize;
		float width = height * camera.aspect;
		// A zero-sized rectangle turns clamping off.
		if (cameraBounds.size != Vector2.zero) {
			// The view's half-size is kept inside the bounds. A centre of 200, a width of 400 and
			// a view width of 30 give x in [15, 385].
			x = Mathf.Clamp (transform.position.x, (cameraBounds.position.x - cameraBounds.size.x / 2) + width / 2, (cameraBounds.position.x + cameraBounds.size.x / 2) - width / 2);
			y = Mathf.Clamp (transform.position.y, (cameraBounds.position.y - cameraBounds.size.y / 2) + height / 2, (cameraBounds.position.y + cameraBounds.size.y / 2) - height / 2);
		} else {
			x = transform.position.x;
			y = transform.position.y;
		}
		// z is forced to -10, overriding any z the lerp produced.
		transform.position = new Vector3(x, y, -10);
	}

	void OnDrawGizmosSelected () {
		Gizmos.color = Color.white;
		Gizmos.DrawWireCube (cameraBounds.position, cameraBounds.size);
	}
}
