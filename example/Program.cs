// The start program: it does the engine's part. It registers blank placeholder assets and the
// scenes in build order, plays frames with the input that standard input gives, and prints what
// the screen would show.
using System.Globalization;
using UnityEngine;

public static class Program {

	/// <summary>
	/// The LevelGenerator whose tiers and chunks were last printed, so Status lists them once for
	/// each new Game scene and not after every line.
	/// </summary>
	static LevelGenerator listed;

	/// <summary>
	/// Registers the assets and scenes and loads the title menu.
	/// </summary>
	public static void Setup () {
		// Reset leaves Engine.objects null, so every chunk that Module builds below belongs to no
		// scene. Its scripts get no Awake or Start and it stays as a template in Resources.
		Engine.Reset ();
		Resources.Add ("portal-red", new Sprite { name = "portal-red" });
		Resources.Add ("portal-green", new Sprite { name = "portal-green" });
		Resources.Add ("Smoke", new GameObject ("Smoke"));
		// The "Tier n/" prefix lets Resources.LoadAll("Tier n") find a module, since LoadAll
		// matches the folder plus a slash. StartModule and EndModule are found only by their full
		// path.
		Module ("StartModule");
		Module ("EndModule", typeof (EndTree));
		for (int tier = 1; tier <= 3; tier++) {
			Module ("Tier " + tier + "/Floor " + tier);
			Module ("Tier " + tier + "/Checkpoint " + tier, typeof (Checkpoint), typeof (SpriteRenderer));
			Module ("Tier " + tier + "/Sign " + tier, typeof (HumanSign));
			Module ("Tier " + tier + "/Death " + tier, typeof (DeathTrigger));
		}
		// Scenes get their build index in the order they are added: Menu 0, Game 1, Credits 2,
		// EndScene 3. Changing this order changes what LoadLevel with a number loads.
		Engine.AddScene ("Menu", () => {
			start menu = new GameObject ("Menu").AddComponent<start> ();
			foreach (System.Reflection.FieldInfo field in typeof (start).GetFields ()) {
				// Each blank texture is named after its field, and GUI.Draw appends a style's
				// background name to its line, so the printed GUI shows which field was drawn.
				if (field.FieldType == typeof (Texture2D)) {
					field.SetValue (menu, new Texture2D { name = field.Name });
				}
			}
		});
		Engine.AddScene ("Game", Game);
		Engine.AddScene ("Credits", () => new GameObject ("Credits").AddComponent<credit> ());
		Engine.AddScene ("EndScene", () => new GameObject ("End Screen").AddComponent<EndScreen> ());
		Engine.Load (0);
	}

	/// <summary>
	/// A chunk 20 wide whose floor's top is at y 1 once LevelGenerator puts the chunk at y 100,
	/// with a trigger of the given components standing on the floor at the chunk's centre.
	/// </summary>
	static void Module (string path, params System.Type[] components) {
		// For "Tier 2/Sign 2" the object is named "Sign 2". With no slash, LastIndexOf gives -1
		// and the whole path is kept.
		GameObject module = new GameObject (path.Substring (path.LastIndexOf ('/') + 1));
		module.AddComponent<Chunk> ().size = 20;
		GameObject floor = Child (module, "Floor");
		// This relies on Block adding a BoxCollider2D through RequireComponent, which AddComponent
		// honours. The floor spans y -100 to -99, so its top lands at 1 after the lift.
		floor.AddComponent<Block> ().GetComponent<BoxCollider2D> ().size = new Vector2 (20, 1);
		floor.transform.position = new Vector3 (0, -99.5f, 0);
		if (components.Length > 0) {
			GameObject trigger = Child (module, components [0].Name);
			// The collider is added before the listed types, so a type that requires a Collider2D
			// finds this one and adds no second collider.
			BoxCollider2D box = trigger.AddComponent<BoxCollider2D> ();
			foreach (System.Type type in components) {
				trigger.AddComponent (type);
			}
			box.isTrigger = true;
			box.size = new Vector2 (1, components [0] == typeof (DeathTrigger) ? 1 : 2);
			// The box's bottom sits on the floor's top at -99. A 2-tall box gets centre -98 and
			// spans -99 to -97, that is 1 to 3 after the lift.
			trigger.transform.position = new Vector3 (0, -99 + box.size.y / 2, 0);
		}
		Resources.Add (path, module);
	}

	static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject (name);
		// The position is set before the parent, and the parent setter keeps the world position,
		// so the child starts at the parent's position with zero local offset.
		child.transform.position = parent.transform.position;
		child.transform.parent = parent.transform;
		return child;
	}

	static void Game () {
		GameObject controller = new GameObject ("Game Controller");
		controller.AddComponent<GameController> ();
		controller.AddComponent<LevelGenerator> ();
		GameObject player = new GameObject ("Player");
		// A 2-tall box centred at 2.01 has its bottom at 1.01, 0.01 above the floor, the same gap
		// MovePosition leaves.
		player.transform.position = new Vector3 (3, 2.01f, 0);
		GameObject sprites = Child (player, "Sprites");
		// Each form gets its own collider, and Status treats an enabled collider as the shown
		// form.
		foreach (string form in new string[] { "Human", "Ox", "Monkey", "Rooster", "Rabbit" }) {
			GameObject animal = Child (sprites, form);
			animal.AddComponent<BoxCollider2D> ().size = new Vector2 (1, 2);
			GameObject body = Child (animal, form == "Rabbit" ? "Body" : "body");
			body.AddComponent<SpriteRenderer> ();
			(form == "Monkey" || form == "Rabbit" ? body : animal).AddComponent<Animator> ();
		}
		player.AddComponent<PlayerController> ();
		GameObject view = new GameObject ("Main Camera");
		view.tag = "MainCamera";
		view.transform.position = new Vector3 (3, 2.01f, -10);
		view.AddComponent<Camera> ();
		view.AddComponent<CameraController> ().target = player;
		Background background = new GameObject ("Background").AddComponent<Background> ();
		background.image = new Sprite { name = "image", textureRect = new Rect (0, 0, 1000, 1000) };
		background.parallaxImage = new Sprite { name = "parallaxImage" };
		background.mountainImage = new Sprite { name = "mountainImage" };
	}

	public static void Main () {
		Setup ();
		string line;
		// The loop stops on quit or at the end of input. A blank line plays no frame and prints
		// nothing.
		while (!Engine.quit && (line = System.Console.ReadLine ()) != null) {
			if (line.Trim () != "") {
				Play (line);
				Status ();
			}
		}
	}

	/// <summary>
	/// Plays one input line: "N [Button]... [Axis=value]...", N frames holding those, or "click X Y",
	/// a click at that screen point (from the top left) for one frame.
	/// </summary>
	public static void Play (string line) {
		string[] words = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		// Held input is cleared on every line. Frame copies the buttons into Input.last, so
		// GetButtonDown is true only on a line's first frame and a button repeated on the next
		// line counts as held.
		Input.buttons.Clear ();
		Input.axes.Clear ();
		if (words [0] == "click") {
			Input.click = new Vector2 (float.Parse (words [1], CultureInfo.InvariantCulture), float.Parse (words [2], CultureInfo.InvariantCulture));
		} else {
			frames = int.Parse (words [0]);
			for (int i = 1; i < words.Length; i++) {
				// "Horizontal=0.5" sets an axis. A word with no '=' or with more than one is taken
				// as a button.
				string[] axis = words [i].Split ('=');
				if (axis.Length == 2) {
					Input.axes [axis [0]] = float.Parse (axis [1], CultureInfo.InvariantCulture);
				} else {
					Input.buttons.Add (words [i]);
				}
			}
		}
		// Frame clears the click after one frame, so a click line plays exactly one. A scene
		// requested during a frame loads at its end.
		for (int i = 0; i < frames && !Engine.quit; i++) {
			Engine.Frame ();
		}
	}

	static void Status () {
		System.Console.WriteLine ("scene " + Application.loadedLevelName + (Engine.quit ? ", quit" : ""));
		foreach (string drawn in GUI.drawn) {
			System.Console.WriteLine ("  " + drawn);
		}
		// Find searches only the loaded scene, so outside Game, Status prints just the scene and
		// GUI lines.
		GameObject player = GameObject.Find ("Player");
		if (player == null) {
			return;
		}
		GameObject controller = GameObject.Find ("Game Controller");
		LevelGenerator level = controller.GetComponent<LevelGenerator> ();
		if (level != listed && level.chunks != null) {
			listed = level;
			System.Console.Write ("  tiers " + string.Join (", ", LevelGenerator.moduleTiers) + "; chunks");
			foreach (GameObject chunk in level.chunks) {
				System.Console.Write (" " + chunk.name + " " + chunk.transform.position.x + ";");
			}
			System.Console.WriteLine ();
		}
		PlayerController controls = player.GetComponent<PlayerController> ();
		// This needs the animal's text to equal a child of Sprites, or Find gives null.
		bool shown = player.transform.Find ("Sprites/" + controls.animal).GetComponent<BoxCollider2D> ().enabled;
		GameObject checkpoint = controller.GetComponent<GameController> ().checkpoint;
		// If the checkpoint is a module's trigger, its parent is the copied chunk, named like
		// "Checkpoint 2(Clone)".
		System.Console.WriteLine ("  player " + player.transform.position + " " + (shown ? controls.animal.ToString () : "hidden") + (controls.end ? ", end" : "")
			+ "; camera " + Camera.main.transform.position + "; checkpoint " + (checkpoint == null ? "none" : checkpoint.transform.parent.gameObject.name + " " + checkpoint.transform.position));
	}
}
