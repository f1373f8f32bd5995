/*
 * Holds a chunk's width and draws it as a 200-unit-tall editor gizmo.
 */
using UnityEngine;

public class Chunk : MonoBehaviour {

	public float size;

	void OnDrawGizmos() {
		Gizmos.DrawWireCube (transform.position, new Vector3(size, 200, 0));
	}
}
