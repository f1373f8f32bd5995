/*
 * Builds a tiled backdrop at start: a 5 by 5 grid of the main image under this object, a 5 by 5
 * grid of sky tiles under a "Parallax" object, and a row of mountain tiles under a "Mountains"
 * object. The mountain row's length comes from the chunk sizes in LevelGenerator's chunks array,
 * so that array must be filled first. Each frame Update moves this object and the sky parent to
 * the camera position less its remainder by one tile size. This keeps both grids around the
 * camera, while the mountain row stays where Start put it.
 */
using UnityEngine;

public class Background : MonoBehaviour {

	public Sprite image;
	public Sprite parallaxImage;
	public Sprite mountainImage;

	private GameObject parallax;
	private GameObject mountainRange;
	private GameObject[] mountains;
	private GameObject[] objects = new GameObject[25];
	private GameObject[] sky = new GameObject[25];

	void Start () {
		parallax = new GameObject ("Parallax");
		mountainRange = new GameObject ("Mountains");
		float totalLevelSize = 0;
		GameObject[] chunks = GameObject.Find ("Game Controller").GetComponent<LevelGenerator> ().chunks;
		for (int i = 0; i < chunks.Length; i++) {
			totalLevelSize += chunks [i].GetComponent<Chunk> ().size;
		}
		// The level width over 57.36, plus two extra tiles, truncated by the int cast. For
		// example, 400 units gives 6.97 + 2 = 8.97, which becomes 8 tiles.
		mountains = new GameObject[(int)(totalLevelSize / 57.36f + 2)];
		for (int i = 0; i < mountains.Length; i++) {
			mountains [i] = new GameObject ("Tile");
			// Each step is 57.36 less 0.08, so neighbouring tiles overlap a little. Tile 3 sits at
			// x = 172.08 - 0.24 = 171.84.
			mountains [i].transform.position = new Vector3 (i * 57.36f - i * 0.08f, 15, -5);
			mountains [i].AddComponent<SpriteRenderer> ();
			mountains [i].GetComponent<SpriteRenderer> ().sprite = mountainImage;
			mountains [i].GetComponent<SpriteRenderer> ().sortingLayerName = "Background";
			mountains [i].GetComponent<SpriteRenderer> ().sortingOrder = 1;
			mountains [i].layer = LayerMask.NameToLayer ("Parallax");
			mountains [i].transform.parent = mountainRange.transform;
		}
		for (int i = 0; i < objects.Length; i++) {
			objects [i] = new GameObject ("Tile");
			SpriteRenderer rend = objects [i].AddComponent<SpriteRenderer> ();
			rend.sprite = image;
			rend.sortingLayerName = "Background";
			rend.sortingOrder = 0;
			objects [i].transform.parent = transform;

			sky [i] = new GameObject ("Tile");
			sky [i].layer = LayerMask.NameToLayer ("Parallax");
			rend = sky [i].AddComponent<SpriteRenderer> ();
			rend.sprite = parallaxImage;
			rend.sortingLayerName = "Background";
			rend.sortingOrder = 0;
			sky [i].transform.parent = parallax.transform;
		}
		int j = 0;
		for (int i = 0; i < 5; i++) {
			for (int k = 0; k < 5; k ++) {
				// Tile size is the sprite's texture rectangle divided by 100. The 1.5-tile offset
				// spans the grid from -1.5 to 2.5 tiles on each axis.
				objects [j].transform.position = new Vector2 (i * image.textureRect.size.x / 100, k * image.textureRect.size.y / 100) - new Vector2 (image.textureRect.size.x / 100 * 3 / 2, image.textureRect.size.y / 100 * 3 / 2);
				// The offsets are 2.5 times each step, 144.2 = 2.5 × 57.68 and 80.875 = 2.5 ×
				// 32.35. Columns run from x = -144.2 to 86.2, and rows from y = -65.875 to 63.525.
				sky [j].transform.position = new Vector3 (i * 57.68f - i * 0.08f, k * 32.35f + 15, -5) - new Vector3 (144.2f, 80.875f, 0);
				j += 1;
			}
		}
	}

	void Update () {
		// C# % keeps the sign of the dividend. With 10-unit tiles, camera x 23 gives 20, and x -23
		// gives -20.
		transform.position = new Vector3 (Camera.main.transform.position.x - Camera.main.transform.position.x % (image.textureRect.size.x / 100), Camera.main.transform.position.y - Camera.main.transform.position.y % (image.textureRect.size.y / 100), 0);
		// The same snapping, using the sky grid's 57.68 by 32.35 spacing.
		parallax.transform.position = new Vector3 (Camera.main.transform.position.x - Camera.main.transform.position.x % 57.68f, Camera.main.transform.position.y - Camera.main.transform.position.y % 32.35f, 0);
	}

}
