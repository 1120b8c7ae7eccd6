/*
 * Checks each gun by entering with it through EnterWith and counting the clones it makes by name,
 * together with the damage on their bulletTracker or bomb.
 */
using UnityEngine;
using Xunit;

public class ShootingTests : Game {
	[Fact]
	public void ShotgunFiresEightPelletsThatMarkTheWalls() {
		EnterWith("Shotgun");
		Do("hold Fire");
		// One pull fires 8 shells at once, each with 1.5 damage. Within 0.2 seconds they are gone,
		// leaving holes and sparks.
		Assert.Equal(8, Count("Shell(Clone)"));
		Assert.Equal(1.5f, Find<bulletTracker>(b => b.name == "Shell(Clone)").damage);
		Do("release Fire", "wait 0.2");
		Assert.Equal(0, Count("Shell(Clone)"));
		Assert.True(Count("Hole(Clone)") >= 1);
		Assert.True(Count("Spark(Clone)") >= 1);
	}

	[Fact]
	public void M14FiresFasterWithLightningBoltAndRumAndItemsMultiplyDamage() {
		EnterWith("M14");
		Quiet();
		// About 6 or 7 shots a second without items, and 9 to 11 with them.
		Assert.InRange(Fired("Bullet(Clone)", 1), 6, 7);
		Controls.lightningBolt = true;
		Controls.rum = true;
		Controls.kissOfDeath = true;
		Controls.scream = true;
		Controls.blowfish = true;
		Do("wait 0.5", "hold Fire");
		bulletTracker shot = Find<bulletTracker>(b => b.name == "Bullet(Clone)");
		// Four factors of 1.5, about 5.06.
		Assert.Equal(1.5f * 1.5f * 1.5f * 1.5f, shot.damage, 3);
		Assert.True(shot.poison);
		Do("release Fire", "wait 0.5");
		Assert.InRange(Fired("Bullet(Clone)", 1), 9, 11);
	}

	[Fact]
	public void CrossbowChargesAndLoosesAnArrowThatCanBePickedUp() {
		EnterWith("Crossbow");
		// No arrow comes out while the crossbow charges.
		Do("hold Fire", "wait 1.2");
		Assert.Equal(0, Count("Arrow(Clone)"));
		Do("release Fire");
		bulletTracker arrow = Find<bulletTracker>(b => b.name == "Arrow(Clone)");
		Assert.InRange(arrow.rigidbody.velocity.magnitude, 44, 48);
		// Damage grows with speed. At 46 it is 2 + 46 / 6, about 9.67.
		Assert.Equal(2 + arrow.rigidbody.velocity.magnitude / 6, arrow.damage, 3);
		Do("wait 2");
		Assert.Equal(1, Count("Arrow Pickup(Clone)"));
	}

	[Fact]
	public void GileadsGunSpinsUpBeforeItFiresPlasma() {
		EnterWith("Gilead's Gun");
		// At 0.8 seconds the gun only spins. By 1.3 seconds plasma with 3 damage comes out.
		Do("hold Fire", "wait 0.8");
		Assert.Equal(0, Count("Plasma(Clone)"));
		Assert.True(GameObject.Find("Spinner").audio.isPlaying);
		Do("wait 0.5");
		Assert.True(Count("Plasma(Clone)") >= 1);
		Assert.Equal(3, Find<bulletTracker>(b => b.name == "Plasma(Clone)").damage);
	}

	[Fact]
	public void GrenadeLauncherLobsAGrenadeThatExplodes() {
		EnterWith("Grenade Launcher");
		Do("press Fire");
		// One grenade with 10 damage, which within two seconds becomes one explosion.
		Assert.Equal(1, Count("Grenade(Clone)"));
		Assert.Equal(10, Find<bomb>().damage);
		Do("wait 2");
		Assert.Equal(0, Count("Grenade(Clone)"));
		Assert.Equal(1, Count("Explosion(Clone)"));
	}

	[Fact]
	public void TridentPokesOnATapAndIsThrownOnACharge() {
		EnterWith("Trident");
		SphereCollider point = GameObject.Find("held Trident").GetComponent<SphereCollider>();
		// A tap turns the point's collider on briefly and throws nothing.
		Do("press Fire");
		Assert.True(point.enabled);
		Do("wait 0.3");
		Assert.False(point.enabled);
		Assert.Equal(0, Count("Thrown Trident(Clone)"));

		// A charge of half a second throws the trident and hides the held one until its pickup is
		// taken.
		Do("hold Fire", "wait 0.5", "release Fire");
		Assert.Equal(1, Count("Thrown Trident(Clone)"));
		Assert.False(point.gameObject.activeSelf);
		Do("wait 2");
		GameObject pickup = GameObject.Find("Trident Pickup(Clone)");
		Player.transform.position = pickup.transform.position;
		Do("wait 0.1");
		Assert.True(point.gameObject.activeSelf);
		Assert.Null(GameObject.Find("Trident Pickup(Clone)"));
	}
}
