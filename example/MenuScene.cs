// The objects of the "Menu" object, which both scenes hold, and the Music Player.
using UnityEngine;
using static Build;

static class MenuScene {
	public static void Build() {
		// In the Menu scene the menu starts as the main menu and paused. Floor 1 calls
		// MakeMenu(false) instead.
		MakeMenu(true);
	}

	// The menu floats far above the floor, its items 3 units in front of its camera.
	public static menuScript MakeMenu(bool mainMenu) {
		GameObject menu = Obj("Menu", null, 0, 500, 0);
		menu.AddComponent<Camera>();
		// The menu's audio source holds a 2-long "death" clip.
		Source(menu, Clip("death", 2));
		menuScript m = menu.AddComponent<menuScript>();
		m.mainMenu = mainMenu;
		m.paused = mainMenu;
		Transform panel = Obj("Panel", menu.transform, 0, 0, 3).transform;

		// Every screen's items are children of the same panel and share positions, for example
		// mainPlay and main both sit at y 0.4. Names begin with a digit from 1 to 4.
		m.mainSplash = Frame("Splash", panel, 1.4f);
		m.mainPlay = Item("1 Play", panel, 0, 0.4f);
		m.mainQuit = Item("4 Quit", panel, 0, -0.4f);

		m.anchor = Frame("Pause Frame", panel, 0);
		m.resume = Item("1 Resume", panel, 0, 1.2f);
		m.main = Item("2 Main Menu", panel, 0, 0.4f);
		m.options = Item("3 Options", panel, 0, -0.4f);
		m.quit = Item("4 Quit", panel, 0, -1.2f);

		m.controls = Item("1 Controls", panel, 0, 1.2f);
		m.graphics = Item("2 Graphics", panel, 0, 0.4f);
		m.sound = Item("3 Audio", panel, 0, -0.4f);
		m.back = Item("4 Back", panel, 0, -1.2f);
		// acgBack sits at -1.5, lower than back at -1.2.
		m.acgBack = Item("4 Back", panel, 0, -1.5f);

		m.controlsFrame = Frame("Controls Frame", panel, 0);
		m.sensitivity = Item("1 Sensitivity", panel, -0.3773402f, -0.1200008f, 0.3f, 0.3f);
		m.invert = Item("2 Invert", panel, 0, 0.8f, 0.3f, 0.3f);

		m.graphicsFrame = Frame("Graphics Frame", panel, 0);
		// Four toggle rows at y = 1.2 - 0.6 * i, which gives 1.2, 0.6, 0 and -0.6. "On" is at x
		// -0.5 and "Off" at x 0.5.
		m.graphicsOn = new Transform[4];
		m.graphicsOff = new Transform[4];
		for (int i = 0; i < 4; i++) {
			m.graphicsOn[i] = Check((i + 1) + " On", panel, -0.5f, 1.2f - 0.6f * i);
			m.graphicsOff[i] = Check((i + 1) + " Off", panel, 0.5f, 1.2f - 0.6f * i);
		}

		m.soundFrame = Frame("Audio Frame", panel, 0);
		m.music = Item("1 Slider", panel, 0, 1.194172f, 0.3f, 0.3f);
		m.sfx = Item("2 Slider", panel, 0, -0.64f, 0.3f, 0.3f);

		m.dead = Frame("Death Frame", panel, 1.2f);
		m.restart = Item("1 Restart", panel, 0, 0.4f);
		m.dmain = Item("2 Main Menu", panel, 0, -0.4f);
		m.dquit = Item("4 Quit", panel, 0, -1.2f);

		m.Nchecked = new Material("unchecked");
		m.Ychecked = new Material("checked");
		// The screenshot texture takes the screen size at build time.
		m.screenshot = new Texture2D(Screen.width, Screen.height);
		GameObject death = Prefab("Death");
		death.AddComponent<Camera>();
		m.death = death;

		GameObject music = Obj("Music Player", null);
		Source(music);
		// Three songs, with lengths 95, 120 and 150.
		music.AddComponent<musicPlayer>().songs = new[] { Clip("song one", 95), Clip("song two", 120), Clip("song three", 150) };
		return m;
	}

	// A button or knob that the menu's ray finds by its name.
	static Transform Item(string name, Transform panel, float x, float y, float width = 1.5f, float height = 0.4f) {
		// Names ending in "Slider" or starting with "1 Sens" sit 0.425 further from the camera
		// than other items. This applies to "1 Sensitivity", "1 Slider" and "2 Slider".
		GameObject go = Obj(name, panel, x, y, name.EndsWith("Slider") || name.StartsWith("1 Sens") ? 0.425f : 0);
		Box(go, width, height, 0.1f);
		Shape(go);
		return go.transform;
	}

	// Toggles share the scale that menuScript gives them.
	static Transform Check(string name, Transform panel, float x, float y) {
		// The 10-wide box is scaled by 0.032, so it is 0.32 wide on screen. The collider depth is
		// then set to 3, which scales to 0.096.
		Transform t = Item(name, panel, x, y, 10, 0.3f);
		t.localScale = new Vector3(0.032f, 1, 0.032f);
		t.GetComponent<BoxCollider>().size = new Vector3(10, 0.3f, 3);
		return t;
	}

	static Transform Frame(string name, Transform panel, float y) {
		// Frames sit 0.5 behind the items, so the buttons are drawn in front of them from the menu
		// camera.
		GameObject go = Obj(name, panel, 0, y, 0.5f);
		Shape(go);
		return go.transform;
	}
}
