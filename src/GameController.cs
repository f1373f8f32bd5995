/*
 * Holds the current checkpoint object, written by Checkpoint triggers and read by them each frame.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	public GameObject checkpoint;

}
