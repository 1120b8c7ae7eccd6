/*
 * Drives the menus through the text of Play.Show, which lists items by quoted name and says
 * whether time runs or is frozen. Click finds an item's position in that text, and Enter plays
 * into Floor 1.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Game {
	[Fact]
	public void PlayLoadsTheFloorAndQuitEnds() {
		string show = Play.Show();
		Assert.Contains("\"1 Play\"", show);
		Assert.Contains("\"4 Quit\"", show);
		Enter();
		show = Play.Show();
		Assert.Contains("time runs", show);
		Assert.Contains("text hlth: 6/6", show);
		Do("press Pause");
		Click("4 Quit");
		// Quitting from the pause menu ends the play.
		Assert.True(Play.Over);
	}

	[Fact]
	public void PauseFreezesTimeUntilResumeOrPauseAgain() {
		Enter();
		Do("press Pause");
		string show = Play.Show();
		Assert.Contains("time frozen", show);
		foreach (string item in new[] { "1 Resume", "2 Main Menu", "3 Options", "4 Quit" }) {
			Assert.Contains("\"" + item + "\"", show);
		}
		Click("1 Resume");
		Assert.Contains("time runs", Play.Show());
		// A second press of Pause resumes, so time runs again.
		Do("press Pause", "press Pause");
		Assert.Contains("time runs", Play.Show());
		Do("press Pause");
		Click("2 Main Menu");
		Do("wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Contains("\"1 Play\"", Play.Show());
	}

	[Fact]
	public void OptionsChangeTheGameAndComeBackAfterARestart() {
		Enter();
		Do("press Pause");
		Click("3 Options");
		Click("1 Controls");
		Drag("1 Sensitivity", 5);
		// The drag of 5 must give this exact sensitivity, and the restart below checks the same
		// value again.
		Assert.Equal((-0.3773402f + 1 + 2.2f) / 3.75f * 50, Controls.sensitivityX, 3);
		Click("2 Invert");
		// Invert makes the vertical sensitivity the negative of the horizontal.
		Assert.Equal(-Controls.sensitivityX, Controls.sensitivityY, 3);
		Click("4 Back");
		Click("2 Graphics");
		Click("1 Off");
		Click("3 Off");
		Click("4 Off");
		GameObject cam = GameObject.Find("MainCamera");
		Assert.False(cam.GetComponent<Bloom>().enabled);
		Assert.False(cam.GetComponent<ContrastEnhance>().enabled);
		Assert.True(cam.GetComponent<AntialiasingAsPostEffect>().enabled);
		Assert.Equal(0, QualitySettings.shadowDistance);
		Assert.False(Controls.shakeScreen);
		Click("4 Back");
		Click("3 Audio");
		// A drag of -20 takes the slider to zero.
		Drag("1 Slider", -20);
		Assert.Equal(0, GameObject.Find("Music Player").audio.volume);
		Drag("2 Slider", -20);
		Assert.Equal(0, AudioListener.volume);
		Drag("2 Slider", 8.75f + 5);
		// The expected volume works out to 0.6875.
		Assert.Equal((1 + 1.75f) / 4, AudioListener.volume, 3);
		Click("4 Back");
		Assert.Contains("\"1 Controls\"", Play.Show());
		Click("4 Back");
		Assert.Contains("\"1 Resume\"", Play.Show());
		Do("press Pause");

		// A new start of the program reads the options from the file.
		string kept = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		// PlayerPrefs now points at the copy, so Dispose deletes the copy at the end.
		File.Copy(PlayerPrefs.path, kept);
		File.Delete(PlayerPrefs.path);
		PlayerPrefs.path = kept;
		// Setting other values first proves that 0 and 0.6875 come back from the file.
		QualitySettings.shadowDistance = 32;
		AudioListener.volume = 1;
		Play.Start();
		Enter();
		Assert.Equal((-0.3773402f + 1 + 2.2f) / 3.75f * 50, Controls.sensitivityX, 3);
		Assert.Equal(-Controls.sensitivityX, Controls.sensitivityY, 3);
		Assert.False(GameObject.Find("MainCamera").GetComponent<Bloom>().enabled);
		Assert.Equal(0, QualitySettings.shadowDistance);
		Assert.False(Controls.shakeScreen);
		Assert.Equal(0, GameObject.Find("Music Player").audio.volume);
		Assert.Equal((1 + 1.75f) / 4, AudioListener.volume, 3);
	}

	[Fact]
	public void DeathFreezesThenOffersRestart() {
		Enter();
		// Ten damage is more than the six health the player starts with.
		Player.GetComponent<healthMessenger>().takeDamage(10);
		Do("wait 0.1");
		Assert.True(GameObject.Find("Menu").audio.isPlaying);
		Assert.Contains("time frozen", Play.Show());
		Assert.NotNull(GameObject.Find("Death(Clone)"));
		// After 2.5 seconds there is still only one death screen, and it offers restart, main menu
		// and quit.
		Do("wait 2.5");
		Assert.Equal(1, Count("Death(Clone)"));
		string show = Play.Show();
		foreach (string item in new[] { "1 Restart", "2 Main Menu", "4 Quit" }) {
			Assert.Contains("\"" + item + "\"", show);
		}
		Click("1 Restart");
		Do("wait 0.1");
		Assert.Equal(6, Health.currentHealth);
		Assert.Contains("time runs", Play.Show());
	}
}
