/*
 * Runs the pause, death, options and main menus as 3D objects seen through this object's own
 * camera, and keeps the saved player options in step with the game. Start captures each button's
 * base scale and, outside the main menu, loads the options through loadOptions. Each Update that a
 * menu is open, it hides every menu object, shows the one group the flags select and resets the
 * scales. It then raycasts from the mouse to find the hovered collider, enlarges that button and
 * acts on a click by matching the collider's name. The die coroutine freezes play for 2.5 real
 * seconds before it raises the death menu, and cleanAndLoad removes spawned clones before it loads
 * a level.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The menu flags are not exclusive: Update picks the visible group in the order deadMenu,
/// controlsMenu, graphicsMenu, soundMenu, optionsMenu, mainMenu, and otherwise shows the pause
/// menu. So optionsMenu stays true under a submenu, and Back can clear one flag at a time to step
/// back one level.
/// </summary>
public class menuScript : MonoBehaviour {
    /// <summary>
    /// Prefab that die instantiates at the spot where it moves the Player.
    /// </summary>
    public GameObject death;
    public bool deadMenu;
    public bool mainMenu = true;
    /// <summary>
    /// Starts as true, so a level opens with the pause menu up and time stopped until Resume or the
    /// Pause button clears it.
    /// </summary>
    public bool paused = true;
    public bool optionsMenu;
    public bool controlsMenu;
    public bool graphicsMenu;
    public bool soundMenu;
    /// <summary>
    /// Tracks which slider is being dragged: 0 for none, 1 for music, 2 for sfx and 3 for
    /// sensitivity. It stays set while the left button is held and drops to 0 on release.
    /// </summary>
    int slider;

    public Transform resume;
    public Transform main;
    public Transform dmain;
    public Transform options;
    public Transform quit;
    public Transform dquit;
    public Transform restart;
    public Transform controls;
    public Transform graphics;
    public Transform sound;
    public Transform back;
    public Transform acgBack;
    public Transform sfx;
    public Transform music;
    public Transform sensitivity;
    public Transform invert;
    public Transform mainPlay;
    public Transform mainQuit;

    /// <summary>
    /// graphicsOn and graphicsOff are matched by index. Index 0 is bloom and contrast, 1 is
    /// anti-aliasing, 2 is shadows and 3 is screen shake, and graphicsOff must be at least as long
    /// as graphicsOn.
    /// </summary>
    public Transform[] graphicsOn;
    public Transform[] graphicsOff;

    /// <summary>
    /// Allocated in Start only when not on the main menu, with the length of graphicsOn.
    /// loadOptions writes indices 0 to 3, so it needs at least four entries.
    /// </summary>
    bool[] graphicsOptions;
    bool invertMouse;

    public Material Nchecked;
    public Material Ychecked;

    public Transform anchor;
    public Transform dead;
    public Transform soundFrame;
    public Transform graphicsFrame;
    public Transform controlsFrame;
    public Transform mainSplash;

    /// <summary>
    /// Base scales captured in Start. Update restores them every menu frame, then multiplies the
    /// hovered button's scale by 1.25.
    /// </summary>
    Vector3 resumeOriginal;
    Vector3 mainOriginal;
    Vector3 dmainOriginal;
    Vector3 optionsOriginal;
    Vector3 quitOriginal;
    Vector3 dquitOriginal;
    Vector3 restartOriginal;
    Vector3 controlsOriginal;
    Vector3 graphicsOriginal;
    Vector3 soundOriginal;
    Vector3 backOriginal;
    Vector3 acgBackOriginal;
    Vector3 sfxOriginal;
    Vector3 musicOriginal;
    /// <summary>
    /// A fixed base scale set in Start, not read from the objects, so every On/Off checkbox shares
    /// it.
    /// </summary>
    Vector3 checksOriginal;
    Vector3 sensitivityOriginal;
    Vector3 invertOriginal;
    Vector3 mainPlayOriginal;
    Vector3 mainQuitOriginal;

    /// <summary>
    /// Texture that die resizes to the screen and fills with the frame captured at the moment of
    /// death.
    /// </summary>
    public Texture2D screenshot;

    float dieTimer;
    /// <summary>
    /// Real-time deadline for the death freeze, set by die.
    /// </summary>
    float pauseEndTime;
    /// <summary>
    /// True while die runs its freeze. It stops a second die call from repeating the setup, and it
    /// stops Update's non-menu branch from setting timeScale back to 1.
    /// </summary>
    bool startedDying;
    
	// Use this for initialization
	void Start () {
        // The scene named "Menu" always counts as the main menu, whatever the inspector set.
        if (Application.loadedLevelName == "Menu") {
            mainMenu = true;
        }

        // Options are loaded and applied only outside the main menu. graphicsOptions has to exist
        // before loadOptions writes to it, and afterwards each checkbox pair is coloured to match
        // the loaded state.
        if (!mainMenu) {
            graphicsOptions = new bool[graphicsOn.Length];
            loadOptions();
            for (int i = 0; i < graphicsOn.Length; i++) {
                if (graphicsOptions[i]) {
                    graphicsOn[i].renderer.material = Ychecked;
                    graphicsOff[i].renderer.material = Nchecked;
                } else {
                    graphicsOn[i].renderer.material = Nchecked;
                    graphicsOff[i].renderer.material = Ychecked;
                }
            }
        }

        // Captured before any hover enlargement, so these are the resting scales that Update
        // restores.
        resumeOriginal = resume.localScale;
        mainOriginal = main.localScale;
        dmainOriginal = dmain.localScale;
        optionsOriginal = options.localScale;
        quitOriginal = quit.localScale;
        dquitOriginal = dquit.localScale;
        restartOriginal = restart.localScale;
        controlsOriginal = controls.localScale;
        graphicsOriginal = graphics.localScale;
        soundOriginal = sound.localScale;
        backOriginal = back.localScale;
        sfxOriginal = sfx.localScale;
        musicOriginal = music.localScale;
        acgBackOriginal = acgBack.localScale;
        checksOriginal = new Vector3(0.032f, 1, 0.032f);
        sensitivityOriginal = sensitivity.localScale;
        invertOriginal = invert.localScale;
        mainPlayOriginal = mainPlay.localScale;
        mainQuitOriginal = mainQuit.localScale;
    }

    /// <summary>
    /// Each slider's saved value is its x position. Placing the knob first lets the effect be
    /// computed from that position, the same way Update computes it during a drag.
    /// </summary>
    void loadOptions() {
        // The default x of -0.3773402 gives (−0.377+2.2)/3.75*50, which is about 24.3, for both
        // axes. Over the slider's range of -2.2 to 1.5, sensitivity runs from 0 to about 49.3.
        sensitivity.localPosition = new Vector3(PlayerPrefs.GetFloat("Mouse Sensitivity", -0.3773402f), -0.1200008f, 0.425f);
        GameObject.Find("Player").GetComponent<controls>().sensitivityX = (sensitivity.localPosition.x + 2.2f) / 3.75f * 50;
        GameObject.Find("Player").GetComponent<controls>().sensitivityY = (sensitivity.localPosition.x + 2.2f) / 3.75f * 50;

        // A stored value other than 0 or 1 leaves invertMouse and the invert checkbox's material
        // unchanged.
        int optionAmount = PlayerPrefs.GetInt("Invert Mouse", 0);

        if (optionAmount == 0) {
            invertMouse = false;
            invert.renderer.material = Nchecked;
        } else if (optionAmount == 1) {
            invertMouse = true;
            invert.renderer.material = Ychecked;
        }

        // Inverting only negates the Y sensitivity; X keeps the positive value set above.
        if (invertMouse) {
            GameObject.Find("Player").GetComponent<controls>().sensitivityY = (sensitivity.localPosition.x + 2.2f) / 3.75f * -50;
        }

        // Defaults to 1, so on a first run with no saved prefs bloom, anti-aliasing, shadows and
        // screen shake are all on.
        optionAmount = PlayerPrefs.GetInt("Bloom/Contrast Enhance", 1);

        if (optionAmount == 0) {
            graphicsOptions[0] = false;
            GameObject.Find("MainCamera").GetComponent<Bloom>().enabled = false;
            GameObject.Find("MainCamera").GetComponent<ContrastEnhance>().enabled = false;
        } else if (optionAmount == 1) {
            graphicsOptions[0] = true;
            GameObject.Find("MainCamera").GetComponent<Bloom>().enabled = true;
            GameObject.Find("MainCamera").GetComponent<ContrastEnhance>().enabled = true;
        }
        
        optionAmount = PlayerPrefs.GetInt("Anti Aliasing", 1);

        if (optionAmount == 0) {
            graphicsOptions[1] = false;
            GameObject.Find("MainCamera").GetComponent<AntialiasingAsPostEffect>().enabled = false;
        } else if (optionAmount == 1) {
            graphicsOptions[1] = true;
            GameObject.Find("MainCamera").GetComponent<AntialiasingAsPostEffect>().enabled = true;
        }

        optionAmount = PlayerPrefs.GetInt("Shadows", 1);

        if (optionAmount == 0) {
            graphicsOptions[2] = false;
            // Shadows are switched through the shadow distance, 0 for off and 32 for on, rather
            // than through a light setting.
            QualitySettings.shadowDistance = 0;
        } else if (optionAmount == 1) {
            graphicsOptions[2] = true;
            QualitySettings.shadowDistance = 32;
        }

        optionAmount = PlayerPrefs.GetInt("Screen Shake", 1);

        if (optionAmount == 0) {
            graphicsOptions[3] = false;
            GameObject.Find("Player").GetComponent<controls>().shakeScreen = false;
        } else if (optionAmount == 1) {
            graphicsOptions[3] = true;
            GameObject.Find("Player").GetComponent<controls>().shakeScreen = true;
        }

        // Volume is (x+2.2)/4. At the bottom stop of -1.75 that gives 0.1125, so the check below
        // forces it to 0. At the top stop of 2 it gives 1.05, and the default x of 0 gives 0.55.
        music.localPosition = new Vector3(PlayerPrefs.GetFloat("Music", 0), 1.194172f, 0.425f);
        GameObject.Find("Music Player").GetComponent<AudioSource>().volume = (music.localPosition.x + 2.2f) / 4;

        // This relies on Unity's Vector3 equality, which compares approximately, so the clamped
        // stop position matches.
        if (music.localPosition == new Vector3(-1.75f, 1.194172f, 0.425f)) {
            GameObject.Find("Music Player").GetComponent<AudioSource>().volume = 0;
        }

        sfx.localPosition = new Vector3(PlayerPrefs.GetFloat("SFX", 0), -0.64f, 0.425f);
        // Uses a different offset from music: (x+1.75)/4 maps -1.75 to 0, 0 to 0.4375 and 2 to
        // 0.9375.
        GameObject.Find("MainCamera").GetComponent<changeMasterVolume>().setVolume((sfx.localPosition.x + 1.75f) / 4);

        if (sfx.localPosition == new Vector3(-1.75f, -0.64f, 0.425f)) {
            GameObject.Find("MainCamera").GetComponent<changeMasterVolume>().setVolume(0);
        }
    }

    /// <summary>
    /// Stores the slider x positions and checkbox states, not the volumes or sensitivities derived
    /// from them. loadOptions rebuilds those. Callers use this only outside the main menu, where
    /// graphicsOptions exists.
    /// </summary>
    void saveOptions() {
        PlayerPrefs.SetFloat("Mouse Sensitivity", sensitivity.localPosition.x);

        if (invertMouse) {
            PlayerPrefs.SetInt("Invert Mouse", 1);
        } else {
            PlayerPrefs.SetInt("Invert Mouse", 0);
        }

        if (graphicsOptions[0]) {
            PlayerPrefs.SetInt("Bloom/Contrast Enhance", 1);
        } else {
            PlayerPrefs.SetInt("Bloom/Contrast Enhance", 0);
        }

        if (graphicsOptions[1]) {
            PlayerPrefs.SetInt("Anti Aliasing", 1);
        } else {
            PlayerPrefs.SetInt("Anti Aliasing", 0);
        }

        if (graphicsOptions[2]) {
            PlayerPrefs.SetInt("Shadows", 1);
        } else {
            PlayerPrefs.SetInt("Shadows", 0);
        }

        if (graphicsOptions[3]) {
            PlayerPrefs.SetInt("Screen Shake", 1);
        } else {
            PlayerPrefs.SetInt("Screen Shake", 0);
        }

        PlayerPrefs.SetFloat("Music", music.localPosition.x);
        PlayerPrefs.SetFloat("SFX", sfx.localPosition.x);

        // Flushes the prefs to disk at once instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }
	
	// Update is called once per frame
	void Update () {
        // The Pause button is ignored on the main menu. On the death menu it does not change
        // paused, but it still saves the options.
        if (Input.GetButtonDown("Pause") && !mainMenu) {
            if (!deadMenu) {
                paused = !paused;
            }

            saveOptions();
        }

        if (paused || deadMenu || mainMenu) {
            // Only pausing stops time. The death and main menus leave timeScale as it is, and die
            // sets it back to 1 before it raises deadMenu.
            if (paused) {
                Time.timeScale = 0;
            }
            // This object's camera draws the menu and is turned off in the non-menu branch below.
            camera.enabled = true;
            Screen.lockCursor = false;

            // Saving on both press and release stores a dragged slider's final position once the
            // button is let go.
            if (!mainMenu) {
                if (Input.GetMouseButtonDown(0)) {
                    saveOptions();
                }

                if (Input.GetMouseButtonUp(0)) {
                    saveOptions();
                }
            }

            // The knob moves by a fifth of the Mouse X axis each frame; an axis value of 0.5 moves
            // it 0.1 units. The cursor is locked so it cannot leave the window during the drag.
            if (slider == 1) {
                music.localPosition += new Vector3(Input.GetAxis("Mouse X") / 5, 0, 0);
                Screen.lockCursor = true;

                if (music.localPosition.x > 2) {
                    music.localPosition = new Vector3(2, 1.194172f, 0.425f);
                }

                if (music.localPosition.x < -1.75f) {
                    music.localPosition = new Vector3(-1.75f, 1.194172f, 0.425f);
                }

                // The release is seen here, but the volume for this frame is still applied below
                // before the drag ends.
                if (!Input.GetMouseButton(0)) {
                    slider = 0;
                }

                GameObject.Find("Music Player").GetComponent<AudioSource>().volume = (music.localPosition.x + 2.2f) / 4;

                if (music.localPosition == new Vector3(-1.75f, 1.194172f, 0.425f)) {
                    GameObject.Find("Music Player").GetComponent<AudioSource>().volume = 0;
                }
            }
            else if (slider == 2) {
                // Same drag as the music slider, with the same -1.75 to 2 range, but the effect
                // goes through changeMasterVolume on the main camera.
                sfx.localPosition += new Vector3(Input.GetAxis("Mouse X") / 5, 0, 0);
                Screen.lockCursor = true;

                if (sfx.localPosition.x > 2) {
                    sfx.localPosition = new Vector3(2, -0.64f, 0.425f);
                }

                if (sfx.localPosition.x < -1.75f) {
                    sfx.localPosition = new Vector3(-1.75f, -0.64f, 0.425f);
                }

                if (!Input.GetMouseButton(0)) {
                    slider = 0;
                }

                GameObject.Find("MainCamera").GetComponent<changeMasterVolume>().setVolume((sfx.localPosition.x + 1.75f) / 4);

                if (sfx.localPosition == new Vector3(-1.75f, -0.64f, 0.425f)) {
                    GameObject.Find("MainCamera").GetComponent<changeMasterVolume>().setVolume(0);
                }
            } 
            else if (slider == 3) {
                // The sensitivity slider has its own range of -2.2 to 1.5, which maps to a
                // sensitivity of 0 to about 49.3. If invert is on, Y is recomputed as a negative
                // value.
                sensitivity.localPosition += new Vector3(Input.GetAxis("Mouse X") / 5, 0, 0);
                Screen.lockCursor = true;

                if (sensitivity.localPosition.x > 1.5) {
                    sensitivity.localPosition = new Vector3(1.5f, -0.1200008f, 0.425f);
                }

                if (sensitivity.localPosition.x < -2.2f) {
                    sensitivity.localPosition = new Vector3(-2.2f, -0.1200008f, 0.425f);
                }

                if (!Input.GetMouseButton(0)) {
                    slider = 0;
                }

                GameObject.Find("Player").GetComponent<controls>().sensitivityX = (sensitivity.localPosition.x + 2.2f) / 3.75f * 50;
                GameObject.Find("Player").GetComponent<controls>().sensitivityY = (sensitivity.localPosition.x + 2.2f) / 3.75f * 50;

                if (invertMouse) {
                    GameObject.Find("Player").GetComponent<controls>().sensitivityY = (sensitivity.localPosition.x + 2.2f) / 3.75f * -50;
                }
            }

            // Everything is hidden first and only the selected group is shown again. Reversing the
            // two steps would leave the menu blank.
            mainPlay.gameObject.SetActive(false);
            mainQuit.gameObject.SetActive(false);
            resume.gameObject.SetActive(false);
            main.gameObject.SetActive(false);
            dmain.gameObject.SetActive(false);
            options.gameObject.SetActive(false);
            quit.gameObject.SetActive(false);
            dquit.gameObject.SetActive(false);
            restart.gameObject.SetActive(false);
            dead.gameObject.SetActive(false);
            anchor.gameObject.SetActive(false);
            mainSplash.gameObject.SetActive(false);
            controls.gameObject.SetActive(false);
            graphics.gameObject.SetActive(false);
            sound.gameObject.SetActive(false);
            back.gameObject.SetActive(false);
            sfx.gameObject.SetActive(false);
            music.gameObject.SetActive(false);
            acgBack.gameObject.SetActive(false);
            soundFrame.gameObject.SetActive(false);
            graphicsFrame.gameObject.SetActive(false);
            sensitivity.gameObject.SetActive(false);
            invert.gameObject.SetActive(false);

            for (int i = 0; i < graphicsOn.Length; i++) {
                graphicsOn[i].gameObject.SetActive(false);
                graphicsOff[i].gameObject.SetActive(false);
            }

            controlsFrame.gameObject.SetActive(false);

            // The death menu takes priority over every other flag, so the Pause button cannot
            // bring up the pause menu over it.
            if (deadMenu) {
                dead.gameObject.SetActive(true);
                dead.gameObject.SetActive(true);
                dmain.gameObject.SetActive(true);
                dquit.gameObject.SetActive(true);
                restart.gameObject.SetActive(true);
            } else if (controlsMenu) {
                sensitivity.gameObject.SetActive(true);
                controlsFrame.gameObject.SetActive(true);
                invert.gameObject.SetActive(true);
                acgBack.gameObject.SetActive(true);
            } else if (graphicsMenu) {
                for (int i = 0; i < graphicsOn.Length; i++) {
                    graphicsOn[i].gameObject.SetActive(true);
                    graphicsOff[i].gameObject.SetActive(true);
                }

                graphicsFrame.gameObject.SetActive(true);
                acgBack.gameObject.SetActive(true);
            } else if (soundMenu) {
                sfx.gameObject.SetActive(true);
                music.gameObject.SetActive(true);
                acgBack.gameObject.SetActive(true);
                soundFrame.gameObject.SetActive(true);
            } else if (optionsMenu) {
                anchor.gameObject.SetActive(true);
                controls.gameObject.SetActive(true);
                graphics.gameObject.SetActive(true);
                sound.gameObject.SetActive(true);
                back.gameObject.SetActive(true);
            } else if (mainMenu) {
                mainPlay.gameObject.SetActive(true);
                mainSplash.gameObject.SetActive(true);
                mainQuit.gameObject.SetActive(true);
            } else {
                resume.gameObject.SetActive(true);
                main.gameObject.SetActive(true);
                options.gameObject.SetActive(true);
                quit.gameObject.SetActive(true);
                anchor.gameObject.SetActive(true);
            }

            // Scales are reset every frame, so a button stays enlarged only while the raycast
            // below still hits it.
            resume.localScale = resumeOriginal;
            main.localScale = mainOriginal;
            dmain.localScale = dmainOriginal;
            options.localScale = optionsOriginal;
            quit.localScale = quitOriginal;
            dquit.localScale = dquitOriginal;
            restart.localScale = restartOriginal;
            controls.localScale = controlsOriginal;
            graphics.localScale = graphicsOriginal;
            sound.localScale = soundOriginal;
            back.localScale = backOriginal;
            sfx.localScale = sfxOriginal;
            music.localScale = musicOriginal;
            acgBack.localScale = acgBackOriginal;
            mainPlay.localScale = mainPlayOriginal;
            mainQuit.localScale = mainQuitOriginal;
            sensitivity.localScale = sensitivityOriginal;
            invert.localScale = invertOriginal;

            for (int i = 0; i < graphicsOn.Length; i++) {
                graphicsOn[i].localScale = checksOriginal;
                graphicsOff[i].localScale = checksOriginal;
            }

            RaycastHit hit;

            // The ray goes from the menu camera through the mouse and reaches 5 units. Buttons are
            // found by collider name, so renaming a collider in the scene breaks its action.
            if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 5)) {
                if (hit.collider.name == "1 Resume") {
                    resume.localScale = resumeOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        paused = false;
                    }
                }

                // Clears mainMenu and paused before the load, so this component does not keep the
                // main menu state while Floor 1 is loading.
                if (hit.collider.name == "1 Play") {
                    mainPlay.localScale = mainPlayOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        paused = false;
                        mainMenu = false;
                        cleanAndLoad("Floor 1");
                    }
                }

                if (hit.collider.name == "1 Restart") {
                    restart.localScale = restartOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        paused = false;
                        cleanAndLoad("Floor 1");
                    }
                }

                // The pause menu and the death menu both use this collider name, so both buttons
                // are enlarged; only the visible one shows it.
                if (hit.collider.name == "2 Main Menu") {
                    main.localScale = mainOriginal * 1.25f;
                    dmain.localScale = dmainOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        cleanAndLoad("Menu");
                    }
                }

                // Submenu buttons later set their own flags while this one stays true, which the
                // Back handling relies on.
                if (hit.collider.name == "3 Options") {
                    options.localScale = optionsOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        optionsMenu = true;
                    }
                }

                if (hit.collider.name == "4 Quit") {
                    quit.localScale = quitOriginal * 1.25f;
                    dquit.localScale = dquitOriginal * 1.25f;
                    mainQuit.localScale = mainQuitOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        Application.Quit();
                    }
                }

                // Clears the deepest open flag first, in the same order Update uses to choose what
                // to show. Each click goes up one level: sound, graphics or controls back to
                // options, then options back to the pause menu.
                if (hit.collider.name == "4 Back") {
                    back.localScale = backOriginal * 1.25f;
                    acgBack.localScale = acgBackOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        if (soundMenu) {
                            soundMenu = false;
                        } else if (graphicsMenu) {
                            graphicsMenu = false;
                        } else if (controlsMenu) {
                            controlsMenu = false;
                        } else if (optionsMenu) {
                            optionsMenu = false;
                        }
                    }
                }

                if (hit.collider.name == "1 Controls") {
                    controls.localScale = controlsOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        controlsMenu = true;
                    }
                }

                if (hit.collider.name == "2 Graphics") {
                    graphics.localScale = graphicsOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        graphicsMenu = true;
                    }
                }

                if (hit.collider.name == "3 Audio") {
                    sound.localScale = soundOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        soundMenu = true;
                    }
                }

                // Hovering the music knob and pressing starts the drag in the slider == 1 branch
                // on the following frames.
                if (hit.collider.name == "1 Slider") {
                    music.localScale = musicOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        slider = 1;
                    }
                }

                if (hit.collider.name == "2 Slider") {
                    sfx.localScale = sfxOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        slider = 2;
                    }
                }

                // Collider names are the one-based index plus " On" or " Off". For example, "3
                // Off" gives i = 2, which turns shadows off by setting the shadow distance to 0.
                for (int i = 0; i < graphicsOn.Length; i++) {
                    if (hit.collider.name == (i + 1) + " On") {
                        graphicsOn[i].localScale = checksOriginal * 1.25f;

                        if (Input.GetMouseButtonDown(0)) {
                            graphicsOn[i].renderer.material = Ychecked;
                            graphicsOff[i].renderer.material = Nchecked;
                            graphicsOptions[i] = true;

                            // Only indices 0 to 3 have effects. A higher index just updates its
                            // checkbox and graphicsOptions entry.
                            switch (i) {
                                case 0:
                                    GameObject.Find("MainCamera").GetComponent<Bloom>().enabled = true;
                                    GameObject.Find("MainCamera").GetComponent<ContrastEnhance>().enabled = true;
                                    break;
                                case 1:
                                    GameObject.Find("MainCamera").GetComponent<AntialiasingAsPostEffect>().enabled = true;
                                    break;
                                case 2:
                                    QualitySettings.shadowDistance = 32;
                                    break;
                                case 3:
                                    GameObject.Find("Player").GetComponent<controls>().shakeScreen = true;
                                    break;
                            }
                        }
                    }

                    if (hit.collider.name == (i + 1) + " Off") {
                        graphicsOff[i].localScale = checksOriginal * 1.25f;

                        if (Input.GetMouseButtonDown(0)) {
                            graphicsOn[i].renderer.material = Nchecked;
                            graphicsOff[i].renderer.material = Ychecked;
                            graphicsOptions[i] = false;

                            switch (i) {
                                case 0:
                                    GameObject.Find("MainCamera").GetComponent<Bloom>().enabled = false;
                                    GameObject.Find("MainCamera").GetComponent<ContrastEnhance>().enabled = false;
                                    break;
                                case 1:
                                    GameObject.Find("MainCamera").GetComponent<AntialiasingAsPostEffect>().enabled = false;
                                    break;
                                case 2:
                                    QualitySettings.shadowDistance = 0;
                                    break;
                                case 3:
                                    GameObject.Find("Player").GetComponent<controls>().shakeScreen = false;
                                    break;
                            }
                        }
                    }
                }

                // Starts the sensitivity drag in the slider == 3 branch.
                if (hit.collider.name == "1 Sensitivity") {
                    sensitivity.localScale = sensitivityOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        slider = 3;
                    }
                }

                // Toggling recomputes Y from the current slider position, so it always has the
                // same size as X with the opposite sign when inverted.
                if (hit.collider.name == "2 Invert") {
                    invert.localScale = invertOriginal * 1.25f;

                    if (Input.GetMouseButtonDown(0)) {
                        if (invertMouse) {
                            invert.renderer.material = Nchecked;
                            GameObject.Find("Player").GetComponent<controls>().sensitivityY = (sensitivity.localPosition.x + 2.2f) / 3.75f * 50;
                            invertMouse = false;
                        } else {
                            invert.renderer.material = Ychecked;
                            GameObject.Find("Player").GetComponent<controls>().sensitivityY = (sensitivity.localPosition.x + 2.2f) / 3.75f * -50;
                            invertMouse = true;
                        }
                    }
                }
            }
        } else {
            // Outside the menus time runs, but for the death freeze; the cursor is locked, and the
            // menu camera stops rendering.
            if (!startedDying) {
                Time.timeScale = 1;
            }
            Screen.lockCursor = true;
            camera.enabled = false;
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine. The first call plays this object's audio clip and sets a
    /// deadline 2.5 real seconds away. A call made while that is still running skips the setup and
    /// waits for the same deadline. A call while deadMenu is already true does nothing.
    /// </summary>
    public IEnumerator die() {
        if (!deadMenu) {
            if (!startedDying) {
                startedDying = true;
                audio.Play();
                pauseEndTime = Time.realtimeSinceStartup + 2.5f;

                // Waiting for the end of the frame means the finished frame is available for
                // ReadPixels.
                yield return new WaitForEndOfFrame();

                // The texture is resized to the screen size first, so the full-screen rectangle
                // fits into it at (0,0).
                screenshot.Resize(Screen.width, Screen.height);
                screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
                screenshot.Apply();

                // The Player is moved out of play first, and the death prefab is then spawned at
                // that new spot, (-100, -100, -100).
                GameObject.Find("Player").transform.position = new Vector3(-100, -100, -100);
                Instantiate(death, GameObject.Find("Player").transform.position, Quaternion.identity);
            }
            // Runs on every call, so a second die call also freezes time during the dying period.
            Time.timeScale = 0;

            // Time.realtimeSinceStartup ignores timeScale, so this loop still ends while time is
            // stopped. Frames keep running, and each yield waits one of them.
            while (Time.realtimeSinceStartup < pauseEndTime) {
                yield return 0;
            }

            Time.timeScale = 1;
            // Showing the death menu and clearing startedDying together hands control of timeScale
            // back to Update's menu branch.
            deadMenu = true;
            startedDying = false;
        }
    }

    /// <summary>
    /// Destroys every scene object whose name contains "(Clone)", which Instantiate appends to
    /// copies, and does it immediately so they are gone before the load starts. The next level is
    /// then loaded asynchronously, and the current scene keeps running until the load replaces it.
    /// </summary>
    void cleanAndLoad(string level) {
        GameObject[] allObjects = (GameObject[])FindSceneObjectsOfType(typeof(GameObject));

        foreach (GameObject o in allObjects) {
            if (o.name.Contains("(Clone)")) {
                DestroyImmediate(o);
            }
        }

        Application.LoadLevelAsync(level);
    }
}
