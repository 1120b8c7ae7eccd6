/*
 * Checks the player's movement, looking, items that change movement, and the HUD. Each test enters
 * Floor 1, sets the controls' fields or feeds input through Do, then reads positions, camera
 * values or Play.Show.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Game {
	[Fact]
	public void WalksJumpsAndLooks() {
		Enter();
		Quiet();
		// Lets the player settle before the start position is taken.
		Do("wait 1.5");
		Vector3 start = Player.transform.position;
		Do("axis Walk forward/backward 1");
		// The view bobs around its middle, a little and at least once a second.
		Transform cam = GameObject.Find("MainCamera").transform;
		int crossings = 0;
		float last = 0;
		// Over 60 frames, a crossing is counted each time the bob changes sign. A bob of exactly
		// zero keeps the last sign.
		for (int i = 0; i < 60; i++) {
			Play.Frames(1);
			float bob = cam.localPosition.y - Controls.midpoint;
			Assert.InRange(bob, -0.1f, 0.1f);
			crossings += bob * last < 0 ? 1 : 0;
			last = bob != 0 ? bob : last;
		}
		Do("axis Walk forward/backward 0");
		// About a second of walking covers 7 to 9 units, and half a second of strafing covers 3.5
		// to 4.5.
		Assert.InRange(Player.transform.position.z - start.z, 7, 9);
		Assert.True(crossings >= 2);
		Do("axis Strafe left/right 1", "wait 0.5", "axis Strafe left/right 0");
		Assert.InRange(Player.transform.position.x - start.x, 3.5f, 4.5f);

		float ground = Player.transform.position.y;
		Do("press Jump", "wait 0.3");
		Assert.True(Player.transform.position.y > ground + 1);
		// A second press in the air leaves the player still high.
		Do("press Jump");
		Assert.True(Player.transform.position.y > ground + 1);
		Do("wait 2");
		// After two seconds the player is back at ground height, to one decimal place.
		Assert.Equal(ground, Player.transform.position.y, 1);

		Do("axis Mouse X 0.1", "axis Mouse X 0");
		Assert.True(Controls.rotationX > 0);
		Do("axis Mouse Y 10", "wait 0.5", "axis Mouse Y 0");
		// Looking up stops at 80.
		Assert.Equal(80, Controls.rotationY);
		Assert.True(cam.forward.y > 0.9f);
	}

	[Fact]
	public void ItemsChangeSpeedJumpAndFall() {
		Enter();
		Controls.wingedFoot = true;
		Controls.lightningBolt = true;
		Controls.blubber = true;
		Controls.springShoes = true;
		Controls.anchor = true;
		Do("wait 0.1");
		// With these items, speed is 11 and jump height is 22.5. Wings then let a second jump
		// carry the player above 3.
		Assert.Equal(11, Controls.speed);
		Assert.Equal(22.5f, Controls.jumpHeight);
		Controls.wings = true;
		Do("press Jump", "wait 0.1", "press Jump", "wait 0.1");
		Assert.True(Player.transform.position.y > 3);
	}

	[Fact]
	public void HudShowsHealthArmourBombsMoneyAndWhatCanBePickedUp() {
		Enter();
		Quiet();
		Health.armor = 2;
		Controls.money = 7;
		Health.currentHealth = 4;
		Do("wait 0.1");
		string show = Play.Show();
		Assert.Contains("text hlth: 4/6", show);
		Assert.Contains("text armr: 2", show);
		Assert.Contains("text bmbs: 1", show);
		Assert.Contains("text mny: 7", show);
		Transform hearts = GameObject.Find("Hearts").transform;
		// At health 4, hearts 0 to 3 show and heart 4 is off. Empty heart 5 and armour icon 1
		// show.
		Assert.True(hearts.GetChild(3).gameObject.activeSelf);
		Assert.False(hearts.GetChild(4).gameObject.activeSelf);
		Assert.True(GameObject.Find("Empty Hearts").transform.GetChild(5).gameObject.activeSelf);
		Assert.True(GameObject.Find("Armour Icons").transform.GetChild(1).gameObject.activeSelf);
		Assert.Contains(Controls.crosshair, GUI.textures);

		Controls.spinach = true;
		Controls.rum = true;
		Controls.coat = true;
		Do("wait 0.1");
		// Spinach, rum and the coat bring the maximum health to 7.
		Assert.Equal(7, Health.maxHealth);

		GameObject gun = Object.Instantiate(Controls.m14Pickup, Player.transform.position + new Vector3(0, 0, 5), Quaternion.identity) as GameObject;
		gun.name = "M14";
		// The Use prompt shows at 2 units and not at 3.
		Approach(gun, 2);
		Assert.Contains("label: Press [Use] to pick up M14", Play.Show());
		Approach(gun, 3);
		Assert.DoesNotContain("label: Press", Play.Show());
	}
}
