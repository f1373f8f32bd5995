/*
 * Builds the level once at start from prefabs loaded out of the Resources folders "Tier 1", "Tier
 * 2" and "Tier 3". The start module comes first, then levelChunks middle chunks, then the end
 * module, placed left to right edge to edge. Each third of the middle chunks draws from the tier
 * set for it in moduleTiers. GetModule removes each pick, so no prefab repeats within one level.
 * Background and CameraController read the resulting chunks array.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGenerator : MonoBehaviour {

	private List<GameObject> tier1 = new List<GameObject>();
	private List<GameObject> tier2 = new List<GameObject>();
	private List<GameObject> tier3 = new List<GameObject>();
	/// <summary>
	/// Tier number (1 to 3) for each third of the level; any other value makes GetModule return
	/// null.
	/// </summary>
	public static int[] moduleTiers = new int[3];
	public static int levelChunks = 6; // Number of chunks WITHIN level; not including start and end chunks
	[HideInInspector]public GameObject[] chunks;

	void Start () {
		// Two more than levelChunks, for the start and end modules.
		chunks = new GameObject[levelChunks + 2];
		GameObject container = new GameObject ("Level");
		GameObject[] pieces1 = Resources.LoadAll<GameObject>("Tier 1");
		GameObject[] pieces2 = Resources.LoadAll<GameObject>("Tier 2");
		GameObject[] pieces3 = Resources.LoadAll<GameObject>("Tier 3");
		foreach (GameObject piece in pieces1) {
			tier1.Add (piece);
		}
		foreach (GameObject piece in pieces2) {
			tier2.Add (piece);
		}
		foreach (GameObject piece in pieces3) {
			tier3.Add (piece);
		}
		float size = 0;
		for (int i = 0; i < chunks.Length; i++) {
			GameObject pick;
			if (i == 0) {
				chunks [i] = Instantiate (Resources.Load<GameObject>("StartModule")) as GameObject;
				chunks [i].name = "Start";
			} else if (i == chunks.Length - 1) {
				chunks [i] = Instantiate (Resources.Load <GameObject> ("EndModule")) as GameObject;
				chunks [i].name = "End";
			} else {
				pick = null;
				// With levelChunks 6, integer division gives 2. Indices 1–2 use moduleTiers[0],
				// 3–4 use moduleTiers[1], and 5–6 use moduleTiers[2].
				if (i <= levelChunks / 3 && i > 0) {
					pick = GetModule (moduleTiers [0]);
				}
				if (i <= (levelChunks / 3 * 2) && i > levelChunks / 3) {
					pick = GetModule (moduleTiers [1]);
				}
				if (i <= (levelChunks / 3 * 3) && i > levelChunks / 3 * 2) {
					pick = GetModule (moduleTiers [2]);
				}
				chunks [i] = Instantiate (pick) as GameObject;
				chunks [i].name = pick.name;
			}
			// Each chunk is centred half its own size past the running edge, at y 100. A start
			// chunk of size 40 sits at x 20, and a following chunk of size 60 sits at x 70.
			chunks [i].transform.position = new Vector3 (size + (chunks [i].GetComponent<Chunk> ().size / 2), 100, 0);
			// size becomes this chunk's right edge, where the next chunk begins.
			size = chunks [i].transform.position.x + chunks [i].GetComponent<Chunk> ().size / 2;
			chunks[i].transform.parent = container.transform;
		}
	}

	/// <summary>
	/// Returns a random prefab from the requested tier, which has an exclusive upper bound, and
	/// removes it from that tier's list.
	/// </summary>
	private GameObject GetModule (int tier) {
		GameObject piece = null;
		switch (tier) {
		case 1:
			piece = tier1[Random.Range(0, tier1.Count)];
			tier1.Remove (piece);
			break;
		case 2:
			piece = tier2[Random.Range(0, tier2.Count)];
			tier2.Remove (piece);
			break;
		case 3:
			piece = tier3[Random.Range(0, tier3.Count)];
			tier3.Remove (piece);
			break;
		};
		return piece;
	}
}
