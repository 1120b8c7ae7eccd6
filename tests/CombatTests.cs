/*
 * xUnit tests that play the game through the Game base's helpers, feeding scripted input and waits
 * to Do and then checking health, armour, poison, blood, bullet holes, bombs and a gun swap. Every
 * fact begins with Enter or EnterWith before any command, and several call Quiet next. The 6 that
 * many assertions expect is the player's health while nothing has hurt them.
 */
using UnityEngine;
using Xunit;

public class CombatTests : Game {
	[Fact]
	public void ShotsHurtWhatTheyHitAndBleedIt() {
		EnterWith("M14");
		GameObject khan = Meet("Khan", 8);
		Assert.NotNull(khan);
		Do("face Khan");
		float before = khan.GetComponent<health>().currentHealth;
		Do("hold Fire", "wait 0.5", "release Fire");
		Assert.True(khan.GetComponent<health>().currentHealth < before);
		Assert.True(Count("Blood(Clone)") >= 1);
	}

	[Fact]
	public void ArmourTakesTheHitFirstAndItsOverflowComesOffHealth() {
		Enter();
		Quiet();
		healthMessenger messenger = Player.GetComponent<healthMessenger>();
		// With 2 armour, a hit of 3 leaves health at 6 until frames pass; then armour absorbs 2
		// and the overflow of 1 takes health from 6 to 5.
		Health.armor = 2;
		messenger.takeDamage(3);
		Assert.Equal(6, Health.currentHealth);
		Do("wait 0.1");
		Assert.Equal(0, Health.armor);
		Assert.Equal(5, Health.currentHealth);
		// With no armour left, a hit of 1 shows at once, taking health from 5 to 4.
		messenger.takeDamage(1);
		Assert.Equal(4, Health.currentHealth);
		// Health set to 20 is back at 6 after a tenth of a second.
		Health.currentHealth = 20;
		Do("wait 0.1");
		Assert.Equal(6, Health.currentHealth);
	}

	[Fact]
	public void PoisonDrainsAndDecays() {
		Enter();
		Quiet();
		Player.GetComponent<healthMessenger>().takeDamage(0.01f, true);
		Do("wait 1");
		Assert.Equal(6, Health.currentHealth, 1);
		// Over one second poison falls from 10 to 8 while health falls by 1.8, to 4.2, each
		// checked to one decimal place.
		Health.poisonLevel = 10;
		Do("wait 1");
		Assert.Equal(6 - 1.8f, Health.currentHealth, 1);
		Assert.Equal(8, Health.poisonLevel, 1);
	}

	[Fact]
	public void ThePlayersOwnShotsSpareThePlayer() {
		Enter();
		Transform cam = GameObject.Find("MainCamera").transform;
		// The bullet starts 3 units ahead of the camera and flies back at 50 units a second, so in
		// the 0.2 s wait it covers 10 units and passes the player; health must stay 6 and the
		// bullet must be gone.
		GameObject own = Object.Instantiate(Controls.bullet, cam.position + cam.forward * 3, Quaternion.identity) as GameObject;
		own.rigidbody.velocity = -cam.forward * 50;
		own.GetComponent<bulletTracker>().damage = 1;
		Do("wait 0.2");
		Assert.Equal(6, Health.currentHealth);
		Assert.Equal(0, Count("Bullet(Clone)"));

		// A noKill shot goes on after its hit.
		GameObject through = Object.Instantiate(Controls.bullet, cam.position, Quaternion.identity) as GameObject;
		through.rigidbody.velocity = cam.forward * 50;
		through.GetComponent<bulletTracker>().noKill = true;
		Do("wait 0.5");
		// A destroyed object's implicit bool is false, so this checks that the noKill bullet still
		// exists.
		Assert.True(through);
		Assert.True(Count("Hole(Clone)") > 1);
	}

	[Fact]
	public void BombsStickExplodeAndHurtThePlayerATenth() {
		Enter();
		Quiet();
		Controls.bubbleGum = true;
		Do("axis Mouse Y -10", "wait 0.2", "axis Mouse Y 0", "press Bomb");
		Assert.Equal(0, Controls.bombs);
		bomb thrown = Find<bomb>(b => b.name == "Grenade(Clone)");
		Assert.True(thrown.bubbleGum);
		Do("wait 0.5");
		// A stuck bomb has lost its rigidbody and hangs under another transform.
		Assert.Null(thrown.rigidbody);
		Assert.NotNull(thrown.transform.parent);
		Do("wait 1.5");
		Assert.Equal(1, Count("Explosion(Clone)"));
		// One explosion costs the player 1 health, 6 to 5.
		Assert.Equal(5, Health.currentHealth, 3);

		Controls.powderKeg = true;
		Controls.skull = true;
		Controls.bubbleGum = false;
		Controls.bombs = 2;
		Do("press Bomb");
		Assert.False(Find<bomb>(b => b.name == "Grenade(Clone)").rigidbody.useGravity);
		Do("press Bomb", "wait 0.5");
		Do("wait 1.5");
		Assert.Equal(3, Count("Explosion(Clone)"));
		// With powderKeg and skull set, two more explosions take health from 5 to 1, 4 between
		// them.
		Assert.Equal(1, Health.currentHealth, 3);
	}

	[Fact]
	public void UseOnAGunSwapsItForTheOneHeld() {
		EnterWith("M14");
		Do("press Fire");
		GameObject lying = Object.Instantiate(Controls.shottyPickup, Player.transform.position + new Vector3(0, 0, 5), Quaternion.identity) as GameObject;
		lying.name = "Shotgun";
		Vector3 spot = lying.transform.position;
		Approach(lying, 2);
		Do("press Use");
		Assert.Equal("Shotgun", Controls.myGun);
		Assert.True(GameObject.Find("held Shotgun").activeSelf);
		Assert.Null(GameObject.Find("held M14"));
		Assert.Null(GameObject.Find("Shotgun"));
		Assert.Equal(spot, GameObject.Find("M14").transform.position);
		// The shotgun now in hand gives 8 shells.
		Assert.Equal(8, Fired("Shell(Clone)", 0.05f));
	}
}
