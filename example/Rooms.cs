// What the floors are made of: rooms, their enemies and pickups, the bosses' rooms, the exit
// elevators and the credits.
using System;
using UnityEngine;
using static Build;

class Rooms {
	/// <summary>
	/// These two arrays go to the Spawn Room's floorGenerator.
	/// </summary>
	public GameObject[] normalRooms, bossRooms;
	Effects effects;
	Items items;
	/// <summary>
	/// Each of these prefabs is built once here and shared by every room and enemy that uses it.
	/// </summary>
	GameObject door, credits, fireball, venom, shot, homer, saw, warning, lavaBall, spider;
	GameObject healthPickup, armorPickup, bombPickup, moneyPickup, ammoPickup, keyPickup;

	public Rooms(Effects effects, Items items) {
		this.effects = effects;
		this.items = items;
		door = Prefab("Door", "Wall");
		// The door is 4 wide and 6 high, and centerY 3 stands it on its origin. Its width matches
		// the 4-unit gap that Shell leaves between wall halves.
		Box(door, 4, 6, 0.5f, false, 3);
		Shape(door);

		credits = Prefab("Credits");
		// Placed at y -500, z 4, which puts it 4 in front of the GUI camera at (0, -500, 0). The
		// roll starts 3 below.
		credits.transform.position = new Vector3(0, -500, 4);
		GameObject roll = Obj("Roll", credits.transform, 0, -3, 0);
		Text(roll, "Thanks for playing!");
		credits.AddComponent<creditRoller>().rollIt = roll.transform;

		healthPickup = Pickup("Health");
		healthPickup.AddComponent<addHealth>().deathSound = Clip("health");
		armorPickup = Pickup("Armour");
		armorPickup.AddComponent<addArmor>().deathSound = Clip("armour");
		bombPickup = Pickup("Bomb");
		bombPickup.AddComponent<addBomb>().deathSound = Clip("bomb");
		moneyPickup = Pickup("Coin");
		moneyPickup.AddComponent<addMoney>().deathSound = Clip("coin");
		ammoPickup = Pickup("Ammo");
		ammoPickup.AddComponent<addAmmo>().deathSound = Clip("ammo");
		keyPickup = Pickup("Key");
		keyPickup.AddComponent<addKey>().deathSound = Clip("key");

		fireball = effects.Shot("Fireball", 1, false);
		fireBall grow = fireball.AddComponent<fireBall>();
		grow.emission = effects.flame;
		grow.emmisionRate = 0.05f;
		grow.emmisionPower = 1;
		grow.randomPos = 0.2f;
		// The fireball carries 39 inactive children named "1" to "39".
		for (int i = 1; i <= 39; i++) {
			Obj(i.ToString(), fireball.transform).SetActive(false);
		}
		venom = effects.Shot("Venom", 1, false);
		shot = effects.Shot("Enemy Shot", 1, false);
		homer = effects.Shot("Homer", 1, false);
		homer.AddComponent<homing>();
		saw = Prefab("Saw");
		Body(saw, false);
		Box(saw, 1, 2, 1, true);
		// The saw's painfulGround has a damageFrequency of 0.5, against 1 for lava.
		saw.AddComponent<painfulGround>().damageFrequency = 0.5f;
		warning = Prefab("Warning Light");
		warning.AddComponent<Light>();
		lavaBall = effects.Shot("Lava Ball", 1, true);
		Flames(lavaBall);
		// The spider is a plain Recluse with no room and no spawner, so it adds to no room's enemy
		// count. Skully uses it.
		spider = Recluse(Prefab("Spider"), null, false);

		// In each lambda, r is the room, c its Contents and d its roomData. Spawners go on the
		// room itself, while item spots and lava go under Contents.
		normalRooms = new[] {
			Room("Crypt", (r, c, d) => { Spawner(r, -6, 6, Jim, d); Spawner(r, 6, 6, (g, dd) => Recluse(g, dd, false), d); items.Spot(c, 0, 0, true); Hazard(c, 6, -5); }),
			Room("Nest", (r, c, d) => { Spawner(r, 0, 6, (g, dd) => Recluse(g, dd, true), d); Spawner(r, -6, -5, Jim, d); items.Spot(c, 6, -5, true); }),
			Room("Shop", (r, c, d) => { items.Spot(c, -4, 0, false); items.Spot(c, 0, 0, false); items.Spot(c, 4, 0, false); }),
		};
		// Each boss room holds exactly one boss spawner.
		bossRooms = new[] {
			BossRoom("Khan's Hall", Khan),
			BossRoom("Hanz's Hall", Hanz),
			BossRoom("Rustle's Hall", Rustle),
			BossRoom("Iris' Hall", Iris),
			BossRoom("Skully's Hall", Skully),
		};
	}

	GameObject Pickup(string name) { return Build.Pickup(name, 0.5f); }

	// A floor with walls and a ceiling, a doorway in the middle of each side and the door that shuts it
	// (6 high, so that the flying bosses fit under the ceiling where they come out). What lies
	// about in a room goes under its "Contents", which switch off when the player is far; the floor,
	// the walls and the spawners stay.
	public GameObject Shell(GameObject room, bool switchesOff) {
		// The floor is 24 by 24 and 1 thick with center -0.5, so its top is at y 0. The ceiling
		// spans y 6 to 6.5.
		Box(room, 24, 1, 24, false, -0.5f);
		Shape(room);
		GameObject ceiling = Obj("Ceiling", room.transform, 0, 6, 0);
		Box(ceiling, 24, 0.5f, 24, false, 0.25f);
		Shape(ceiling);
		roomData data = room.AddComponent<roomData>();
		data.door = door;
		data.doorways = new Transform[4];
		Vector3[] sides = { Vector3.forward, -Vector3.forward, Vector3.right, -Vector3.right };
		for (int i = 0; i < 4; i++) {
			Vector3 side = sides[i] * 12;
			// along runs sideways to the side. For the forward side, side is (0, 0, 12) and along
			// is (7, 0, 0), so the wall halves sit at x ±7. Each is 10 wide, spanning 2 to 12 and
			// -12 to -2, which leaves a 4-unit doorway in the middle.
			Vector3 along = new Vector3(sides[i].z, 0, sides[i].x) * 7;
			for (int half = -1; half <= 1; half += 2) {
				GameObject wall = Obj("Wall", room.transform, side.x + along.x * half, 0, side.z + along.z * half);
				wall.tag = "Wall";
				// Walls on the forward and back sides (side.x 0) are 10 along x. The left and
				// right walls are 10 along z.
				Box(wall, side.x == 0 ? 10 : 0.5f, 6, side.x == 0 ? 0.5f : 10, false, 3);
				Shape(wall);
			}
			GameObject doorway = Obj("Doorway", room.transform, side.x, 0, side.z);
			// Each doorway sits at the middle of its side and faces outward.
			doorway.transform.rotation = Quaternion.LookRotation(sides[i]);
			data.doorways[i] = doorway.transform;
		}
		if (switchesOff) {
			Obj("Contents", room.transform).AddComponent<distanceKiller>();
		}
		return room;
	}

	GameObject Room(string name, Action<GameObject, Transform, roomData> fill) {
		GameObject room = Shell(Prefab(name), true);
		// This relies on Shell having been called with switchesOff true. Otherwise no "Contents"
		// child exists.
		Transform contents = room.transform.FindChild("Contents");
		fill(room, contents, room.GetComponent<roomData>());
		GameObject[] pickups = { healthPickup, armorPickup, bombPickup, moneyPickup, ammoPickup, keyPickup };
		for (int i = 0; i < pickups.Length; i++) {
			// One of each of the six pickups is placed at z -9. With x = -7.5 + 3 * i they land at
			// -7.5, -4.5, -1.5, 1.5, 4.5 and 7.5. Each name is reset to the prefab's, which drops
			// the "(Clone)" suffix that Instantiate adds.
			GameObject p = UnityEngine.Object.Instantiate(pickups[i], Vector3.zero, Quaternion.identity) as GameObject;
			p.name = pickups[i].name;
			p.transform.parent = contents;
			p.transform.localPosition = new Vector3(-7.5f + 3 * i, 0.5f, -9);
		}
		return room;
	}

	GameObject BossRoom(string name, Func<GameObject, roomData, GameObject> boss) {
		GameObject room = Shell(Prefab(name), false);
		// The boss spawner stands at z 3, outside any Contents. The exit elevator at z 8 carries
		// the credits.
		Spawner(room, 0, 3, boss, room.GetComponent<roomData>());
		Elevator("Elevator", room.transform, 8).GetComponent<elevatorScript>().credits = credits;
		return room;
	}

	public GameObject Elevator(string name, Transform room, float z) {
		GameObject go = Obj(name, room, 0, 0, z);
		// The elevator is a trigger cube of 3 whose centerY of 1.5 stands it on the floor. It has
		// open and close clips.
		Box(go, 3, 3, 3, true, 1.5f);
		Clips(go, "elevator_open", 1f, "elevator_close", 1f);
		go.AddComponent<elevatorScript>();
		return go;
	}

	void Hazard(Transform room, float x, float z) {
		GameObject lava = Obj("Lava", room, x, 0, z);
		// Lava is a 4 by 4 trigger pad 0.5 thick that rests on the floor and damages once per
		// second.
		Box(lava, 4, 0.5f, 4, true, 0.25f);
		Shape(lava);
		lava.AddComponent<painfulGround>().damageFrequency = 1;
		Flames(lava);
	}

	void Flames(GameObject go) {
		fire f = go.AddComponent<fire>();
		f.emission = effects.flame;
		f.emit = true;
		f.emissionRate = 0.1f;
		f.randomPos = 0.2f;
		// Flame emission power ranges from (-0.5, 1, -0.5) to (0.5, 2, 0.5).
		f.minEmisionpower = new Vector3(-0.5f, 1, -0.5f);
		f.maxEmisionPower = new Vector3(0.5f, 2, 0.5f);
	}

	// The spawner holds its enemy, inactive, until the player comes near.
	void Spawner(GameObject room, float x, float z, Func<GameObject, roomData, GameObject> enemy, roomData data) {
		GameObject spot = Obj("Enemy Spawner", room.transform, x, 0, z);
		GameObject character = Obj("Enemy", spot.transform);
		// The builder sets the enemy's height as its local y, which the next step reads back.
		enemy(character, data);
		// The copy comes out where the spawner stands, at the enemy's height.
		spot.transform.localPosition = new Vector3(x, character.transform.localPosition.y, z);
		character.transform.localPosition = Vector3.zero;
		// The enemy is deactivated before enemySpawner gets it. As a worked example, Jim's spawner
		// ends up at (x, 1.05, z) and Jim at the spawner's origin.
		character.SetActive(false);
		spot.AddComponent<enemySpawner>().character = character;
		// Each spawner counts toward its room's enemies. The Crypt and Nest each count 2, the Shop
		// 0, and each boss room 1.
		data.enemies++;
	}

	// What every enemy has: health, the tag, its body and the pickups it drops.
	GameObject Enemy(GameObject go, string name, float y, float hp, bool boss) {
		go.name = name;
		go.tag = "Character";
		// For walkers, y is half the controller height plus 0.05. Jim is 2 / 2 + 0.05 = 1.05, Khan
		// is 4 / 2 + 0.05 = 2.05, and Acht is 0.85.
		go.transform.localPosition = new Vector3(0, y, 0);
		Shape(go);
		health h = go.AddComponent<health>();
		h.currentHealth = hp;
		h.maxHealth = hp;
		h.isBoss = boss;
		spawnObjectsOnDeath drop = go.AddComponent<spawnObjectsOnDeath>();
		// Every enemy gets the same drop setup: the chances are 2, 3, 3 and 1, and the maxima are
		// 1, 1, 1 and 3 for health, armour, bombs and money.
		drop.healthChance = 2;
		drop.armorChance = 3;
		drop.bombChance = 3;
		drop.moneyChance = 1;
		drop.maxHealth = 1;
		drop.maxArmor = 1;
		drop.maxBombs = 1;
		drop.maxMoney = 3;
		drop.health = healthPickup;
		drop.armor = armorPickup;
		drop.bomb = bombPickup;
		drop.money = moneyPickup;
		return go;
	}

	static GameObject Corpse(string name) {
		GameObject body = Prefab(name + " Body");
		Shape(body);
		return body;
	}

	GameObject BossBody(string name, string item, Action<itemPickup> flag) {
		GameObject body = Corpse(name);
		items.BossItem(body.transform, item, flag);
		return body;
	}

	static Transform Part(GameObject go, string name, float x, float y, float z) { return Obj(name, go.transform, x, y, z).transform; }

	// A walker drops its pickups from a point 1.25 above the floor: with the drops' offset of 0 or -1,
	// each lies on the floor or a unit above it, where the player touches it.
	static void Walker(GameObject go, float radius, float height) {
		Controller(go, radius, height);
		// This must run after Enemy has set the height. The drop point's local y is 1.25 - y, for
		// example 0.2 for Jim at 1.05 and -0.8 for Khan at 2.05.
		go.GetComponent<spawnObjectsOnDeath>().spawnPos = Part(go, "Drop Point", 0, 1.25f - go.transform.localPosition.y, 0);
	}

	GameObject Jim(GameObject go, roomData room) {
		Enemy(go, "Jim", 1.05f, 6, false);
		Walker(go, 0.5f, 2);
		jimAi ai = go.AddComponent<jimAi>();
		ai.deadBody = Corpse("Jim");
		ai.arrow = fireball;
		ai.daddy = room;
		return go;
	}

	GameObject Recluse(GameObject go, roomData room, bool champion) {
		string name = champion ? "Acht" : "Recluse";
		// The champion variant "Acht" has 12 health and a 0.8 by 1.6 controller. The plain Recluse
		// has 4 health and a 0.5 by 1 controller.
		Enemy(go, name, champion ? 0.85f : 0.55f, champion ? 12 : 4, false);
		Walker(go, champion ? 0.8f : 0.5f, champion ? 1.6f : 1);
		if (champion) {
			Clips(Part(go, "Acht", 0, 0, 0).gameObject, "Acht", 1f, "Acht_attack", 1f);
		} else {
			Clips(Part(go, "The_Recluse", 0, 0, 0).gameObject, "the_recluse", 0.5f);
		}
		recluseAi ai = go.AddComponent<recluseAi>();
		ai.champion = champion;
		ai.fangs = Part(go, "Fangs", 0, 0, 0.7f);
		ai.venomShot = venom;
		ai.deadBody = Corpse(name);
		ai.daddy = room;
		return go;
	}

	GameObject Khan(GameObject go, roomData room) {
		Enemy(go, "Khan", 2.05f, 40, true);
		Walker(go, 1.5f, 4);
		Clips(Part(go, "Kahn_attack_02", 0, 0, 0).gameObject, "Kahn_attack_02", 2f, "Kahn_attack", 1.5f);
		khanAI ai = go.AddComponent<khanAI>();
		ai.eyeholes = new[] { Part(go, "Eyehole 1", -0.5f, 1.2f, 1.7f), Part(go, "Eyehole 2", 0.5f, 1.2f, 1.7f) };
		ai.bullet = shot;
		ai.homer = homer;
		// The boss's body carries its item as a child, built by Items.BossItem with that item's
		// flag.
		ai.deadBody = BossBody("Khan", "Dobee's Blubber", p => p.blubber = true);
		ai.daddy = room;
		return go;
	}

	GameObject Hanz(GameObject go, roomData room) {
		Enemy(go, "Hanz", 1.05f, 40, true);
		Walker(go, 0.6f, 2);
		Clips(go, "Hanz_run_01", 1f, "Hanz_one_shot", 0.4f, "Hanz_salute", 1f);
		hanzAI ai = go.AddComponent<hanzAI>();
		ai.saw = saw;
		ai.light = warning;
		ai.muzzle = Part(go, "Muzzle", 0.3f, 0.5f, 0.8f);
		ai.bullet = shot;
		ai.deadBody = BossBody("Hanz", "Hanz's Coat", p => p.coat = true);
		ai.daddy = room;
		return go;
	}

	GameObject Rustle(GameObject go, roomData room) {
		Enemy(go, "Rustle", 1.55f, 40, true);
		Walker(go, 1, 3);
		Clips(Part(go, "Rustle_walk", 0, 0, 0).gameObject, "Rustle_walk", 1f, "Rustle_attack", 2f);
		rustleAI ai = go.AddComponent<rustleAI>();
		ai.eyeholes = new[] { Part(go, "Eyehole 1", -0.4f, 1, 1.1f), Part(go, "Eyehole 2", 0.4f, 1, 1.1f) };
		ai.mouth = Part(go, "Mouth", 0, 0.5f, 1.1f);
		ai.bullet = shot;
		ai.lavaBall = lavaBall;
		ai.deadBody = BossBody("Rustle", "Banshee's Scream", p => p.scream = true);
		ai.daddy = room;
		return go;
	}

	GameObject Iris(GameObject go, roomData room) {
		Enemy(go, "Iris", 3, 60, true);
		// Iris and Skully use a rigidbody without gravity and a sphere collider instead of a
		// controller. Walker is not called, so they get no drop point. They float at y 3, halfway
		// to the ceiling at 6.
		Body(go, false);
		Sphere(go, 1);
		Clips(Part(go, "iris_flight", 0, 0, 0).gameObject, "Iris_flight", 1f);
		irisAI ai = go.AddComponent<irisAI>();
		ai.bulletOrigins = new[] { Part(go, "Origin 1", -1, 0, 1.2f), Part(go, "Origin 2", -0.4f, 0, 1.2f), Part(go, "Origin 3", 0.4f, 0, 1.2f), Part(go, "Origin 4", 1, 0, 1.2f) };
		ai.bullet = shot;
		ai.me = go;
		// Iris has two bodies, a small one in smallBody and a full one in deadBody that carries
		// the wings.
		ai.smallBody = Corpse("Small Iris");
		ai.deadBody = BossBody("Iris", "Iris' Wings", p => p.wings = true);
		ai.daddy = room;
		return go;
	}

	GameObject Skully(GameObject go, roomData room) {
		Enemy(go, "Skully", 3, 40, true);
		Body(go, false);
		Sphere(go, 1.2f);
		Clips(Part(go, "Skullito", 0, 0, 0).gameObject, "Skullito", 1f);
		skullyAI ai = go.AddComponent<skullyAI>();
		ai.eyes = new[] { Part(go, "Eye 1", -0.4f, 0.3f, 1), Part(go, "Eye 2", 0.4f, 0.3f, 1) };
		ai.eyeholes = new[] { Part(go, "Eyehole 1", -0.4f, 0.3f, 1.3f), Part(go, "Eyehole 2", 0.4f, 0.3f, 1.3f) };
		ai.mouth = Part(go, "Mouth", 0, -0.5f, 1.3f);
		ai.bullet = shot;
		// Skully is given the shared spider prefab.
		ai.spider = spider;
		ai.deadBody = BossBody("Skully", "Skullito's Soul", p => p.skull = true);
		ai.daddy = room;
		return go;
	}
}
