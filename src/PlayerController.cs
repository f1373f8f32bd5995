/*
 * Runs a 2D platformer character that can switch between animal forms, each with its own movement
 * stats, collider and animator. Update reads input and casts short rays from the active form's
 * collider to find ground, ceiling and walls. It also adds gravity into vspeed and handles
 * falling, respawn, the end sequence and d-pad form changes. FixedUpdate then moves the
 * Rigidbody2D by hspeed and vspeed. Update reads boxCollider and anim, and only the animal setter
 * assigns them, so Awake must set a form before the first Update.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Every value except None names a child under Sprites, and SetSprite and the animal setter
	/// find that child by the enum's name, so renaming a value means renaming the child too.
	/// </summary>
	public enum Animal {Human, Ox, Monkey, Rooster, Rabbit, None};

	private Rigidbody2D body;
	private BoxCollider2D boxCollider;
	/// <summary>
	/// Velocities in units per second. Update sets them and FixedUpdate applies them; vspeed is
	/// clamped from below at fallLimit.
	/// </summary>
	private float hspeed;
	private float vspeed;
	/// <summary>
	/// Update resets this to 50 before adding gravity each frame; the Rooster glide sets it to 0
	/// for that frame only.
	/// </summary>
	private float gravity = 50.0f;
	private float fallLimit = -75.0f;
	private bool isGrounded = true;
	/// <summary>
	/// While true, Update freezes the player and moves it up one unit per second. It disables the
	/// animator after endAnim seconds and loads EndScene after endTimer seconds.
	/// </summary>
	public bool end = false;
	private float endTimer = 5;
	private bool dpadReset = false;
	private float endAnim = 3;
	private Animator anim;

	private GameObject smokePrefab;

	public Animal _animal;
	public Animal animal
	{
		get
		{
			return _animal;
		}
		set
		{
			// Fetched here as well as in Awake because OnValidate also runs this setter, possibly
			// before Awake has assigned body.
			body = GetComponent<Rigidbody2D>();
			_animal = value;
			if (_animal != Animal.Monkey && _animal != Animal.Rabbit && _animal != Animal.None)
			{
				// Monkey and Rabbit keep their Animator on a nested child ("body" and "Body", case
				// as in the hierarchy), while the other forms keep it on the form's own object. None
				// has no form and keeps the Animator it had.
				anim = transform.Find("Sprites/" + _animal).GetComponent<Animator> ();
			}
			else 
			{
				if (_animal == Animal.Monkey)
				{
					anim = transform.Find("Sprites/Monkey/body").GetComponent<Animator>();
				}
				if (_animal == Animal.Rabbit)
				{
					anim = transform.Find("Sprites/Rabbit/Body").GetComponent<Animator>();
				}
			}
			SetSprite(_animal);
			// Each case sets the form's stats and the collider that Update's rays measure. For
			// example, the Ox starts a jump at 23 units per second, and with gravity 50 it peaks
			// after 23/50 = 0.46 s, about 5.3 units up.
			switch (_animal)
			{
			case Animal.Human:
				speed = 10.0f;
				jumpPower = 28.0f;
				body.mass = 1.0f;
				fallLimit = -60.0f;
				SetSprite(_animal);
				boxCollider = transform.Find("Sprites/Human").GetComponent<BoxCollider2D>();
				break;
			case Animal.Ox:
				speed = 8.0f;
				jumpPower = 23.0f;
				body.mass = 150.0f;
				fallLimit = -50.0f;
				SetSprite(_animal);
				boxCollider = transform.Find("Sprites/Ox").GetComponent<BoxCollider2D>();
				break;
			case Animal.Monkey:
				speed = 11.0f;
				jumpPower = 35.0f;
				body.mass = 1.0f;
				fallLimit = -75.0f;
				SetSprite(_animal);
				boxCollider = transform.Find("Sprites/Monkey").GetComponent<BoxCollider2D>();
				break;
			case Animal.Rooster:
				speed = 13.0f;
				jumpPower = 28.0f;
				body.mass = 1.0f;
				fallLimit = -60.0f;
				SetSprite(_animal);
				boxCollider = transform.Find("Sprites/Rooster").GetComponent<BoxCollider2D>();
				break;
			case Animal.Rabbit:
				speed = 15f;
				jumpPower = 28.0f;
				body.mass = 1.0f;
				fallLimit = -75.0f;
				SetSprite(_animal);
				boxCollider = transform.Find("Sprites/Rabbit").GetComponent<BoxCollider2D>();
				break;
			// None takes Human's stats and collider, so the rays still have a collider to measure
			// while no form is shown.
			default:
				speed = 10.0f;
				jumpPower = 28.0f;
				body.mass = 1.0f;
				fallLimit = -60.0f;
				SetSprite(_animal);
				boxCollider = transform.Find("Sprites/Human").GetComponent<BoxCollider2D>();
				break;
			}
		}
	}

	/// <summary>
	/// The animal setter overwrites both values on every form change, so inspector edits do not
	/// last past a change of form.
	/// </summary>
	public float speed;
	public float jumpPower;

	/// <summary>
	/// Recorded in Awake and used as the respawn point when the GameController has no checkpoint.
	/// </summary>
	private Vector2 startPosition;
	private float respawnTimer;
	private bool freeze;
	private bool respawn;

	/// <summary>
	/// gravityScale is 0 because Update adds gravity to vspeed by hand; fixedAngle stops the body
	/// from rotating.
	/// </summary>
	void Awake()
	{
		body = GetComponent<Rigidbody2D>();
		body.gravityScale = 0.0f;
		body.fixedAngle = true;
		animal = Animal.Human;

		startPosition = transform.position;

		smokePrefab = Resources.Load<GameObject>("Smoke");
	}

	/// <summary>
	/// Moves by velocity times the fixed step, so hspeed 10 at a 0.02 s step moves 0.2 units per
	/// tick. Frozen players are not moved.
	/// </summary>
	void FixedUpdate()
	{
		if (!freeze)
		{
			body.MovePosition(new Vector2(body.position.x + hspeed * Time.fixedDeltaTime, body.position.y + vspeed * Time.fixedDeltaTime));
		}
	}

	void Update()
	{
		// Ten rays, spaced a ninth of the collider width apart from its left edge to its right
		// edge, probe 0.04 units below its bottom against layer mask 256. Any hit counts as
		// grounded. center.x is multiplied by the Sprites scale, so the offset mirrors when the
		// player faces left.
		isGrounded = false;
		for (int i = 0; i < 10; i++)
		{
			Vector3 rayStart = new Vector3(body.position.x + boxCollider.center.x * transform.Find("Sprites").transform.localScale.x 
				- boxCollider.size.x / 2 + i*boxCollider.size.x/9, body.position.y + boxCollider.center.y - boxCollider.size.y / 2, 0f);
			Vector3 direction = new Vector3(0, -1, 0);
			RaycastHit2D hit = Physics2D.Raycast(rayStart, direction, 0.04f, 256);
			if (hit.collider != null)
			{
				isGrounded = true;
			}
			Debug.DrawRay(rayStart, direction * 0.04f, Color.red);
		}
		// The same ten rays along the top edge; any hit zeroes vspeed, so a rising jump stops when
		// it meets a ceiling.
		for (int i = 0; i < 10; i++)
		{
			Vector3 rayStart = new Vector3(body.position.x + boxCollider.center.x * transform.Find("Sprites").transform.localScale.x
				- boxCollider.size.x / 2 + i * boxCollider.size.x / 9, body.position.y + boxCollider.center.y + boxCollider.size.y / 2, 0f);
			Vector3 direction = new Vector3(0, 1, 0);
			RaycastHit2D hit = Physics2D.Raycast(rayStart, direction, 0.04f, 256);
			if (hit.collider != null)
			{
				vspeed = 0;
			}
			Debug.DrawRay(rayStart, direction * 0.04f, Color.red);
		}

		// Stick values within 0.2 of zero count as no input.
		if (Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.2f)
		{
			hspeed = Input.GetAxisRaw("Horizontal") * speed;
		}
		else
		{
			hspeed = 0;
		}
		// GetButtonDown means holding Jump does not jump again, and the grounded flag comes from
		// this frame's rays.
		if (Input.GetButtonDown("Jump") && isGrounded)
		{
			vspeed = jumpPower;
		}

		if (!freeze)
		{
			// Flipping the Sprites scale turns the form around and also mirrors the ray offsets
			// above. Speeds between -1 and 1 keep the current facing.
			if (hspeed > 1)
			{
				transform.Find("Sprites").localScale = new Vector3(1, 1, 1);
			}
			if (hspeed < -1)
			{
				transform.Find("Sprites").localScale = new Vector3(-1, 1, 1);
			}
		}

		gravity = 50.0f;
		if (!freeze)
		{
			if (animal == Animal.Rooster)
			{
				anim.SetBool("Float", false);
			}
			// Holding Jump while the Rooster falls fixes vspeed at -3 with no gravity, so it sinks
			// at a steady 3 units per second instead of speeding up.
			if (Input.GetButton("Jump") && !isGrounded && animal == Animal.Rooster && vspeed < 0)
			{
				gravity = 0;
				vspeed = -3.0f;
				anim.SetBool("Float", true);
			}
		}
		// Wall rays run up the right edge in ninths of the height and stop movement to the right.
		// The Ox is never stopped, so it can keep pressing into a wall.
		for (int i = 0; i < 10; i++)
		{
			Vector3 rayStart = new Vector3(body.position.x + boxCollider.center.x * transform.Find("Sprites").transform.localScale.x
				+ boxCollider.size.x / 2, body.position.y + boxCollider.center.y - boxCollider.size.y / 2 + i * boxCollider.size.y / 9, 0f);
			Vector3 direction = new Vector3(1, 0, 0);
			RaycastHit2D hit = Physics2D.Raycast(rayStart, direction, 0.04f, 256);
			if (hit.collider != null && animal != Animal.Ox && hspeed > 0)
			{
				hspeed = 0;
			}
			Debug.DrawRay(rayStart, direction * 0.04f, Color.red);
		}
		for (int i = 0; i < 10; i++)
		{
			Vector3 rayStart = new Vector3(body.position.x + boxCollider.center.x * transform.Find("Sprites").transform.localScale.x
				- boxCollider.size.x / 2, body.position.y + boxCollider.center.y - boxCollider.size.y / 2 + i * boxCollider.size.y / 9, 0f);
			Vector3 direction = new Vector3(-1, 0, 0);
			RaycastHit2D hit = Physics2D.Raycast(rayStart, direction, 0.04f, 256);
			if (hit.collider != null && animal != Animal.Ox && hspeed < 0)
			{
				hspeed = 0;
			}
			Debug.DrawRay(rayStart, direction * 0.04f, Color.red);
		}
		// At 60 fps each airborne frame takes 50/60, about 0.83, off vspeed, so a Human falling
		// from rest reaches its -60 limit after 1.2 s. Only downward speed is cleared on the
		// ground, so a jump started this frame is kept.
		if (!isGrounded)
		{
			vspeed -= gravity * Time.deltaTime;
			if (vspeed < fallLimit)
			{
				vspeed = fallLimit;
			}
		}
		else
		{
			if (vspeed < 0)
			{
				vspeed = 0;
			}
		}

		// The respawn check stops a second trigger while a respawn countdown is already running.
		if (transform.position.y <= -10.0f && !respawn)
		{
			Respawn();
		}

		if (respawnTimer > 0.0f)
		{
			respawnTimer -= Time.deltaTime;
		}
		// Once the countdown that Respawn started has run out, the player is moved back, its
		// velocities are cleared and its current form is shown again.
		if (respawnTimer <= 0.0f && respawn)
		{
			if (respawnTimer <= 0.0f)
			{
				respawnTimer = 5.0f;
			}

			// Finds the controller by the object name "Game Controller" and uses its checkpoint if
			// one is set.
			if (GameObject.Find("Game Controller").GetComponent<GameController>().checkpoint != null)
			{
				transform.position = GameObject.Find("Game Controller").GetComponent<GameController>().checkpoint.transform.position;
			}
			else
			{
				transform.position = startPosition;
			}
			hspeed = 0;
			vspeed = 0;
			SetSprite(animal);
			freeze = false;
			respawn = false;
			for (int i = 0; i < 15; i++)
			{
				GameObject smoke = Instantiate(smokePrefab) as GameObject;
				smoke.transform.position = new Vector3(transform.position.x + boxCollider.center.x
					+ Random.Range(-boxCollider.size.x / 2, boxCollider.size.x / 2), transform.position.y + boxCollider.center.y
					+ Random.Range(-boxCollider.size.y / 2, boxCollider.size.y / 2), 0);
			}
		}
		// Animator parameters change only while not frozen, so during a respawn the animator keeps
		// its last values.
		if (!freeze)
		{
			anim.SetBool("isGrounded", isGrounded);
			if (animal == Animal.Human)
			{
				anim.SetBool("end", end);
			}
			anim.SetFloat("hspeed", hspeed);
			anim.SetFloat("vspeed", vspeed);
		}
		if (end)
		{
			freeze = true;
			gravity = 0f;
			transform.Translate(0, Time.deltaTime, 0);
			endAnim -= Time.deltaTime;
			endTimer -= Time.deltaTime;
			if (endAnim <= 0f)
			{
				anim.enabled = false;
			}
			if (endTimer <= 0f)
			{
				Application.LoadLevel("EndScene");
			}
		}
		// dpadReset allows one form change per d-pad press. It is only re-armed once both pad axes
		// return to exactly 0. No form changes while a respawn is pending.
		if (Input.GetAxis("PadY") > 0f && dpadReset && !respawn)
		{
			if (animal == Animal.Monkey)
			{
				animal = Animal.Human;
			}
			else
			{
				animal = Animal.Monkey;
			}
			for (int i = 0; i < 15; i++)
			{
				GameObject smoke = Instantiate(smokePrefab) as GameObject;
				smoke.transform.position = new Vector3(transform.position.x + boxCollider.center.x
					+ Random.Range(-boxCollider.size.x / 2, boxCollider.size.x / 2), transform.position.y + boxCollider.center.y
					+ Random.Range(-boxCollider.size.y / 2, boxCollider.size.y / 2), 0);
			}
			dpadReset = false;
		}
		if (Input.GetAxis ("PadY") < 0f && dpadReset && !respawn)
		{
			if (animal == Animal.Rooster)
			{
				animal = Animal.Human;
			}
			else
			{
				animal = Animal.Rooster;
			}
			for (int i = 0; i < 15; i++)
			{
				GameObject smoke = Instantiate(smokePrefab) as GameObject;
				smoke.transform.position = new Vector3(transform.position.x + boxCollider.center.x
					+ Random.Range(-boxCollider.size.x / 2, boxCollider.size.x / 2), transform.position.y + boxCollider.center.y
					+ Random.Range(-boxCollider.size.y / 2, boxCollider.size.y / 2), 0);
				dpadReset = false;
			}
		}
		if (Input.GetAxis ("PadX") > 0f && dpadReset && !respawn)
		{
			if (animal == Animal.Rabbit)
			{
				animal = Animal.Human;
			}
			else
			{
				animal = Animal.Rabbit;
			}
			for (int i = 0; i < 15; i++)
			{
				GameObject smoke = Instantiate(smokePrefab) as GameObject;
				smoke.transform.position = new Vector3(transform.position.x + boxCollider.center.x
					+ Random.Range(-boxCollider.size.x / 2, boxCollider.size.x / 2), transform.position.y + boxCollider.center.y
					+ Random.Range(-boxCollider.size.y / 2, boxCollider.size.y / 2), 0);
				dpadReset = false;
			}
		}
		if (Input.GetAxis ("PadX") < 0f && dpadReset && !respawn)
		{
			if (animal == Animal.Ox)
			{
				animal = Animal.Human;
			}
			else
			{
				animal = Animal.Ox;
			}
			for (int i = 0; i < 15; i++)
			{
				GameObject smoke = Instantiate(smokePrefab) as GameObject;
				smoke.transform.position = new Vector3(transform.position.x + boxCollider.center.x
					+ Random.Range(-boxCollider.size.x / 2, boxCollider.size.x / 2), transform.position.y + boxCollider.center.y
					+ Random.Range(-boxCollider.size.y / 2, boxCollider.size.y / 2), 0);
				dpadReset = false;
			}
		}
		if (Input.GetAxis("PadX") == 0f && Input.GetAxis("PadY") == 0f)
		{
			dpadReset = true;
		}
		if (animal == Animal.Human)
		{
			anim.SetBool("end", end);
		}
	}

	/// <summary>
	/// Puffs smoke over the current collider, hides every form and freezes movement, then starts a
	/// 2 s countdown that Update finishes.
	/// </summary>
	public void Respawn()
	{
		for (int i = 0; i < 15; i++)
		{
			GameObject smoke = Instantiate(smokePrefab) as GameObject;
			smoke.transform.position = new Vector3(transform.position.x + boxCollider.center.x
				+ Random.Range(-boxCollider.size.x / 2, boxCollider.size.x / 2), transform.position.y + boxCollider.center.y
				+ Random.Range(-boxCollider.size.y / 2, boxCollider.size.y / 2), 0);
		}
		SetSprite(Animal.None);
		freeze = true;
		respawnTimer = 2.0f;
		respawn = true;
	}

	/// <summary>
	/// Tags the chosen form Player, then disables every form's collider and sprite renderers and
	/// turns back on only the chosen form's. With None, all forms are hidden and no form collider
	/// stays enabled.
	/// </summary>
	private void SetSprite(Animal animal)
	{
		if (animal != Animal.None)
		{
			transform.Find("Sprites/" + animal).gameObject.tag = "Player";
		}
		foreach (Transform child in transform.Find("Sprites"))
		{
			BoxCollider2D formCollider = child.gameObject.GetComponent<BoxCollider2D>();
			if (formCollider != null)
			{
				formCollider.enabled = false;
			}
			DeactivateSprite(child.gameObject);
		}
		if (animal != Animal.None)
		{
			ActivateSprite(transform.Find("Sprites/" + animal).gameObject);
			BoxCollider2D formCollider = transform.Find("Sprites/" + animal).gameObject.GetComponent<BoxCollider2D>();
			if (formCollider != null)
			{
				formCollider.enabled = true;
			}
		}
	}

	/// <summary>
	/// Walks the hierarchy depth first, disabling renderers on every descendant but not on obj
	/// itself.
	/// </summary>
	private void DeactivateSprite(GameObject obj)
	{
		foreach(Transform child in obj.transform)
		{
			SpriteRenderer sr = child.gameObject.GetComponent<SpriteRenderer>();
			if(sr != null)
			{
				sr.enabled = false;
			}
			DeactivateSprite(child.gameObject);
		}
	}

	private void ActivateSprite(GameObject obj)
	{
		foreach(Transform child in obj.transform)
		{
			SpriteRenderer sr = child.gameObject.GetComponent<SpriteRenderer>();
			if(sr != null)
			{
				sr.enabled = true;
			}
			ActivateSprite(child.gameObject);
		}
	}

	/// <summary>
	/// Runs the setter when _animal is edited in the inspector, so the stats and the visible form
	/// match the chosen value.
	/// </summary>
	void OnValidate()
	{
		animal = _animal;
	}
}
