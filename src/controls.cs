/*
 * Drives a first-person player character on a Unity CharacterController. Each frame in which the
 * menu is not paused, Update recomputes max health from item flags and refreshes the HUD text.
 * While the player is alive, it then runs, in order: screen shake, the fire routine for the weapon
 * named by myGun, bomb throwing, a short raycast for pickups, look, movement and head bob. Last,
 * it records health plus armor so the next frame's shake check can detect damage. All weapon
 * routines share the fields fireRate, gunRising and fullyCharged, which are reset when weapons are
 * swapped or the game is paused. look builds the yaw and pitch quaternions that move reuses, and
 * bob places the camera using the offset that screenShake computed earlier in the frame.
 */
using UnityEngine;

public class controls : MonoBehaviour {
	
	/// <summary>
	/// Must exactly equal one of the six weapon names that Start and Update compare against,
	/// otherwise no weapon model is shown and no fire routine runs. Start replaces this default
	/// with a random pick.
	/// </summary>
	public string myGun = "Grenade Launcher";
	/// <summary>
	/// Update only throws a bomb while this is above zero and decrements it on each throw.
	/// </summary>
	public int bombs = 1;
	
	/// <summary>
	/// move resets speed to 8 and jumpHeight to 10 on every call before applying item bonuses, so
	/// values set in the inspector are replaced after the first frame.
	/// </summary>
	public float speed = 9.0f;
	public float jumpHeight = 10.0f;
	private Vector3 moveDirection = new Vector3(0, 0, 0);
	/// <summary>
	/// Added to the horizontal movement in move and eased toward zero there by a Lerp factor of
	/// deltaTime*10 each frame.
	/// </summary>
	private Vector3 knockBack = new Vector3(0, 0, 0);

	public bool shakeScreen = true;
	public float sensitivityX = 15.0f;
	public float sensitivityY = 15.0f;

	/// <summary>
	/// Limits for yaw in look; ClampAngle first wraps the angle by one turn, then clamps it to this
	/// range.
	/// </summary>
	public float minimumX = -360.0f;
	public float maximumX = 360.0f;

	public float minimumY = -75.0f;
	public float maximumY = 75.0f;

	/// <summary>
	/// Accumulated yaw and pitch in degrees, built up by look from mouse and joystick input.
	/// </summary>
	public float rotationX = 0.0f;
	public float rotationY = 0.0f;

	/// <summary>
	/// bobbingSpeed advances the vertical bob phase in radians per second, and the sideways phase
	/// at half that rate. bobbingAmount scales both by the controller's actual speed.
	/// </summary>
	public float bobbingSpeed = 0.18f;
	public float bobbingAmount = 0.2f;
	/// <summary>
	/// Yaw-only and pitch-only rotations built in look. move uses the yaw alone so that movement
	/// stays level with the ground.
	/// </summary>
	Quaternion xQuaternion;
	Quaternion yQuaternion;

	/// <summary>
	/// Phases of the bob sine waves, wrapped into the range 0 to 2π.
	/// </summary>
	float timerX = 0.0f;
	float timerY = 0.0f;

	//UnlockedItems
	public GameObject shottyPickup;
	/// <summary>
	/// Pickup prefabs used to drop the current weapon. Each spawned copy is named with the weapon
	/// string so it can be picked up again later.
	/// </summary>
	public GameObject m14Pickup;
	public GameObject crossbowPickup;
	public GameObject gileadPickup;
	public GameObject nadeLauncherPickup;
	public GameObject tridentPickup;
	
	//items
	public bool powderKeg;
	/// <summary>
	/// Item flags read every frame by move, Update and the fire routines. For example, rum adds
	/// fire speed and a 1.5× damage multiplier but lowers max health by 4.
	/// </summary>
	public bool bubbleGum;
	public bool wingedFoot;
	public bool spinach;
	public bool lightningBolt;
	public bool springShoes;
	public bool kissOfDeath;
	public bool anchor;
	public bool horseShoe;
	public bool rum;
	public bool scissors;
	public bool blowfish;
	public bool blubber;
	public bool skull;
	public bool wings;
	public bool coat;
	public bool scream;

	//statusVisible
	public int health;
	/// <summary>
	/// Integer copies of the health component's values, truncated by the cast, used for HUD
	/// display.
	/// </summary>
	public int armor;
	public int money;
	public TextMesh hlth;
	public TextMesh armr;
	public TextMesh bmbs;
	public TextMesh mny;

	private CharacterController controller;
	private Transform myTransform;
	
	public GameObject cam;
	private Transform cameraTransform;
	private Transform gunTransform;

	/// <summary>
	/// Sum of currentHealth and armor from the end of the previous living frame. It starts at 0, so
	/// no shake triggers on the first frame.
	/// </summary>
	private health myHealth;
	private float lastHealth;
	
	private menuScript menu;

	/// <summary>
	/// Cleared each living frame and refilled only while the raycast hits a pickup, so the prompt
	/// disappears once the player looks away.
	/// </summary>
	string msg;
	/// <summary>
	/// The crosshair's 4x4 rect has its top-left corner at the screen centre. The label rect is 150
	/// wide, centred horizontally by subtracting 75.
	/// </summary>
	void OnGUI() {
		GUI.DrawTexture(new Rect(Screen.width/2, Screen.height/2, 4, 4), crosshair);
		GUI.Label(new Rect(Screen.width/2-75, Screen.height/2, 150, 50), msg);
	}
	
	/// <summary>
	/// Base camera height; bob adds the bob and jump offsets and the shake on top of it.
	/// </summary>
	public float midpoint;
	
	void Start () {
		// Random.Range with int arguments excludes the upper bound, so i is 0 to 5. Because i has
		// a single value, only one of these separate ifs matches.
		int i = Random.Range(0, 6);
		if(i == 0) {
			myGun = "Shotgun";
		} if(i == 1) {
			myGun = "M14";
		} if(i == 2) {
			myGun = "Crossbow";
		} if(i == 3) {
			myGun = "Gilead's Gun";
		} if(i == 4) {
			myGun = "Grenade Launcher";
		} if(i == 5) {
			myGun = "Trident";
		}
		controller = GetComponent<CharacterController>();
		
		myTransform = transform;
		// Requires scene objects named "MainCamera" and "Menu"; GameObject.Find returns null when
		// no such object exists.
		cameraTransform = GameObject.Find("MainCamera").transform;
		cam = GameObject.Find("MainCamera");
		myHealth = GetComponent<health>();
		
		// Hides all six weapon models, then shows only the one that matches myGun.
		shotty.gameObject.SetActive(false);
		m14.gameObject.SetActive(false);
		crossbow.gameObject.SetActive(false);
		gilead.gameObject.SetActive(false);
		nadeLauncher.gameObject.SetActive(false);
		trident.gameObject.SetActive(false);
		
		if(myGun == "Shotgun") {
			shotty.gameObject.SetActive(true);
		} else if(myGun == "M14") {
			m14.gameObject.SetActive(true);
		} else if(myGun == "Crossbow") {
			crossbow.gameObject.SetActive(true);
		} else if(myGun == "Gilead's Gun") {
			gilead.gameObject.SetActive(true);
		} else if(myGun == "Grenade Launcher") {
			nadeLauncher.gameObject.SetActive(true);
		} else if(myGun == "Trident") {
			trident.gameObject.SetActive(true);
		}		
		
		menu = GameObject.Find("Menu").GetComponent<menuScript>();
	}

	public Texture crosshair;
	
	/// <summary>
	/// Shake strength. It is set by each shot (for example 0.9 for the shotgun, 0.35 for the M14)
	/// and to 1.25 on damage, then decays at 4 per second: 1.25 reaches 0 after about 0.31 s.
	/// </summary>
	float shakyNess;
	Vector3 camShake;
	
	void screenShake() {
		// A drop in health plus armor since the previous living frame counts as taking damage.
		if(myHealth.currentHealth+myHealth.armor < lastHealth) {
			shakyNess = 1.25f;
		}
		if(shakyNess > 0) {
			camShake = Random.insideUnitSphere*shakyNess;
		} else {
			camShake = new Vector3(0, 0, 0);
		}
		// Decays after use and is floored at zero, so camShake returns to zero once shakyNess runs
		// out.
		shakyNess -= Time.deltaTime*4;
		if(shakyNess < 0) {
			shakyNess = 0;
		}
	}
	
	/// <summary>
	/// Keyboard plus joystick axes, set in Update just before move and bob. The sum can exceed 1 in
	/// magnitude, and bob clamps it.
	/// </summary>
	float inputX;
	float inputY;
	
	/// <summary>
	/// Example: wingedFoot and lightningBolt give speed 8+4+2=14, and blubber brings it to 11.
	/// springShoes sets jumpHeight to 15, and anchor multiplies it to 22.5 (or to 15 without
	/// springShoes).
	/// </summary>
	void move() {
	
		speed = 8;
		jumpHeight = 10;
		
		if(wingedFoot) {
			speed += 4;
		}
		if(lightningBolt) {
			speed += 2;
		}
		if(blubber) {
			speed -= 3;
		}
		if(springShoes) {
			jumpHeight = 15;
		}
		if(anchor) {
			jumpHeight *= 1.5f;
		}
		
		moveDirection = new Vector3(inputX, 0, inputY);
		
		// The camera is briefly set to yaw only, so TransformDirection ignores pitch. Otherwise,
		// looking down would tilt the input into y, and zeroing y would shorten the horizontal
		// speed. The pitch is multiplied back in afterwards.
		cameraTransform.localRotation = xQuaternion;
		
		moveDirection = cameraTransform.TransformDirection(moveDirection);
		moveDirection.y = 0;
		moveDirection = moveDirection * speed;
		moveDirection += knockBack;
		
		cameraTransform.localRotation *= yQuaternion;

		// Starts from the controller's real vertical velocity, so landing or hitting a ceiling
		// feeds back into the next frame's fall.
		gravity = controller.velocity.y;
		
		if(Input.GetButtonDown("Jump")) {
			// With wings, a jump is allowed in mid-air as well, on every press.
			if(controller.isGrounded || wings) {
				gravity = jumpHeight;
			}
		}		
		
		// Gravity is 20 units/s², doubled when anchor is set.
		gravity = gravity - Time.deltaTime*20;
		if(anchor) {
			gravity = gravity - Time.deltaTime*20;
		}
		
		// Any upward velocity above jumpHeight is replaced with 1. A normal jump starts at
		// jumpHeight and has gravity subtracted immediately, so it stays below the cap.
		if(gravity > jumpHeight) {
			gravity = 1;
		}
		
		moveDirection.y = gravity;
		
		// Move takes a displacement, hence the scaling by deltaTime.
		controller.Move(moveDirection * Time.deltaTime);
		
		knockBack = Vector3.Lerp(knockBack, new Vector3(0, 0, 0), Time.deltaTime*10);
	}
	
	float gravity;
	/// <summary>
	/// Shared by all weapons: a cooldown counting down for the shotgun, M14, Gilead and launcher,
	/// and a charge amount counting up for the crossbow and trident.
	/// </summary>
	float fireRate;
	public GameObject shell;
	public GameObject muzzleFlash;
	public Transform shotty;
	
	public AudioClip shotgunshot;
	/// <summary>
	/// True while the recoil kick is moving the model back; it clears once the model's z is within
	/// deltaTime of the kick target.
	/// </summary>
	bool gunRising;
	
	/// <summary>
	/// The cooldown drains at 1/s, plus 0.25/s each for lightningBolt and rum; with both, the 0.75
	/// s cooldown lasts 0.5 s. Damage starts at 1.5 and is multiplied by 1.5 for each of
	/// kissOfDeath, rum and scream, so all three give about 5.06.
	/// </summary>
	void fireShotgun() {
		
		fireRate -= Time.deltaTime;
		if(lightningBolt) {
			fireRate -= Time.deltaTime*0.25f;
		}
		if(rum) {
			fireRate -= Time.deltaTime*0.25f;
		}
		
		if(Input.GetButton("Fire")) {
			if(fireRate < 0) {
				shakyNess = 0.9f;
				audio.pitch = Random.Range(0.95f, 1.05f);
				audio.PlayOneShot(shotgunshot);
				
				for(int i = 0; i < 8; i++) {
					GameObject shot = Instantiate(shell, cameraTransform.position+cameraTransform.forward/2, Quaternion.identity) as GameObject;
					
					// Each of the 8 pellets travels forward at 101 with independent jitter of up
					// to 7.5 on each axis, which produces the spread.
					shot.rigidbody.velocity = cameraTransform.forward*101+new Vector3(Random.Range(-7.5f, 7.5f), Random.Range(-7.5f, 7.5f), Random.Range(-7.5f, 7.5f));
					shot.GetComponent<bulletTracker>().damage = 1.5f;
					if(kissOfDeath) {
						shot.GetComponent<bulletTracker>().damage *= 1.5f;
					}
					if(rum) {
						shot.GetComponent<bulletTracker>().damage *= 1.5f;
					}
					if(scream) {
						shot.GetComponent<bulletTracker>().damage *= 1.5f;
					}
					if(blowfish) {
						shot.GetComponent<bulletTracker>().poison = true;
					}
				}
				
				Instantiate(muzzleFlash, cameraTransform.position+cameraTransform.forward/2, cameraTransform.rotation);
				
				gunRising = true;
				fireRate = 0.75f;
			}
		}
		
		if(gunRising) {
			// Vector3.Lerp clamps its factor at 1, so at high rates the kick snaps to the target z
			// within a frame or two, then eases back to the rest z more slowly.
			shotty.localPosition = Vector3.Lerp(shotty.localPosition, new Vector3(0.3672667f, -0.8594813f, 1.00001f), Time.deltaTime*60);
			if(Mathf.Abs(shotty.localPosition.z-1.00001f) < Time.deltaTime) {
				gunRising = false;
			}
		} else {
			shotty.localPosition = Vector3.Lerp(shotty.localPosition, new Vector3(0.3672667f, -0.8594813f, 1.3000010f), Time.deltaTime*15);
		}
	}

	public GameObject bullet;
	public AudioClip m14shot;
	public Transform m14;

	/// <summary>
	/// Same cooldown, damage and recoil scheme as the shotgun, but with one straight bullet and a
	/// 0.15 s cooldown.
	/// </summary>
	void fireM14() {
		
		fireRate -= Time.deltaTime;
		if(lightningBolt) {
			fireRate -= Time.deltaTime*0.25f;
		}
		if(rum) {
			fireRate -= Time.deltaTime*0.25f;
		}
		
		if(Input.GetButton("Fire")) {
			if(fireRate < 0) {
				shakyNess = 0.35f;
				audio.pitch = Random.Range(0.95f, 1.05f);
				audio.PlayOneShot(m14shot);
				
				GameObject shot = Instantiate(bullet, cameraTransform.position+cameraTransform.forward/2, Quaternion.identity) as GameObject;
				
				shot.rigidbody.velocity = cameraTransform.forward*101;
				shot.GetComponent<bulletTracker>().damage = 1.5f;
				if(kissOfDeath) {
					shot.GetComponent<bulletTracker>().damage *= 1.5f;
				}
				if(rum) {
					shot.GetComponent<bulletTracker>().damage *= 1.5f;
				}
				if(scream) {
					shot.GetComponent<bulletTracker>().damage *= 1.5f;
				}
				if(blowfish) {
					shot.GetComponent<bulletTracker>().poison = true;
				}
				
				Instantiate(muzzleFlash, cameraTransform.position+cameraTransform.forward/2, cameraTransform.rotation);
				
				gunRising = true;
				fireRate = 0.15f;
			}
		}
		
		if(gunRising) {
			m14.localPosition = Vector3.Lerp(m14.localPosition, new Vector3(0.7126417f, -0.9609306f, 3.837887f), Time.deltaTime*60);
			if(Mathf.Abs(m14.localPosition.z-3.837887f) < Time.deltaTime) {
				gunRising = false;
			}
		} else {
			m14.localPosition = Vector3.Lerp(m14.localPosition, new Vector3(0.7126417f, -0.9609306f, 4.137887f), Time.deltaTime*30);
		}
	}
	
	public GameObject arrow;
	public Animation crossbow;
	public AudioClip chargeBow;
	public AudioClip firebow;
	bool fullyCharged;
	public GameObject bolt;
	
	/// <summary>
	/// Pressing Fire resets the charge and plays the draw animation at speed 0.6 (×1.25 each for
	/// lightningBolt and rum). Holding adds 15 charge per second (+6 each for those items) until
	/// the animation time passes 0.6 and sets fullyCharged. Releasing fires with speed charge*3,
	/// adds charge/2 to the prefab's damage and plays at volume charge/15. Example: a 0.5 s hold
	/// with no items gives charge 7.5, speed 22.5, +3.75 damage and volume 0.5.
	/// </summary>
	void fireCrossbow() {
		if(Input.GetButtonDown("Fire")) {
			fireRate = 0;
			crossbow["crossbow"].time = 0;
			crossbow["crossbow"].speed = 0.6f;
			if(lightningBolt) {
				crossbow["crossbow"].speed *= 1.25f;
			}
			if(rum) {
				crossbow["crossbow"].speed *= 1.25f;
			}
			crossbow.Play();
			bolt.SetActive(true);
			audio.clip = chargeBow;
			audio.pitch = Random.Range(0.95f, 1.05f);
			audio.Play();
		}
		
		if(crossbow["crossbow"].time > 0.6f) {
			crossbow.Stop("crossbow");
			fullyCharged = true;
			audio.Stop();
		}
		
		if(Input.GetButton("Fire")) {
			if(!fullyCharged) {
				fireRate += Time.deltaTime*15;
				if(lightningBolt) {
					fireRate += Time.deltaTime*6;
				}
				if(rum) {
					fireRate += Time.deltaTime*6;
				}
			}
		}
		
		if(Input.GetButtonUp("Fire")) {
			if(fireRate > 0) {
				audio.Stop();
				audio.pitch = Random.Range(0.95f, 1.05f);
				audio.PlayOneShot(firebow, fireRate/15);
				bolt.SetActive(false);
				
				// A negative speed plays the draw animation backwards quickly, returning the bow
				// to its rest pose.
				crossbow["crossbow"].speed = -20;
				crossbow.Play();
				GameObject shot = Instantiate(arrow, cameraTransform.position+cameraTransform.forward/4, Quaternion.identity) as GameObject;
				shot.rigidbody.velocity = cameraTransform.forward*fireRate*3;
				shot.transform.forward = shot.rigidbody.velocity.normalized;
				shot.GetComponent<bulletTracker>().damage += fireRate/2;
				if(kissOfDeath) {
					shot.GetComponent<bulletTracker>().damage *= 1.5f;
				}
				if(rum) {
					shot.GetComponent<bulletTracker>().damage *= 1.5f;
				}
				if(scream) {
					shot.GetComponent<bulletTracker>().damage *= 1.5f;
				}
				if(blowfish) {
					shot.GetComponent<bulletTracker>().poison = true;
				}
				
				fireRate = 0;
				fullyCharged = false;
			}
		}
	}
	
	public GameObject plasma;
	public AudioClip pew;
	public AudioClip revUp;
	public AudioClip revDown;
	public Transform gilead;
	public Transform gileadSpinner;
	float gileadSpinSpeed = 0;
	
	/// <summary>
	/// While Fire is held, spin rises 1 per second, so shooting starts only after about a second of
	/// spin-up. After that, plasma fires on a 0.18 s cooldown with base damage 3. When Fire is
	/// released, spin falls at the same rate. Each rev clip restarts only if it is not already the
	/// clip playing.
	/// </summary>
	void fireGilead() {

		fireRate -= Time.deltaTime;
		if(lightningBolt) {
			fireRate -= Time.deltaTime*0.25f;
		}
		if(rum) {
			fireRate -= Time.deltaTime*0.25f;
		}
		
		if(Input.GetButton("Fire")) {
			if(gileadSpinSpeed < 1) {
				gileadSpinSpeed += Time.deltaTime*1;
				if(!gileadSpinner.audio.isPlaying || gileadSpinner.audio.clip != revUp) {
					gileadSpinner.audio.clip = revUp;
					gileadSpinner.audio.Play();
				}
			} else if(fireRate < 0) {
				shakyNess = 0.3f;
				audio.pitch = Random.Range(0.95f, 1.05f);
				audio.PlayOneShot(pew);
				
				// Spawned one unit ahead of the camera, offset right and down to line up with the
				// barrel.
				GameObject shot = Instantiate(plasma, cameraTransform.position+cameraTransform.forward/1+cameraTransform.right/7-cameraTransform.up/10, Quaternion.identity) as GameObject;
				
				shot.rigidbody.velocity = cameraTransform.forward*20;
				shot.GetComponent<bulletTracker>().damage = 3;
				if(kissOfDeath) {
					shot.GetComponent<bulletTracker>().damage *= 1.5f;
				}
				if(rum) {
					shot.GetComponent<bulletTracker>().damage *= 1.5f;
				}
				if(scream) {
					shot.GetComponent<bulletTracker>().damage *= 1.5f;
				}
				if(blowfish) {
					shot.GetComponent<bulletTracker>().poison = true;
				}
				
				gunRising = true;
				fireRate = 0.18f;
			}
		} else if(gileadSpinSpeed > 0) {
			gileadSpinSpeed -= Time.deltaTime*1;
			if(!gileadSpinner.audio.isPlaying || gileadSpinner.audio.clip != revDown) {
				gileadSpinner.audio.clip = revDown;
				gileadSpinner.audio.Play();
			}
		}
		
		// The spinner turns at up to 500 degrees per second about its local x, scaled by the spin
		// level.
		gileadSpinner.localRotation *= Quaternion.AngleAxis(gileadSpinSpeed*500*Time.deltaTime, Vector3.right);

		if(gunRising) {
			gilead.localPosition = Vector3.Lerp(gilead.localPosition, new Vector3(0.7228522f, -0.3269155f, 1.061168f), Time.deltaTime*60);
			if(Mathf.Abs(gilead.localPosition.z-1.061168f) < Time.deltaTime) {
				gunRising = false;
			}
		} else {
			gilead.localPosition = Vector3.Lerp(gilead.localPosition, new Vector3(0.7228522f, -0.3269155f, 1.561168f), Time.deltaTime*30);
		}
	}

	public GameObject grenade;
	public GameObject navmeshGuy;
	public AudioClip nadeLauncherThunk;
	public Transform nadeLauncher;
	
	/// <summary>
	/// The cooldown is 1 s. The bomb component gets damage 10 with the same multipliers, plus the
	/// powderKeg and bubbleGum flags. skull turns off gravity so the grenade flies straight.
	/// </summary>
	void fireNadeLauncher() {
		fireRate -= Time.deltaTime;
		if(lightningBolt) {
			fireRate -= Time.deltaTime*0.25f;
		}
		if(rum) {
			fireRate -= Time.deltaTime*0.25f;
		}
		
		if(Input.GetButton("Fire")) {
			if(fireRate < 0) {
				shakyNess = 0.3f;
				audio.pitch = Random.Range(0.95f, 1.05f);
				audio.PlayOneShot(nadeLauncherThunk);
				
				GameObject shot = Instantiate(grenade, cameraTransform.position+cameraTransform.forward/1+cameraTransform.right/7-cameraTransform.up/10, Quaternion.identity) as GameObject;
				
				shot.rigidbody.velocity = cameraTransform.forward*20;
				shot.GetComponent<bomb>().damage = 10;
				if(powderKeg) {
					shot.GetComponent<bomb>().powderKeg = true;
				}
				if(bubbleGum) {
					shot.GetComponent<bomb>().bubbleGum = true;
				}
				if(skull) {
					shot.rigidbody.useGravity = false;
				}
				if(kissOfDeath) {
					shot.GetComponent<bomb>().damage *= 1.5f;
				}
				if(rum) {
					shot.GetComponent<bomb>().damage *= 1.5f;
				}
				if(scream) {
					shot.GetComponent<bomb>().damage *= 1.5f;
				}
				
				
				
				gunRising = true;
				fireRate = 1;
			}
		}
		
		if(gunRising) {
			nadeLauncher.localPosition = Vector3.Lerp(nadeLauncher.localPosition, new Vector3(0.6839688f, -0.9341962f, 0.812195f), Time.deltaTime*25);
			if(Mathf.Abs(nadeLauncher.localPosition.z-0.812195f) < Time.deltaTime) {
				gunRising = false;
			}
		} else {
			nadeLauncher.localPosition = Vector3.Lerp(nadeLauncher.localPosition, new Vector3(0.6839688f, -0.9341962f, 1.212195f), Time.deltaTime*25);
		}
	}
	
	public GameObject thrownTrident;
	public AudioClip chargeTrident;
	public AudioClip throwTrident;
	public Transform trident;
	bool poking;
	float pokeTimer = 0;
	
	/// <summary>
	/// Pressing Fire starts the charge at 7; it also plays the crossbow animation and activates
	/// bolt. Holding pulls the trident back 0.75 units/s and adds 25 charge per second (+6 each for
	/// lightningBolt and rum) until the charge exceeds 21. On release, a charge above 12 throws it
	/// at speed equal to the charge and hides the model, while a lower charge pokes. With no items,
	/// the throw threshold is reached after (12-7)/25 = 0.2 s.
	/// </summary>
	void fireTrident() {
		if(trident.gameObject.activeSelf && !poking) {
			if(Input.GetButtonDown("Fire")) {
				fireRate = 7;
				crossbow.Play();
				bolt.SetActive(true);
				audio.clip = chargeTrident;
				audio.pitch = Random.Range(0.95f, 1.05f);
				audio.Play();
			}
			
			if(fireRate > 21) {
				fullyCharged = true;
				audio.Stop();
			}
			
			if(Input.GetButton("Fire")) {
				if(!fullyCharged) {
					trident.localPosition -= Vector3.forward*Time.deltaTime*0.75f;
					fireRate += Time.deltaTime*25;
					if(lightningBolt) {
						fireRate += Time.deltaTime*6;
					}
					if(rum) {
						fireRate += Time.deltaTime*6;
					}
				}
			}
			
			if(Input.GetButtonUp("Fire")) {
				if(fireRate > 0) {
					audio.Stop();
					audio.pitch = Random.Range(0.95f, 1.05f);
					audio.PlayOneShot(throwTrident, fireRate/15);
					
					if(fireRate > 12) {
						// The thrown trident's damage comes from its prefab and only the
						// multipliers are applied here.
						GameObject shot = Instantiate(thrownTrident, cameraTransform.position+cameraTransform.forward/4, Quaternion.identity) as GameObject;
						shot.rigidbody.velocity = cameraTransform.forward*fireRate;
						shot.transform.forward = shot.rigidbody.velocity.normalized;
						if(kissOfDeath) {
							shot.GetComponent<bulletTracker>().damage *= 1.5f;
						}
						if(rum) {
							shot.GetComponent<bulletTracker>().damage *= 1.5f;
						}
						if(scream) {
							shot.GetComponent<bulletTracker>().damage *= 1.5f;
						}
						if(blowfish) {
							shot.GetComponent<bulletTracker>().poison = true;
						}
						
						fireRate = 0;
						fullyCharged = false;
						trident.localPosition = new Vector3(0.709787f, -0.7864301f, -0.6620312f);
						trident.gameObject.SetActive(false);
					} else {
						fireRate = 0;
						fullyCharged = false;
						poking = true;
						trident.GetComponent<SphereCollider>().enabled = true;
						
						// The poke moves forward at 10 units/s for 0.1 s, then back for 0.1 s, and
						// then snaps to the rest pose and disables the hit collider.
						pokeTimer = 0.1f;
					}
				}
			}
		} else if(poking) {
			pokeTimer -= Time.deltaTime;
			if(pokeTimer > 0) {
				trident.localPosition += Vector3.forward*Time.deltaTime*10;
			} else if(pokeTimer > -0.1f) {
				trident.localPosition -= Vector3.forward*Time.deltaTime*10;
			} else {
				trident.localPosition = new Vector3(0.709787f, -0.7864301f, -0.6620312f);
				poking = false;
				trident.GetComponent<SphereCollider>().enabled = false;
			}
		}
	}
	
	RaycastHit hit;
	
	/// <summary>
	/// When paused, each frame clears the charge and rewinds the crossbow animation, so releasing a
	/// held charge after unpausing does not fire.
	/// </summary>
	void Update() {
		if(!menu.paused) {
			// Max health is rebuilt from 6 on every frame. With spinach, blubber, rum and coat
			// together it is 6+3+6-4+2=13.
			myHealth.maxHealth = 6;
			if(spinach) {
				myHealth.maxHealth += 3;
			}
			if(blubber) {
				myHealth.maxHealth += 6;
			}
			if(rum) {
				myHealth.maxHealth -= 4;
			}
			if(coat) {
				myHealth.maxHealth += 2;
			}
			health = (int)myHealth.currentHealth;
			armor = (int)myHealth.armor;
			
			hlth.text = health.ToString()+"/"+myHealth.maxHealth;
			armr.text = armor.ToString();
			bmbs.text = bombs.ToString();
			mny.text = money.ToString();
			
			if(myHealth.currentHealth > 0) {
				if(shakeScreen) {
					screenShake();
				}
				
				if(myGun == "Shotgun") {
					fireShotgun();
				} else if(myGun == "M14") {
					fireM14();
				} else if(myGun == "Crossbow") {
					fireCrossbow();
				} else if(myGun == "Gilead's Gun") {
					fireGilead();
				} else if(myGun == "Grenade Launcher") {
					fireNadeLauncher();
				} else if(myGun == "Trident") {
					fireTrident();
				}
				
				// Spawns half a unit ahead at speed 10, or 20 with spinach. This grenade's damage
				// is left at the prefab value.
				if(bombs > 0) {
				if(Input.GetButtonDown("Bomb")) {
				
					GameObject shot = Instantiate(grenade, cameraTransform.position+cameraTransform.forward/2, Quaternion.identity) as GameObject;
					
					if(powderKeg) {
						shot.GetComponent<bomb>().powderKeg = true;
					}
					if(bubbleGum) {
						shot.GetComponent<bomb>().bubbleGum = true;
					}
					
					shot.rigidbody.velocity = cameraTransform.forward*10;
					
					if(spinach) {
						shot.rigidbody.velocity += cameraTransform.forward*10;
					}
					
					if(skull) {
						shot.rigidbody.useGravity = false;
					}
					
					bombs--;
				}
				}
				
				//set mesg to empty
				msg = string.Empty;
				
				// Only objects within 2.5 units straight ahead of the camera can be picked up.
				if (Physics.Raycast(cameraTransform.position, cameraTransform.forward, out hit, 2.5f)) {
					if (hit.collider.tag == "Item") {
						msg = "Press [Use] to pick up " + hit.collider.gameObject.GetComponent<itemPickup>().getName();
						if (Input.GetButtonDown("Use")) {
							// Passes the current money value; this method does not change money
							// from the result.
							hit.collider.gameObject.GetComponent<itemPickup>().pickUp(money);
						}
					}
					
					// Swapping weapons drops the current weapon as a new pickup at the picked
					// object's pose, then adopts the picked object's name as myGun. Gun objects
					// must be named exactly like the six weapon strings, or no model is shown. The
					// charge state is reset so it does not carry over to the new weapon.
					if (hit.collider.tag == "Gun") {
						msg = "Press [Use] to pick up " + hit.collider.name;
						if (Input.GetButtonDown("Use")) {
							shotty.gameObject.SetActive(false);
							m14.gameObject.SetActive(false);
							crossbow.gameObject.SetActive(false);
							gilead.gameObject.SetActive(false);
							nadeLauncher.gameObject.SetActive(false);
							trident.gameObject.SetActive(false);
							
							if(myGun == "Shotgun") {
								GameObject gunn = Instantiate(shottyPickup, hit.collider.transform.position, hit.collider.transform.rotation) as GameObject;
								gunn.name = "Shotgun";
							} else if(myGun == "M14") {
								GameObject gunn = Instantiate(m14Pickup, hit.collider.transform.position, hit.collider.transform.rotation) as GameObject;
								gunn.name = "M14";
							} else if(myGun == "Crossbow") {
								GameObject gunn = Instantiate(crossbowPickup, hit.collider.transform.position, hit.collider.transform.rotation) as GameObject;
								gunn.name = "Crossbow";
							} else if(myGun == "Gilead's Gun") {
								GameObject gunn = Instantiate(gileadPickup, hit.collider.transform.position, hit.collider.transform.rotation) as GameObject;
								gunn.name = "Gilead's Gun";
							} else if(myGun == "Grenade Launcher") {
								GameObject gunn = Instantiate(nadeLauncherPickup, hit.collider.transform.position, hit.collider.transform.rotation) as GameObject;
								gunn.name = "Grenade Launcher";
							} else if(myGun == "Trident") {
								GameObject gunn = Instantiate(tridentPickup, hit.collider.transform.position, hit.collider.transform.rotation) as GameObject;
								gunn.name = "Trident";
							}
							
							myGun = hit.collider.name;
							
							fireRate = 0;
							fullyCharged = false;
							
							//enable new gun
							if(myGun == "Shotgun") {
								shotty.gameObject.SetActive(true);
							} else if(myGun == "M14") {
								m14.gameObject.SetActive(true);
							} else if(myGun == "Crossbow") {
								crossbow.gameObject.SetActive(true);
							} else if(myGun == "Gilead's Gun") {
								gilead.gameObject.SetActive(true);
							} else if(myGun == "Grenade Launcher") {
								nadeLauncher.gameObject.SetActive(true);
							} else if(myGun == "Grenade Launcher") {
								nadeLauncher.gameObject.SetActive(true);
							} else if(myGun == "Trident") {
								trident.gameObject.SetActive(true);
							}						
						
							//destroy the item
							Destroy(hit.collider.gameObject);
						}
					}
				}
				
				// look must run before move, because move reuses the quaternions that look builds
				// this frame.
				look();
				
				// The joystick's forward axis is subtracted, so its sign is the opposite of the
				// keyboard axis.
				inputX = Input.GetAxis("Strafe left/right") + Input.GetAxis("Joystick Strafe");
				inputY = Input.GetAxis("Walk forward/backward") - Input.GetAxis("Joystick forward/backward");
				
				move();
				
				bob();
				
				// Recorded last, so next frame's screenShake detects damage taken between frames.
				lastHealth = myHealth.currentHealth+myHealth.armor;
			} else {
				// This is reached on each unpaused frame while health is zero or below, starting
				// the die coroutine again each time.
				StartCoroutine(menu.die());
			}
			
		} else {
			
			fireRate = 0;
			fullyCharged = false;
			
			crossbow["crossbow"].speed = -20;
			crossbow.Play();
		}
	}
	
	/// <summary>
	/// Mouse deltas are scaled by sensitivity directly, and joystick values by sensitivity/20.
	/// Pitch is clamped to ±80 regardless of minimumY and maximumY. The final camera rotation is
	/// yaw then pitch.
	/// </summary>
	void look() {
		
		rotationX += Input.GetAxis("Mouse X") * sensitivityX;
		rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
		
		rotationY -= Input.GetAxis("Joystick Look Up/Down")/20 * sensitivityY;
		rotationX += Input.GetAxis("Joystick Look Left/Right")/20 * sensitivityX;
		
		rotationX = ClampAngle(rotationX, minimumX, maximumX);
		rotationY = ClampAngle(rotationY, -80, 80);
		
		xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
		yQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);
		
		
		
		cameraTransform.localRotation = xQuaternion * yQuaternion;

	}
	
	float wavesliceX;
	float wavesliceY;
	float translateChangeX;
	float translateChangeY;
	bool landed;
	float jumpOffset;
	
	/// <summary>
	/// On the ground, a landing dip eases toward -0.5 and then recovers to 0. While walking, the
	/// sideways sway runs at half the frequency of the vertical bob. Example: bobbingAmount 0.2,
	/// speed 9, sine 1 and full input give an offset of 1.8. While rising in the air, a 0.25 lift
	/// is applied and the bob offsets shrink to a quarter each frame.
	/// </summary>
	void bob() {

		if(controller.isGrounded) {
			if(!landed) {
				jumpOffset = Mathf.Lerp(jumpOffset, -0.5f, Time.deltaTime*10);
				// The landing counts as finished once the dip is within deltaTime*11 of -0.5;
				// after that, the offset eases back to 0.
				if(Mathf.Abs(jumpOffset-(-0.5f)) < Time.deltaTime*11) {
					landed = true;
				}
			} else {
				jumpOffset = Mathf.Lerp(jumpOffset, 0, Time.deltaTime*5);
			}
			wavesliceX = 0.0f;
			wavesliceY = 0.0f;
		
			// With no input, both phases reset, so the next step starts from sine 0 with no jump
			// in position.
			if (Mathf.Abs(inputX) == 0 && Mathf.Abs(inputY) == 0) {
				timerX = 0.0f;
				timerY = 0.0f;
			}
			else {
				wavesliceX = Mathf.Sin(timerX);
				wavesliceY = Mathf.Sin(timerY);
				
				timerX += bobbingSpeed/2 * Time.deltaTime;
				timerY += bobbingSpeed * Time.deltaTime;
				if (timerX > Mathf.PI * 2) {
					timerX = timerX - (Mathf.PI * 2);
				}
				if (timerY > Mathf.PI * 2) {
					timerY = timerY - (Mathf.PI * 2);
				}
			}
		
			if (wavesliceY != 0 || wavesliceX != 0) {
				translateChangeX = wavesliceX * bobbingAmount * controller.velocity.magnitude;
				translateChangeY = wavesliceY * bobbingAmount * controller.velocity.magnitude;
				
				float totalAxes = Mathf.Abs (inputX) + Mathf.Abs (inputY);
				totalAxes = Mathf.Clamp (totalAxes, 0.0f, 1.0f);
				translateChangeX = translateChangeX * totalAxes;
				translateChangeY = translateChangeY * totalAxes;
			} else {
				translateChangeX = 0;
				translateChangeY = 0;
			}
		} else if(controller.velocity.y > 0) {
			jumpOffset = Mathf.Lerp(jumpOffset, 0.25f, Time.deltaTime*10);
			landed = false;
			// Resets the vertical phase to π, so the bob resumes at 0 after the jump and heads
			// downward first.
			timerY = Mathf.PI;
			translateChangeX *= 0.25f;
			translateChangeY *= 0.25f;
		}
		cameraTransform.localPosition = new Vector3(translateChangeX, midpoint+translateChangeY+jumpOffset, 0.0f)+camShake;
	}
	
	/// <summary>
	/// Wraps by at most one turn before clamping. Example: 725 becomes 365, which then clamps to
	/// 360.
	/// </summary>
	public static float ClampAngle(float angle,float min,float max)
	{
	    if (angle < -360)
	       angle += 360;
	    if (angle > 360)
	       angle -= 360;    
	   return Mathf.Clamp(angle, min, max);
	}
}
