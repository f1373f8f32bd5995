/*
 * Builds a scene with one chunk of size 20 holding a single block, runs one engine frame, and
 * checks the block both in play mode and with Application.isPlaying cleared.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class BlockTests {

	/// <summary>
	/// Set inside the scene callback, so it points at the block that Engine.Load (0) creates.
	/// </summary>
	GameObject block;

	void Load () {
		Engine.Reset ();
		Engine.AddScene ("Chunk", () => {
			GameObject chunk = new GameObject ("Chunk");
			chunk.AddComponent<Chunk> ().size = 20;
			block = new GameObject ("Block");
			block.transform.parent = chunk.transform;
			block.AddComponent<Block> ();
		});
		Engine.Load (0);
	}

	[Fact]
	public void InPlayABlockJoinsTheSolidLayerAndRemovesItself () {
		Load ();
		Engine.Frame ();
		Assert.Equal (8, block.layer);
		Assert.Null (block.GetComponent<Block> ());
	}

	[Fact]
	public void InTheEditorABlockMovedPastItsChunksEdgeIsPutBack () {
		Load ();
		// Cleared after loading, so only the next frame runs as if in the editor.
		Application.isPlaying = false;
		block.transform.position = new Vector3 (50, 0, 0);
		Engine.Frame ();
		// The chunk's size is 20, so the pulled-back block is expected at x 9.5.
		Assert.Equal (9.5f, block.transform.position.x);
	}
}
