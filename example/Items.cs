// The items of the shop and the free spots, the gun pickups and the item popups.
using System;
using UnityEngine;
using static Build;

class Items {
	/// <summary>
	/// The gun pickups are public because FloorScene hands them to the player's controls. Every
	/// other item is reached only through Spot.
	/// </summary>
	public GameObject shotgun, m14, crossbow, gilead, nadeLauncher, trident;
	GameObject gum, kiss, bolt, keg, spinach, spring, foot, anchor, horseShoe, rum, scissors, blowfish;
	GameObject armors, bombs, healths, mystery;
	/// <summary>
	/// One name popup and one effect popup are shared by every item pickup.
	/// </summary>
	GameObject popupName, popupEffect;

	public Items(Effects effects) {
		shotgun = Gun("Shotgun");
		m14 = Gun("M14");
		crossbow = Gun("Crossbow");
		gilead = Gun("Gilead's Gun");
		nadeLauncher = Gun("Grenade Launcher");
		trident = Gun("Trident");

		popupName = Prefab("Item Name");
		Text(popupName, "");
		popupEffect = Prefab("Item Effect");
		Text(popupEffect, "");

		// Each item is a prefab name, the label with its price shown above it, and a lambda that
		// sets that item's flag on its itemPickup.
		gum = Item("gumPrefab", "Bubble Gum: $50", p => p.bubbleGum = true);
		kiss = Item("kissofdeathPrefab", "Kiss of Death: $300", p => p.kissOfDeath = true);
		bolt = Item("lightningboltPrefab", "Lightning Bolt: $400", p => p.lightningBolt = true);
		keg = Item("powderkegPrefab", "Powder Keg: $150", p => p.powderKeg = true);
		spinach = Item("spinachPrefab", "Spinach: $250", p => p.spinach = true);
		spring = Item("springPrefab", "Spring: $150", p => p.springShoes = true);
		foot = Item("wingedbootPrefab", "Winged Foot: $200", p => p.wingedFoot = true);
		anchor = Item("anchorPrefab", "Anchor: $25", p => p.anchor = true);
		horseShoe = Item("horseShoePrefab", "Horseshoe: $250", p => p.horseShoe = true);
		rum = Item("rumPrefab", "Rum: $250", p => p.rum = true);
		scissors = Item("scissorsPrefab", "Scissors: $350", p => p.scissors = true);
		blowfish = Item("blowFishPrefab", "Blowfish: $300", p => p.blowfish = true);
		armors = Item("armorBoxPrefab", "Armor Box: $150", p => p.armors = true);
		bombs = Item("bombBoxPrefab", "Bomb Box: $50", p => p.bombs = true);
		healths = Item("healthBoxPrefab", "Health Box: $100", p => p.healths = true);
		mystery = Item("mysteryBoxPrefab", "Mystery Box: $200", p => p.mystery = true);
	}

	static GameObject Gun(string name) {
		// Guns are tagged "Gun", which Play.Show lists. Each has a 1 by 0.6 by 1 trigger box.
		GameObject go = Prefab(name, "Gun");
		Box(go, 1, 0.6f, 1, true);
		Shape(go);
		return go;
	}

	// An item for sale, with its price on a "Text" child.
	GameObject Item(string name, string label, Action<itemPickup> flag) {
		// Shop items are 0.8 trigger cubes tagged "Item". The price label floats 0.8 above the
		// item's origin.
		GameObject go = Pickup(Prefab(name, "Item"), 0.8f, 0.8f, flag);
		Text(Obj("Text", go.transform, 0, 0.8f, 0), label);
		return go;
	}

	// A boss's item, taken by touch where the boss died.
	public GameObject BossItem(Transform body, string name, Action<itemPickup> flag) {
		// The item is a child of the boss's dead body, so it appears wherever the body is placed.
		// Its trigger is 1.5 wide and 4 high.
		return Pickup(Obj(name, body), 1.5f, 4, flag);
	}

	GameObject Pickup(GameObject go, float width, float height, Action<itemPickup> flag) {
		Box(go, width, height, width, true);
		Shape(go);
		itemPickup p = go.AddComponent<itemPickup>();
		// The flag is set before the sound and popups. Each pickup gets a new "pickup" clip.
		flag(p);
		p.pickupSound = Clip("pickup");
		p.itemName = popupName;
		p.itemEffect = popupEffect;
		return go;
	}

	/// <summary>
	/// Spots stand 1 above the room's floor and receive every item and gun prefab, and free is
	/// passed through. The Crypt and Nest each place one free spot, and the Shop places three that
	/// are not free.
	/// </summary>
	public itemSpawner Spot(Transform room, float x, float z, bool free) {
		itemSpawner s = Obj("Item Spot", room, x, 1, z).AddComponent<itemSpawner>();
		s.free = free;
		s.bubbleGum = gum;
		s.kissOfDeath = kiss;
		s.lightningBolt = bolt;
		s.powderKeg = keg;
		s.spinach = spinach;
		s.springShoes = spring;
		s.wingedFoot = foot;
		s.anchor = anchor;
		s.horseShoe = horseShoe;
		s.rum = rum;
		s.scissors = scissors;
		s.blowfish = blowfish;
		s.armors = armors;
		s.bombs = bombs;
		s.healths = healths;
		s.mystery = mystery;
		s.shotgun = shotgun;
		s.m14 = m14;
		s.crossbow = crossbow;
		s.gilead = gilead;
		s.nadeLauncher = nadeLauncher;
		s.trident = trident;
		return s;
	}
}
