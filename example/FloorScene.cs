// "Floor 1": the menu, the player with its camera, guns and HUD, the boss bar and the Spawn Room,
// and the projectiles that the player's guns fire.
using UnityEngine;
using static Build;

static class FloorScene {
	/// <summary>
	/// The order matters. The GUI camera exists before the player, because the player's hearts and
	/// HUD texts are parented to it. Effects and Items exist before the player and Rooms, which
	/// take their prefabs. The menu is built with mainMenu false, so this scene starts unpaused.
	/// </summary>
	public static void Build() {
		MenuScene.MakeMenu(false);
		Effects effects = new Effects();
		Items items = new Items(effects);
		GameObject gui = MakeGui();
		GameObject player = MakePlayer(gui, effects, items);

		// Sits 0.01 above the floor surface at y 0. followWithoutY is given the player as its
		// target, with both moving and rotating switched on.
		GameObject shadow = Obj("Shadow", null, 0, 0.01f, 0);
		Shape(shadow);
		followWithoutY follow = shadow.AddComponent<followWithoutY>();
		follow.target = player.transform;
		follow.move = true;
		follow.rotate = true;

		Rooms rooms = new Rooms(effects, items);
		// Built with switchesOff false, so the Spawn Room has no "Contents" child. Its
		// floorGenerator receives both room lists from Rooms.
		GameObject spawnRoom = rooms.Shell(Obj("Spawn Room", null), false);
		floorGenerator generator = spawnRoom.AddComponent<floorGenerator>();
		generator.rooms = rooms.normalRooms;
		generator.bossRooms = rooms.bossRooms;
		// The elevator is placed at z -8 in the Spawn Room, which matches the player's starting z
		// of -8.
		GameObject elevator = rooms.Elevator("Spawn Elevator", spawnRoom.transform, -8);
		elevator.GetComponent<elevatorScript>().isSpawnPoint = true;
	}

	static GameObject MakeGui() {
		// Placed at y -500, far from the floor at 0 and the menu at +500. The boss bar is 3 units
		// in front of this camera and 1.8 above its center.
		GameObject gui = Obj("GUI Camera", null, 0, -500, 0);
		gui.AddComponent<Camera>();
		GameObject boss = Obj("Boss Health", gui.transform, 0, 1.8f, 3);
		bossHealth bar = boss.AddComponent<bossHealth>();
		bar.bar = Obj("Bar", boss.transform);
		Shape(bar.bar);
		bar.frame = Obj("Frame", boss.transform, 0, 0, 0.01f);
		Shape(bar.frame);
		return gui;
	}

	static GameObject MakePlayer(GameObject gui, Effects effects, Items items) {
		// The controller is 2 high, so with its origin at 1.05 the player's bottom is 0.05 above
		// the floor top at y 0.
		GameObject player = Obj("Player", null, 0, 1.05f, -8);
		player.tag = "Player";
		Controller(player, 0.5f, 2);
		Source(player);
		health h = player.AddComponent<health>();
		// Six health points. Each of the three icon rows holds 20 icons.
		h.currentHealth = 6;
		h.maxHealth = 6;
		h.drawHealth = true;
		h.fullHealth = Icons("Hearts", gui.transform, 1.5f);
		h.emptyHealth = Icons("Empty Hearts", gui.transform, 1.5f);
		h.fullArmor = Icons("Armour Icons", gui.transform, 1.2f);

		controls c = player.AddComponent<controls>();
		c.midpoint = 0.7f;
		c.bobbingSpeed = 10;
		c.bobbingAmount = 0.01f;
		// The four HUD counters share one row at y -1.5, at x positions -2, -1, 1 and 2.
		c.hlth = Text(Obj("hlth", gui.transform, -2, -1.5f, 3), "");
		c.armr = Text(Obj("armr", gui.transform, -1, -1.5f, 3), "");
		c.bmbs = Text(Obj("bmbs", gui.transform, 1, -1.5f, 3), "");
		c.mny = Text(Obj("mny", gui.transform, 2, -1.5f, 3), "");
		c.crosshair = new Texture2D(4, 4);

		// The camera sits 0.7 above the player's origin, the same value as c.midpoint.
		GameObject cam = Obj("MainCamera", player.transform, 0, 0.7f, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<changeMasterVolume>();
		cam.AddComponent<Bloom>();
		cam.AddComponent<ContrastEnhance>();
		cam.AddComponent<AntialiasingAsPostEffect>();

		// Held guns are children of the camera, so they follow the view. The offsets are local to
		// the camera.
		c.shotty = Gun("held Shotgun", cam, 0.3672667f, -0.8594813f, 1.3000010f).transform;
		c.m14 = Gun("held M14", cam, 0.7126417f, -0.9609306f, 4.137887f).transform;
		GameObject bow = Gun("held Crossbow", cam, 0.5f, -0.7f, 1);
		// Only the crossbow gets an Animation, with one clip named "crossbow". Its bolt is an
		// unrendered child of the bow.
		c.crossbow = Clips(bow, "crossbow", 1f);
		c.bolt = Obj("Bolt", bow.transform);
		GameObject gilead = Gun("held Gilead's Gun", cam, 0.7228522f, -0.3269155f, 1.561168f);
		c.gilead = gilead.transform;
		GameObject spinner = Obj("Spinner", gilead.transform);
		Source(spinner);
		c.gileadSpinner = spinner.transform;
		c.nadeLauncher = Gun("held Grenade Launcher", cam, 0.6839688f, -0.9341962f, 1.212195f).transform;
		GameObject trident = Gun("held Trident", cam, 0.709787f, -0.7864301f, -0.6620312f);
		// The held trident's sphere collider starts disabled.
		Sphere(trident, 0.4f).enabled = false;
		c.trident = trident.transform;

		c.shotgunshot = Clip("shotgun shot");
		c.m14shot = Clip("m14 shot");
		c.chargeBow = Clip("charge bow", 1);
		c.firebow = Clip("fire bow");
		c.pew = Clip("pew");
		c.revUp = Clip("rev up", 1);
		c.revDown = Clip("rev down", 1);
		c.nadeLauncherThunk = Clip("thunk");
		c.chargeTrident = Clip("charge trident", 1);
		c.throwTrident = Clip("throw trident");

		// Shell, bullet and plasma get damage 0 and no gravity. The arrow (damage 2) and the
		// thrown trident (damage 6) fall under gravity.
		c.shell = Shot("Shell", effects, 0, false);
		c.bullet = Shot("Bullet", effects, 0, false);
		c.plasma = Shot("Plasma", effects, 0, false);
		c.arrow = Shot("Arrow", effects, 2, true);
		c.arrow.AddComponent<arrow>();
		// Both the arrow and the thrown trident are retrievable. The arrow leaves a 0.5 trigger
		// pickup with addAmmo. The trident leaves a 0.75 trigger sphere carrying iAmTrident.
		bulletTracker bolt = c.arrow.GetComponent<bulletTracker>();
		bolt.isRetrievable = true;
		bolt.deadBody = Pickup("Arrow Pickup", 0.5f);
		bolt.deadBody.AddComponent<addAmmo>().deathSound = Clip("ammo");
		c.thrownTrident = Shot("Thrown Trident", effects, 6, true);
		c.thrownTrident.AddComponent<arrow>();
		bulletTracker thrown = c.thrownTrident.GetComponent<bulletTracker>();
		thrown.isRetrievable = true;
		thrown.deadBody = Prefab("Trident Pickup");
		Sphere(thrown.deadBody, 0.75f, true);
		thrown.deadBody.AddComponent<iAmTrident>();
		// The grenade is the same prefab Effects built, so it already carries its bomb and
		// explosion.
		c.grenade = effects.grenade;
		c.muzzleFlash = Prefab("Muzzle Flash");
		c.muzzleFlash.AddComponent<Light>();

		// These are the same gun prefabs Items gives to every item spot.
		c.shottyPickup = items.shotgun;
		c.m14Pickup = items.m14;
		c.crossbowPickup = items.crossbow;
		c.gileadPickup = items.gilead;
		c.nadeLauncherPickup = items.nadeLauncher;
		c.tridentPickup = items.trident;
		return player;
	}

	// Heart and armour icons named "1" to "20".
	static Transform Icons(string name, Transform gui, float y) {
		// Each row starts at x -2 and icon i sits at i * 0.2 along it. For example, icon 1 is at
		// 0.2 and icon 20 at 4.0, 3 units in front of the GUI camera.
		GameObject row = Obj(name, gui, -2, y, 3);
		for (int i = 1; i <= 20; i++) {
			Shape(Obj(i.ToString(), row.transform, i * 0.2f, 0, 0));
		}
		return row.transform;
	}

	static GameObject Gun(string name, GameObject cam, float x, float y, float z) {
		GameObject go = Obj(name, cam.transform, x, y, z);
		Shape(go);
		return go;
	}

	// The player's own shots spare the player.
	static GameObject Shot(string name, Effects effects, float damage, bool gravity) {
		GameObject shot = effects.Shot(name, damage, gravity);
		// Only this flag changes after Effects.Shot builds the shot. The enemy shots in Rooms call
		// Effects.Shot directly and do not set it.
		shot.GetComponent<bulletTracker>().noHurtPlayer = true;
		return shot;
	}
}

// Shots, explosions and what they leave behind.
class Effects {
	/// <summary>
	/// Prefabs that are built once and shared by every shot, room and boss that refers to them.
	/// </summary>
	public GameObject spark, blood, hole, grenade, flame;

	public Effects() {
		spark = Prefab("Spark");
		Body(spark, true);
		// Sparks scatter with x and z between -2 and 2 and y between 1 and 4. A fixed velocity of
		// (0, 2, 0) is added, and the rigidbody uses gravity.
		randomVelocity scatter = spark.AddComponent<randomVelocity>();
		scatter.minVel = new Vector3(-2, 1, -2);
		scatter.maxVel = new Vector3(2, 4, 2);
		spark.AddComponent<velocity>().vel = new Vector3(0, 2, 0);

		blood = Prefab("Blood");
		blood.AddComponent<bloodEffectInitializer>().explodeyNess = 3;
		// Blood holds three "Drop" children, each with its own gravity rigidbody. explodeyNess is
		// set to 3.
		for (int i = 0; i < 3; i++) {
			Body(Obj("Drop", blood.transform), true);
		}
		hole = Prefab("Hole");
		Shape(hole);

		flame = Prefab("Flame");
		// Flames get a rigidbody without gravity.
		Body(flame, false);
		Shape(flame);

		// The explosion is not a field. It is reached only through the grenade's bomb, and it uses
		// the blood prefab.
		GameObject blast = Prefab("Explosion");
		blast.AddComponent<Light>();
		blast.AddComponent<explosion>().blood = blood;
		grenade = Prefab("Grenade");
		Body(grenade, true);
		Sphere(grenade, 0.15f);
		// The grenade's light starts at intensity 0.
		grenade.AddComponent<Light>().intensity = 0;
		grenade.AddComponent<bomb>().explosion = blast;
	}

	// A shot that tracks its own hits, splashing walls and characters.
	public GameObject Shot(string name, float damage, bool gravity) {
		GameObject shot = Prefab(name);
		Body(shot, gravity);
		Shape(shot);
		bulletTracker t = shot.AddComponent<bulletTracker>();
		t.damage = damage;
		// Walls and characters get the same splash range of (1, 3).
		t.wallSplash = new Vector2(1, 3);
		t.charSplash = new Vector2(1, 3);
		t.wallEffect = spark;
		t.wallHole = hole;
		t.charEffect = blood;
		return shot;
	}
}
