/*
 * Checks shop items, free items, mystery boxes, item spots and pickups on Floor 1. Prefabs come
 * from the first itemSpawner in the scene. Lay places a copy ahead of the player, and Texts
 * gathers every TextMesh so tests can match price labels. Several tests call itemPickup.pickUp
 * with the player's money instead of walking up to buy.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ItemTests : Game {
	/// <summary>
	/// Places the copy ahead along world z, at the player's own height.
	/// </summary>
	static GameObject Lay(GameObject prefab, float ahead = 5) {
		return Object.Instantiate(prefab, Player.transform.position + new Vector3(0, 0, ahead), Quaternion.identity) as GameObject;
	}

	/// <summary>
	/// Each text ends with a newline, so a test can match a whole label such as "Box\n".
	/// </summary>
	static string Texts() {
		string all = "";
		foreach (TextMesh t in (TextMesh[])Object.FindObjectsOfType(typeof(TextMesh))) {
			all += t.text + "\n";
		}
		return all;
	}

	[Fact]
	public void UseBuysAnItemWhenTheMoneyCoversItsPrice() {
		Enter();
		itemSpawner spot = Find<itemSpawner>();
		GameObject gum = Lay(spot.bubbleGum);
		Do("wait 0.1");
		// Two units away is close enough for the Use prompt to show.
		Approach(gum, 2);
		Assert.Contains("label: Press [Use] to pick up Gum", Play.Show());
		// With 49 the gum is not bought, and 60 leaves 10, so its price is 50.
		Controls.money = 49;
		Do("press Use");
		Assert.False(Controls.bubbleGum);
		Assert.Equal(49, Controls.money);
		Controls.money = 60;
		Do("press Use");
		Assert.True(Controls.bubbleGum);
		Assert.Equal(10, Controls.money);
		Assert.Contains("Gum\nSticky bombs\n", Texts());
		Do("wait 0.1");
		Assert.Null(GameObject.Find("gumPrefab(Clone)"));
	}

	[Fact]
	public void ScissorsHalveThePricesAndRelabelTheItems() {
		Enter();
		itemSpawner spot = Find<itemSpawner>();
		// The keg lies behind the scissors and is priced $150 until the scissors are bought.
		// Buying with 351 leaves 1, so the scissors cost 350.
		GameObject keg = Lay(spot.powderKeg, 8);
		GameObject scissors = Lay(spot.scissors);
		Do("wait 0.1");
		Assert.Contains("Powder Keg: $150", Texts());
		Approach(scissors, 2);
		Controls.money = 351;
		Do("press Use");
		Assert.True(Controls.scissors);
		Assert.Equal(1, Controls.money);
		Assert.Contains("Powder Keg: $75", Texts());
		// An item that appears after the scissors are held shows the halved price from the start.
		GameObject later = Lay(spot.anchor, 11);
		Do("wait 0.1");
		Assert.Contains("Anchor: $13", Texts());

		// The budget is doubled, the price taken off, and the rest halved: odd remainders lose 1.
		Controls.money = 150;
		// With 150 the budget is 300. Taking off 150 leaves 150, and half of that is 75. With 13
		// the budget is 26, and the expected 0 means nothing is left once the rest is halved.
		keg.GetComponent<itemPickup>().pickUp(Controls.money);
		Assert.Equal(75, Controls.money);
		Controls.money = 13;
		later.GetComponent<itemPickup>().pickUp(Controls.money);
		Assert.Equal(0, Controls.money);
	}

	[Fact]
	public void ScissorsFromTheMysteryBoxRelabelTheItemsForSale() {
		Enter();
		// The box grants no item that lies about.
		foreach (itemPickup lying in (itemPickup[])Object.FindObjectsOfType(typeof(itemPickup))) {
			// Clearing every lying item leaves scissors among the things a box can grant.
			Object.Destroy(lying.gameObject);
		}
		itemSpawner spot = Find<itemSpawner>();
		Lay(spot.powderKeg, 8);
		Vector3 at = Player.transform.position + new Vector3(0, 0, 3);
		// Up to 100 free boxes. The player is stepped onto each box and back 3 units, so every box
		// is touched anew.
		for (int i = 0; i < 100 && !Controls.scissors; i++) {
			GameObject box = Object.Instantiate(spot.mystery, at, Quaternion.identity) as GameObject;
			box.GetComponent<itemPickup>().free = true;
			Do("wait 0.05");
			Player.transform.position = at;
			Do("wait 0.05");
			Player.transform.position = at - new Vector3(0, 0, 3);
		}
		Assert.True(Controls.scissors);
		// The keg label is replaced, not joined by a second one.
		Assert.Contains("Powder Keg: $75", Texts());
		Assert.DoesNotContain("Powder Keg: $150", Texts());
	}

	[Fact]
	public void FreeItemsAreTakenOnTouchAndLeaveTheMoney() {
		Enter();
		itemSpawner spot = Find<itemSpawner>();
		GameObject foot = Lay(spot.wingedFoot);
		// A free item carries no tag and no Text child, and touching it takes it without costing
		// money.
		foot.GetComponent<itemPickup>().free = true;
		Do("wait 0.1");
		Assert.Equal("Untagged", foot.tag);
		Assert.Null(foot.transform.FindChild("Text"));
		Controls.money = 5;
		Player.transform.position = foot.transform.position;
		Do("wait 0.1");
		Assert.True(Controls.wingedFoot);
		Assert.Equal(5, Controls.money);
		Assert.Null(GameObject.Find("wingedbootPrefab(Clone)"));
	}

	[Fact]
	public void TheMysteryBoxGrantsWhatIsNeitherHeldNorLyingAbout() {
		Enter();
		itemSpawner spot = Find<itemSpawner>();
		// Ten items are laid from 20 to 29 units ahead, and scissors and blowfish are held. Twenty
		// boxes, each bought with 1000, must grant none of these.
		GameObject[] lying = { spot.bubbleGum, spot.kissOfDeath, spot.lightningBolt, spot.powderKeg, spot.spinach, spot.springShoes, spot.wingedFoot, spot.anchor, spot.horseShoe, spot.rum };
		for (int i = 0; i < lying.Length; i++) {
			Lay(lying[i], 20 + i);
		}
		Controls.scissors = true;
		Controls.blowfish = true;
		for (int i = 0; i < 20; i++) {
			GameObject box = Lay(spot.mystery, 3);
			Do("wait 0.05");
			Controls.money = 1000;
			box.GetComponent<itemPickup>().pickUp(Controls.money);
			Do("wait 0.05");
		}
		Assert.False(Controls.bubbleGum || Controls.kissOfDeath || Controls.lightningBolt || Controls.powderKeg || Controls.spinach);
		Assert.False(Controls.springShoes || Controls.wingedFoot || Controls.anchor || Controls.horseShoe || Controls.rum);
		// A box label still shows after the buying.
		Assert.Contains("Box\n", Texts());
	}

	[Fact]
	public void SpotsHoldNoGunOrItemThatIsHeldOrLyingAbout() {
		Enter();
		Controls.bubbleGum = true;
		Controls.rum = true;
		itemSpawner spot = Find<itemSpawner>();
		// Forty spots in rows of 8. For example, i 13 goes to (5, 0, 1) from the player.
		for (int i = 0; i < 40; i++) {
			Object.Instantiate(spot.gameObject, Player.transform.position + new Vector3(i % 8, 0, i / 8), Quaternion.identity);
		}
		Do("wait 0.1");
		// No spot holds the player's own gun or the held gum and rum. Every other listed gun or
		// item appears at most once.
		Assert.Equal(0, Count(Controls.myGun));
		Assert.Equal(0, Count("gumPrefab(Clone)"));
		Assert.Equal(0, Count("rumPrefab(Clone)"));
		foreach (string one in new[] { "Shotgun", "M14", "Crossbow", "Gilead's Gun", "Grenade Launcher", "Trident", "kissofdeathPrefab(Clone)", "scissorsPrefab(Clone)", "blowFishPrefab(Clone)" }) {
			Assert.InRange(Count(one), 0, 1);
		}
	}

	[Fact]
	public void PickupsAddOneOnTouch() {
		Enter();
		Quiet();
		int bombs = Controls.bombs;
		Transform room = GameObject.Find("Ammo").transform.parent;
		// Only the player takes a pickup: a bomb that falls through a coin leaves it.
		Object.Instantiate(Controls.grenade, room.FindChild("Coin").position + Vector3.up, Quaternion.identity);
		Do("wait 0.5");
		Assert.True(room.FindChild("Coin"));
		// Walks onto each pickup in turn, in this order.
		foreach (string name in new[] { "Health", "Armour", "Bomb", "Coin", "Ammo", "Key" }) {
			Player.transform.position = room.FindChild(name).position;
			Do("wait 0.1");
		}
		// At full health the Health pickup is left lying and health stays 6. The other pickups
		// each add one, and ammo and key vanish.
		Assert.Equal(6, Health.currentHealth);
		Assert.NotNull(room.FindChild("Health"));
		Assert.Equal(1, Health.armor);
		Assert.Equal(bombs + 1, Controls.bombs);
		Assert.Equal(1, Controls.money);
		Assert.Null(room.FindChild("Ammo"));
		Assert.Null(room.FindChild("Key"));
		// From 3, rising off the pickup and landing on it again heals by one.
		Health.currentHealth = 3;
		Player.transform.position = room.FindChild("Health").position + Vector3.up * 3;
		Do("wait 0.1");
		Player.transform.position = room.FindChild("Health").position;
		Do("wait 0.1");
		Assert.Equal(4, Health.currentHealth);
	}

	[Fact]
	public void WhatAKilledRecluseDropsIsTakenByWalkingOverIt() {
		Enter();
		// Much armour and one health, for a fight that must not end the run.
		Health.armor = 10000;
		Health.currentHealth = 1;
		GameObject spider = Meet("Recluse");
		// A snapshot of every object before the kill, so that only new drops are counted.
		List<GameObject> before = new List<GameObject>((GameObject[])Object.FindObjectsOfType(typeof(GameObject)));
		spider.GetComponent<health>().currentHealth = 0;
		Do("wait 0.1");
		int drops = 0;
		foreach (GameObject drop in (GameObject[])Object.FindObjectsOfType(typeof(GameObject))) {
			if (!before.Contains(drop) && System.Array.IndexOf(new[] { "Health(Clone)", "Armour(Clone)", "Bomb(Clone)", "Coin(Clone)" }, drop.name) >= 0) {
				drops++;
				// Each drop must lie above y 0. After the player walks over it, the destroyed
				// object tests false.
				Assert.True(drop.transform.position.y > 0, drop.name + " lies under the floor");
				Player.transform.position = new Vector3(drop.transform.position.x, 1.01f, drop.transform.position.z);
				Do("wait 0.1");
				Assert.False(drop, drop.name + " was not taken");
			}
		}
		Assert.True(drops > 0);
	}
}
