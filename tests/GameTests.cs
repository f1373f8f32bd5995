/*
 * Drives whole games through Program.Play, one input line per call, and checks the results through
 * scene objects, GUI.drawn and Application.loadedLevelName. Each test starts from Program.Setup,
 * which Quiz and Level both call, and so does not depend on what earlier tests left behind. Lines
 * are a frame count with held inputs, such as "60 Horizontal=1", or a click at screen coordinates.
 * The lookup properties find the player and the game controller by name, so they work only after a
 * level has loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays each job through the start program's scenes and input lines.
/// </summary>
public class GameTests {

	static void Play (params string[] lines) {
		foreach (string line in lines) {
			Program.Play (line);
		}
	}

	/// <summary>
	/// From the menu through the quiz into the built level; an answer is the quiz's button 1 to 3.
	/// </summary>
	static void Quiz (params int[] answers) {
		Program.Setup ();
		// One frame draws the menu, and the click at y 300 presses its first button.
		Play ("1", "click 600 300");
		foreach (int answer in answers) {
			// Answer 1 clicks y 396, answer 2 clicks y 436 and answer 3 clicks y 476.
			Play ("click 600 " + (356 + 40 * answer));
		}
		// Two frames after the last answer let the game scene load.
		Play ("2");
	}

	/// <summary>
	/// Answers of 1 give tiers 1, 1 and 3, so every tier-1 module is in the level.
	/// </summary>
	static void Level () {
		Quiz (1, 1, 1, 1, 1);
	}

	static GameObject Player { get { return GameObject.Find ("Player"); } }
	static PlayerController Controls { get { return Player.GetComponent<PlayerController> (); } }
	static GameObject[] Chunks { get { return GameObject.Find ("Game Controller").GetComponent<LevelGenerator> ().chunks; } }
	static GameObject Checkpoint { get { return GameObject.Find ("Game Controller").GetComponent<GameController> ().checkpoint; } }
	/// <summary>
	/// The player counts as hidden when the collider on the current animal's sprite child is turned
	/// off.
	/// </summary>
	static bool Hidden { get { return !Player.transform.Find ("Sprites/" + Controls.animal).GetComponent<BoxCollider2D> ().enabled; } }

	/// <summary>
	/// Puts the player on the floor 3 units left of the trigger of the first chunk so named, and
	/// walks it right for half a second.
	/// </summary>
	static void WalkInto (string name) {
		Player.transform.position = new Vector3 (Chunks.First (chunk => chunk.name.StartsWith (name)).transform.position.x - 3, 2.01f, 0);
		Play ("30 Horizontal=1");
	}

	[Fact]
	public void MenuDrawsFourButtonsThatEachWork () {
		Program.Setup ();
		Play ("1");
		// Each of the four menu textures must be drawn by some Button call.
		Assert.All (new[] { "start_t", "control_t", "credit_t", "exit_t" }, texture => Assert.Contains (GUI.drawn, drawn => drawn.StartsWith ("Button") && drawn.EndsWith (texture)));
		Play ("click 600 360");
		Assert.Contains ("Label (554, 276, 260, 20) \"directions:\"", GUI.drawn);
		// Clicking y 485 on the directions screen, then one frame, must bring back the four menu
		// buttons.
		Play ("click 600 485", "1");
		Assert.Equal (4, GUI.drawn.Count (drawn => drawn.StartsWith ("Button")));
		Play ("click 600 440");
		Assert.Equal ("Credits", Application.loadedLevelName);
		// Credits is now loaded, so Setup returns to the menu before the exit button at y 520 is
		// clicked.
		Program.Setup ();
		Play ("click 600 520");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void QuizAnswersPickTheTiersAndLoadTheGame () {
		Quiz (3, 3, 1, 1, 2);
		Assert.Equal ("Game", Application.loadedLevelName);
		// Quiz (3, 3, 1, 1, 2) gives tiers 3, 1 and 2, and the call to Level then replaces them.
		Assert.Equal (new[] { 3, 1, 2 }, LevelGenerator.moduleTiers);
		Level ();
		Assert.Equal (new[] { 1, 1, 3 }, LevelGenerator.moduleTiers);
	}

	[Fact]
	public void LevelLaysEightChunksEndToEndFromTheirTiers () {
		Quiz (3, 3, 1, 1, 2);
		// The expected tier of each of the six middle chunks: each picked tier from 3, 1, 2 is
		// used twice, in that order.
		int[] tiers = { 3, 3, 1, 1, 2, 2 };
		float edge = 0;
		Assert.Equal (8, Chunks.Length);
		Assert.Equal ("Start", Chunks [0].name);
		Assert.Equal ("End", Chunks [7].name);
		for (int i = 0; i < 8; i++) {
			float size = Chunks [i].GetComponent<Chunk> ().size;
			// Chunks sit centred and end to end: a size 20 chunk at edge 0 is centred at 10, and a
			// size 30 chunk after it is centred at 35.
			Assert.Equal (edge + size / 2, Chunks [i].transform.position.x);
			edge += size;
			if (i > 0 && i < 7) {
				Assert.Contains (Resources.LoadAll<GameObject> ("Tier " + tiers [i - 1]), module => module.name == Chunks [i].name);
			}
		}
		// Eight distinct names mean no module appears twice.
		Assert.Equal (8, Chunks.Select (chunk => chunk.name).Distinct ().Count ());
	}

	[Fact]
	public void PlayerRunsAtItsSpeedAndJumpsBackToTheFloor () {
		Level ();
		Vector3 start = Player.transform.position;
		Play ("60 Horizontal=1", "1");
		// Sixty frames holding right plus one idle frame must move the player 10 units, checked to
		// three decimals.
		Assert.Equal (start.x + 10, Player.transform.position.x, 3);
		Play ("20 Jump");
		Assert.True (Player.transform.position.y > start.y + 5);
		Play ("60");
		Assert.Equal (start.y, Player.transform.position.y, 1);
	}

	[Fact]
	public void EachPadDirectionTurnsThePlayerIntoItsAnimalAndBack () {
		Level ();
		var forms = new[] {
			("PadY=1", PlayerController.Animal.Monkey, 11f, 35f, 1f),
			("PadY=-1", PlayerController.Animal.Rooster, 13f, 28f, 1f),
			("PadX=1", PlayerController.Animal.Rabbit, 15f, 28f, 1f),
			("PadX=-1", PlayerController.Animal.Ox, 8f, 23f, 150f)
		};
		foreach (var (pad, animal, speed, jumpPower, mass) in forms) {
			// Each pad is released for one frame and then pressed; pressing it again must turn the
			// animal back into a human.
			Play ("1", "1 " + pad);
			Assert.Equal (animal, Controls.animal);
			Assert.Equal ((speed, jumpPower, mass), (Controls.speed, Controls.jumpPower, Player.GetComponent<Rigidbody2D> ().mass));
			Play ("1", "1 " + pad);
			Assert.Equal (PlayerController.Animal.Human, Controls.animal);
		}
		// As the rooster, Jump is held for 40 frames, and during the next 30 held frames the
		// player may drop only 1.4 to 1.6 units.
		Play ("1", "1 PadY=-1", "1", "40 Jump");
		float top = Player.transform.position.y;
		Play ("30 Jump");
		Assert.InRange (top - Player.transform.position.y, 1.4f, 1.6f);
	}

	[Fact]
	public void DeathHidesThePlayerWhoComesBackTwoSecondsLater () {
		Level ();
		Vector3 start = Player.transform.position;
		WalkInto ("Death");
		// Ninety frames after walking into the death chunk the player is hidden, and 60 frames
		// later it is shown again at the start position.
		Play ("90");
		Assert.True (Hidden);
		Play ("60");
		Assert.False (Hidden);
		Assert.Equal (start, Player.transform.position);
		WalkInto ("Checkpoint");
		// After the checkpoint is touched, the player is moved to x -2, which the test expects to
		// kill it, and it must come back at the checkpoint.
		Player.transform.position = new Vector3 (-2, 2.01f, 0);
		Play ("90");
		Assert.True (Hidden);
		Play ("90");
		Assert.Equal (Checkpoint.transform.position, Player.transform.position);
	}

	[Fact]
	public void TouchedCheckpointBecomesTheControllersAndTurnsGreen () {
		Level ();
		GameObject touched = Chunks.First (chunk => chunk.name.StartsWith ("Checkpoint")).transform.Find ("Checkpoint").gameObject;
		Assert.Equal ("portal-red", touched.GetComponent<SpriteRenderer> ().sprite.name);
		WalkInto ("Checkpoint");
		Assert.Same (touched, Checkpoint);
		// Every chunk with a Checkpoint child is checked, and only the touched one may show the
		// green sprite.
		foreach (Checkpoint portal in Chunks.Select (chunk => chunk.transform.Find ("Checkpoint")).Where (t => t != null).Select (t => t.GetComponent<Checkpoint> ())) {
			Assert.Equal (portal.gameObject == touched ? "portal-green" : "portal-red", portal.GetComponent<SpriteRenderer> ().sprite.name);
		}
	}

	[Fact]
	public void SignTurnsAnAnimalBackIntoAHuman () {
		Level ();
		Play ("1", "1 PadX=-1");
		WalkInto ("Sign");
		Assert.Equal (PlayerController.Animal.Human, Controls.animal);
	}

	[Fact]
	public void EndTreeLeadsToTheEndScreenThenCreditsThenTheMenu () {
		Level ();
		WalkInto ("End");
		Assert.True (Controls.end);
		// For 240 frames the game scene stays, and within the next 60 the end scene loads.
		Play ("240");
		Assert.Equal ("Game", Application.loadedLevelName);
		Play ("60");
		Assert.Equal ("EndScene", Application.loadedLevelName);
		Play ("6 Jump");
		Assert.Equal ("Credits", Application.loadedLevelName);
		Play ("1", "1 Jump");
		Assert.Equal ("Menu", Application.loadedLevelName);
		// Credits opened from the menu still show after 1490 frames and return to the menu within
		// 20 more.
		Play ("click 600 440", "1490");
		Assert.Equal ("Credits", Application.loadedLevelName);
		Play ("20");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void CameraFollowsThePlayerInsideTheLevel () {
		Level ();
		Vector3 view = Camera.main.transform.position;
		// The camera starts at x 5 × 1024 / 768, about 6.667, and y 5.
		Assert.Equal (5 * 1024 / 768f, view.x, 3);
		Assert.Equal (5, view.y);
		Play ("120 Horizontal=1", "60");
		Assert.Equal (Player.transform.position.x, Camera.main.transform.position.x, 1);
	}

	[Fact]
	public void BackgroundTilesFollowTheCameraAndMountainsSpanTheLevel () {
		Level ();
		Play ("150 Horizontal=1", "60");
		Assert.Equal (20, GameObject.Find ("Background").transform.position.x);
		// The farthest mountain tile must reach at least the summed size of all chunks.
		Assert.True (GameObject.Find ("Mountains").transform.Cast<Transform> ().Max (tile => tile.position.x) >= Chunks.Sum (chunk => chunk.GetComponent<Chunk> ().size));
	}
}
