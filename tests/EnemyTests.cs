/*
 * xUnit tests that meet enemies and bosses in the running game and fight them through the Game
 * base's helpers. Fight is the shared path: it waits for the enemy to fire one of the named shots
 * and checks that the enemy moved or turned. It then runs the caller's checks, leaves the enemy at
 * 1 health and has the player shoot it dead, checking for one body, more coins and the room's
 * enemy count. BossRoom lays out a floor's boss room far off and puts the player 20 units short of
 * it. FliesInside samples a flyer's place for 5 seconds.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Game {
	// Lays out a floor's boss room far off, as floorGenerator does for that floor.
	static void BossRoom(int floor) {
		floorGenerator generator = GameObject.Find("Spawn Room").GetComponent<floorGenerator>();
		// The player stands at (500, 1.01, 480), 20 units along z from the room placed at (500, 0,
		// 500).
		Player.transform.position = new Vector3(500, 1.01f, 480);
		Object.Instantiate(generator.bossRooms[floor], new Vector3(500, 0, 500), Quaternion.identity);
		Do("wait 0.1");
	}

	// A flying boss stays inside its hall, under the ceiling, while it flies about.
	static void FliesInside(GameObject flyer, roomData hall) {
		for (int i = 0; i < 50; i++) {
			Do("wait 0.1");
			Vector3 p = flyer.transform.position - hall.transform.position;
			// Each of the 50 samples, 0.1 s apart, must lie within 12 units of the hall's centre
			// on x and z and between 0 and 6 units above it.
			Assert.True(Mathf.Abs(p.x) < 12 && Mathf.Abs(p.z) < 12 && p.y > 0 && p.y < 6, flyer.name + " left its hall at " + p);
		}
	}

	// The enemy comes out, moves or turns, attacks, and dies by the player's gun, leaving its body
	// and loot and keeping its room's count.
	static GameObject Fight(string name, System.Action alive, params string[] shots) {
		Health.armor = 10000;
		GameObject enemy = Meet(name);
		roomData room = Find<enemySpawner>(s => s.character.name == name).transform.parent.GetComponent<roomData>();
		Vector3 place = enemy.transform.position;
		Quaternion turn = enemy.transform.rotation;
		bool shooting = false;
		// Up to 300 waits of 0.1 s, 30 s in all, for any of the named shots to appear.
		for (int i = 0; i < 300 && !shooting; i++) {
			Do("wait 0.1");
			shooting = System.Array.Exists(shots, shot => Count(shot) > 0);
		}
		Assert.True(shooting, name + " did not shoot");
		// Either the enemy has moved more than 0.5 units, or its forward, taken into the frame of
		// its starting rotation, no longer points straight ahead.
		Assert.True(Vector3.Distance(place, enemy.transform.position) > 0.5f || Quaternion.Inverse(turn) * enemy.transform.forward != Vector3.forward, name + " stood still");
		alive();
		int count = room.enemies;
		int coins = Count("Coin(Clone)");
		// Damage equal to its health less 1 leaves it with 1 point, so the player's fire finishes
		// it.
		enemy.GetComponent<healthMessenger>().takeDamage(enemy.GetComponent<health>().currentHealth - 1);
		Approach(enemy, 4);
		// The player keeps the enemy in view while firing.
		Do("hold Fire");
		// Stops turning to face the enemy as soon as it is destroyed, because its implicit bool
		// then turns false.
		for (int i = 0; i < 30 && enemy; i++) {
			Do("face " + enemy.name);
		}
		Do("release Fire");
		Assert.False(enemy, name + " did not die");
		Assert.Equal(1, Count(name + " Body(Clone)"));
		Assert.True(Count("Coin(Clone)") > coins);
		Assert.Equal(count - 1, room.enemies);
		return enemy;
	}

	[Fact]
	public void JimShootsFireballs() {
		EnterWith("M14");
		Fight("Jim", () => { }, "Fireball(Clone)");
	}

	[Fact]
	public void RecluseBitesAndAchtSpitsVenom() {
		EnterWith("M14");
		Health.armor = 10000;
		GameObject spider = Meet("Recluse");
		Approach(spider, 1);
		Do("wait 1.5");
		Assert.True(Health.armor < 10000);
		Fight("Acht", () => { }, "Venom(Clone)");
	}

	[Fact]
	public void AchtSpittingAtThePlayerBeyondAWallStaysInItsRoom() {
		Enter();
		Health.armor = 10000;
		GameObject acht = Meet("Acht");
		Vector3 room = acht.GetComponent<recluseAi>().daddy.transform.position;
		for (int i = 0; i < 300; i++) {
			// The player is put back at (-20, 1, 13) from the room's centre every step; Acht must
			// stay within 12 units on x and z and above the floor for all 300 steps, 30 s in all.
			Player.transform.position = room + new Vector3(-20, 1, 13);
			Do("wait 0.1");
			Vector3 p = acht.transform.position - room;
			Assert.True(Mathf.Abs(p.x) < 12 && Mathf.Abs(p.z) < 12 && p.y > 0, "Acht left its room at " + p);
		}
	}

	[Fact]
	public void LavaBurnsThePlayerOnceEachSecondThatTheyStandInIt() {
		Enter();
		Quiet();
		GameObject lava = Find<painfulGround>(p => p.name == "Lava").gameObject;
		Player.transform.position = lava.transform.position + new Vector3(0, 1.01f, 0);
		Health.armor = 100;
		Do("wait 0.1");
		// One burn at once takes armour from 100 to 99, then two more in the next 2.5 s leave 97
		// after 2.6 s in all.
		Assert.Equal(99, Health.armor);
		Do("wait 2.5");
		Assert.Equal(97, Health.armor);
	}

	[Fact]
	public void KhanFillsTheBossBarAndLeavesDobeesBlubber() {
		EnterWith("M14");
		bossHealth bar = GameObject.Find("Boss Health").GetComponent<bossHealth>();
		Fight("Khan", () => {
			Assert.Equal(0.02f, bar.transform.localScale.x, 4);
			health khan = Find<khanAI>().GetComponent<health>();
			// With Khan's armour at 30, a hit of 20 leaves health reading 40 and halves the bar's
			// width from 0.02 to 0.01.
			khan.armor = 30;
			khan.GetComponent<healthMessenger>().takeDamage(20);
			Do("wait 0.1");
			Assert.Equal(40, khan.currentHealth);
			Assert.Equal(0.01f, bar.transform.localScale.x, 4);
			// Armour goes back to 0 so that Fight's hit of health less 1 reaches health instead of
			// armour.
			khan.armor = 0;
		}, "Enemy Shot(Clone)", "Homer(Clone)");
		Do("wait 0.1");
		// Once Khan is dead, the bar's renderer is turned off.
		Assert.False(bar.bar.renderer.enabled);
		Player.transform.position = GameObject.Find("Dobee's Blubber").transform.position;
		Do("wait 0.1");
		Assert.True(Controls.blubber);
		// Standing on the item sets blubber and raises max health to 12.
		Assert.Equal(12, Health.maxHealth);
	}

	[Fact]
	public void HanzRustleAndSkullyFightAndLeaveTheirItems() {
		EnterWith("M14");
		BossRoom(1);
		Fight("Hanz", () => { }, "Saw(Clone)", "Enemy Shot(Clone)");
		Assert.NotNull(GameObject.Find("Hanz's Coat"));
		BossRoom(2);
		Fight("Rustle", () => { }, "Lava Ball(Clone)");
		Assert.NotNull(GameObject.Find("Banshee's Scream"));
		BossRoom(4);
		// Skully's flight is checked inside its hall before the fight.
		FliesInside(Meet("Skully"), Find<roomData>(d => d.name == "Skully's Hall(Clone)"));
		Fight("Skully", () => { }, "Enemy Shot(Clone)");
		// After Skully dies, a recluseAi whose daddy is the hall is found.
		recluseAi spider = Find<recluseAi>(r => r.daddy == Find<roomData>(d => d.name == "Skully's Hall(Clone)"));
		Assert.NotNull(spider);
		Assert.NotNull(GameObject.Find("Skullito's Soul"));
	}

	[Fact]
	public void IrisSplitsInTwoWhenItFirstDies() {
		EnterWith("M14");
		BossRoom(3);
		GameObject iris = Meet("Iris");
		Health.armor = 10000;
		roomData room = Find<irisAI>().daddy;
		FliesInside(iris, room);
		int count = room.enemies;
		// Health set to 0 splits Iris: two copies named with a second (Clone) appear, the room's
		// count rises by 1 net, and a copy has 50 health and 0.2 scale on x.
		iris.GetComponent<health>().currentHealth = 0;
		Do("wait 0.1");
		Assert.Equal(2, Count("Iris(Clone)(Clone)"));
		Assert.Equal(count + 1, room.enemies);
		Assert.NotNull(GameObject.Find("Iris' Wings"));
		Assert.Equal(50, Find<irisAI>().GetComponent<health>().currentHealth);
		Assert.Equal(0.2f, Find<irisAI>().transform.localScale.x);
	}
}
