/*
 * Covers the menu, settings, mouse look, pause, loading, intro, death-screen, ending and credits
 * scripts. Each fact spawns a script on a fresh host and advances game time with To or Host.Run.
 * It then checks the scene loaded, cursor and audio state, and the objects the script toggles.
 * LoadsAt brackets each load with a null scene 0.1 s before and the named scene 0.1 s after.
 * GameOver holds the checks shared by the three death screens.
 */
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void Job01_NoticesMoveOnAfterTheirTimeOrAtAnyKey()
    {
        Host.Spawn<NoticeToReco>();
        // NoticeToReco loads Recommend between 5.4 and 5.6 s; RecoToMenu loads Main_Menu between
        // 6.9 and 7.1 s.
        LoadsAt(5.5f, "Recommend");
        Fresh();
        Host.Spawn<RecoToMenu>();
        LoadsAt(7, "Main_Menu");
        Fresh();
        Host.Spawn<NoticeToReco>();
        // A frame before the press lets the script start. Then any key, W for the notice and Space
        // for the recommendation, loads the next scene within one frame.
        Host.Frame();
        Host.Press(KeyCode.W);
        Host.Frame();
        Assert.Equal("Recommend", Host.Scene);
        Fresh();
        Host.Spawn<RecoToMenu>();
        Host.Frame();
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal("Main_Menu", Host.Scene);
    }

    [Fact]
    public void Job02_MainMenuSwapsPanelsAndStartsTheGame()
    {
        MainMenu menu = Host.Spawn<MainMenu>();
        // A known starting volume of 1: half a second after StartGame the music must be near 0.5.
        menu.musicVol = 1;
        // The cursor is locked and hidden first, so the first frame has to free it.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        Host.Frame();
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        // Options hides all five main-menu items and shows back and settings; Back restores them.
        menu.Options();
        Assert.All(new[] { menu.play, menu.opt, menu.creds, menu.exit, menu.logo }, o => Assert.False(o.active));
        Assert.True(menu.back.active && menu.settings.active);
        menu.Back();
        Assert.All(new[] { menu.play, menu.opt, menu.creds, menu.exit, menu.logo }, o => Assert.True(o.active));
        Assert.False(menu.back.active || menu.settings.active || menu.credits.active);
        menu.Credits();
        Assert.True(menu.credits.active && menu.back.active && !menu.play.active && !menu.logo.active);
        menu.Quit();
        Assert.True(Application.quitRequested);

        // clickblock is hidden so that StartGame's raising of it can be seen.
        menu.clickblock.SetActive(false);
        menu.StartGame();
        Assert.Contains("fadein", menu.blackfade.triggers);
        Assert.True(menu.clickblock.active);
        Assert.False(Cursor.visible);
        To(0.5f);
        Assert.InRange(menu.music.volume, 0.45f, 0.55f);
        LoadsAt(3, "[0]Intro");

        Fresh();
        Host.Spawn<MainMenu>();
        // Holding J and T loads nothing; with K also held, the dance scene loads.
        Host.Hold(KeyCode.J);
        Host.Hold(KeyCode.T);
        Host.Frame();
        Assert.Null(Host.Scene);
        Host.Hold(KeyCode.K);
        Host.Frame();
        Assert.Equal("dance", Host.Scene);
    }

    [Fact]
    public void Job03_SettingsLoadAndStoreVolumeAndGraphics()
    {
        Settings settings = Host.Spawn<Settings>();
        // Spawning alone has already set the 60 frames per second target.
        Assert.Equal(60, Application.targetFrameRate);
        // The actual screen and vsync are off while the vsync toggle is on, so the first frame
        // must copy the current state into both toggles.
        Screen.fullScreen = false;
        QualitySettings.vSyncCount = 0;
        settings.vsyncTog.isOn = true;
        Host.Frame();
        Assert.False(settings.fullscreenTog.isOn || settings.vsyncTog.isOn);
        // On this first run the stored volume, the slider and the listener all read 1.
        Assert.Equal(1, PlayerPrefs.GetFloat("VolumeValue"));
        Assert.Equal(1, settings.volumeSlider.value);
        Assert.Equal(1, AudioListener.volume);

        settings.volumeSlider.value = 0.3f;
        settings.SaveVolume();
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("VolumeValue"));
        Assert.Equal(0.3f, AudioListener.volume);
        // With both toggles on, ApplyGraphics turns on full screen and sets a vsync count of 1;
        // with vsync off, the count is 0.
        settings.fullscreenTog.isOn = true;
        settings.vsyncTog.isOn = true;
        settings.ApplyGraphics();
        Assert.True(Screen.fullScreen);
        Assert.Equal(1, QualitySettings.vSyncCount);
        settings.vsyncTog.isOn = false;
        settings.ApplyGraphics();
        Assert.Equal(0, QualitySettings.vSyncCount);
        settings.SetQuality(2);
        Assert.Equal(2, QualitySettings.GetQualityLevel());

        // A stored volume is loaded, not replaced by the first run's 1.
        Settings again = Host.Spawn<Settings>();
        Host.Frame();
        // The second Settings reads the 0.3 saved above.
        Assert.Equal(0.3f, again.volumeSlider.value);
    }

    [Fact]
    public void Job04_MouseLookTurnsPitchWithinLimitsAndBodyYaw()
    {
        MouseLook look = Host.Spawn<MouseLook>();
        // A Sensitivity of 10 is stored as SensValue and shown on the slider, which gives the
        // factor 10 × 10 used in the rotation checks below.
        look.Sensitivity = 10;
        Host.Frame();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.Equal(10, PlayerPrefs.GetFloat("SensValue"));
        Assert.Equal(10, look.SensSlider.value);

        // 1 × slider 10 × Sensitivity 10 × 0.1 s = 10 degrees.
        Host.SetAxis("Mouse Y", 1);
        Host.Frame(0.1f);
        Facing(Quaternion.Euler(-10, 0, 0), look.transform.localRotation);
        // A pull of −100 for 1 s goes far past the limit, so the pitch stops at 65 degrees.
        Host.SetAxis("Mouse Y", -100);
        Host.Frame(1);
        Facing(Quaternion.Euler(65, 0, 0), look.transform.localRotation);
        // The opposite pull stops the pitch at −75 degrees.
        Host.SetAxis("Mouse Y", 100);
        Host.Frame(1);
        Facing(Quaternion.Euler(-75, 0, 0), look.transform.localRotation);
        Host.SetAxis("Mouse Y", 0);
        // Mouse X turns the body rather than the camera: 1 × 10 × 10 × 0.1 = 10 degrees of yaw.
        Host.SetAxis("Mouse X", 1);
        Host.Frame(0.1f);
        Facing(Quaternion.Euler(0, 10, 0), look.playerBody.rotation);

        // SaveSens stores the slider value and copies it into mouseSensitivity.
        look.SensSlider.value = 4;
        look.SaveSens();
        Assert.Equal(4, PlayerPrefs.GetFloat("SensValue"));
        Assert.Equal(4, look.mouseSensitivity);
    }

    [Fact]
    public void Job05_PauseStopsTimeAndKeysUntilResumedOrQuit()
    {
        Pause pause = Host.Spawn<Pause>();
        // The blocker starts off; once it is on, Escape must not pause, as checked below.
        pause.pauseBlocker.SetActive(false);
        // The door, flashlight and loading menu are spawned so the pause can be shown to freeze
        // their input and timer.
        Door_A door = Host.Spawn<Door_A>();
        Host.Spawn<Flashlight>();
        Host.Spawn<loadingMenu>();
        Host.Frame();
        Host.Enter(cam, door.gameObject);
        Host.Run(0.1f);
        Assert.False(pause.pauseMenu.active);

        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(pause.pauseMenu.active && Pause.isPaused && Cursor.visible && AudioListener.pause);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // While paused, E at the door and F do nothing, and 3 s passes without the loading menu's
        // 2 s load.
        Host.Press(KeyCode.E);
        Host.Frame();
        Host.Press(KeyCode.F);
        Host.Run(3);
        Assert.Empty(door.door.triggers);
        Assert.False(Flashlight.light);
        Assert.Null(Host.Scene);

        // A second Escape undoes every part of the pause.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(pause.pauseMenu.active || Pause.isPaused || Cursor.visible || AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        pause.pauseBlocker.SetActive(true);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(Pause.isPaused);

        // Quitting from a paused state resets the pause, the audio and the time scale before
        // loading Loading(1).
        pause.PauseGame();
        pause.Quit();
        Assert.False(Pause.isPaused || AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Loading(1)", Host.Scene);
    }

    [Fact]
    public void Job06_LoadingScreensHideTheCursorAndLoadTheirScene()
    {
        Host.Spawn<loadingMenu>();
        // Main_Menu loads at 2 s, and the cursor is left hidden.
        LoadsAt(2, "Main_Menu");
        Assert.False(Cursor.visible);
        Fresh();
        Host.Spawn<loadDeepStart>();
        LoadsAt(5, "[2]Deep");
        Assert.False(Cursor.visible);
        Fresh();
        Host.Spawn<loadValve>();
        LoadsAt(5, "[2]Valve");
        Fresh();
        Host.Spawn<loadVent>();
        LoadsAt(5, "[2]Vent");
        // TestStart loads Test only when Test is called, with no timer involved.
        Host.Spawn<TestStart>().Test();
        Assert.Equal("Test", Host.Scene);
    }

    [Fact]
    public void Job07_IntroRunsItsTimelineOrSkipsOnSpace()
    {
        Intro intro = Host.Spawn<Intro>();
        // Non-empty texts let the check below see the first frame clear all four.
        intro.objective.text = intro.underobjective.text = intro.infoText.text = intro.itemText.text = "text";
        Hidden(intro.jeff, intro.black, intro.dialogue);
        Host.Frame();
        Assert.All(new[] { intro.objective, intro.underobjective, intro.infoText, intro.itemText }, t => Assert.Equal("", t.text));
        // Timeline windows: intense music starts between 10.9 and 11.1 s, Jeff appears between
        // 13.4 and 13.6 s, and the black screen replaces ambience and light by 16.1 s.
        To(10.9f);
        Assert.False(intro.intense.isPlaying);
        To(11.1f);
        Assert.True(intro.intense.isPlaying);
        To(13.4f);
        Assert.False(intro.jeff.active);
        To(13.6f);
        Assert.True(intro.jeff.active);
        To(16.1f);
        Assert.True(intro.black.active);
        Assert.False(intro.amb.active || intro.light.active || intro.intense.isPlaying);
        // The dialogue appears between 18.9 and 19.1 s, and the tutorial loads at 43 s.
        To(18.9f);
        Assert.False(intro.dialogue.active);
        To(19.1f);
        Assert.True(intro.dialogue.active);
        LoadsAt(43, "[1]Tutorial");

        Fresh();
        Host.Spawn<Intro>();
        Host.Frame();
        // Space skips straight to the tutorial within one frame.
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal("[1]Tutorial", Host.Scene);
    }

    /// <summary>
    /// The game-over screen, hidden until the given second, is up 2 s later: blood plays, the fear
    /// track has faded at 0.05 per second from 0.3, the flash is set and the cursor is free.
    /// </summary>
    void GameOver(float at, GameObject gameover, GameObject redFlash, AudioSource blood, AudioSource fear, Animator bloodAnim)
    {
        Hidden(gameover, redFlash);
        To(at - 0.1f);
        Assert.False(gameover.active);
        To(at + 2);
        Assert.True(gameover.active && redFlash.active && blood.isPlaying);
        // 0.3 − 2 × 0.05 = 0.2, checked to within ±0.02.
        Assert.InRange(fear.volume, 0.18f, 0.22f);
        Assert.Contains("flash", bloodAnim.triggers);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void Job08_DeathScreensRunToGameOverAndOfferRetryAndMenu()
    {
        jumpscare1 first = Host.Spawn<jumpscare1>();
        // The three screens differ only in when the game-over appears and in the scene Retry
        // loads.
        GameOver(5.95f, first.gameover, first.redFlash, first.blood, first.fear, first.bloodAnim);
        first.Retry();
        Assert.Equal("Loading(2)", Host.Scene);
        // Menu goes to Loading(1), as Pause.Quit does.
        first.Menu();
        Assert.Equal("Loading(1)", Host.Scene);

        Fresh();
        jumpscare2 second = Host.Spawn<jumpscare2>();
        GameOver(1.73f, second.gameover, second.redFlash, second.blood, second.fear, second.bloodAnim);
        second.Retry();
        Assert.Equal("Loading(4)", Host.Scene);

        Fresh();
        jumpscare3 third = Host.Spawn<jumpscare3>();
        GameOver(1.2f, third.gameover, third.redFlash, third.blood, third.fear, third.bloodAnim);
        third.Retry();
        Assert.Equal("Loading(3)", Host.Scene);
    }

    [Fact]
    public void Job09_EndingOpenEyesCreditsAndPostCreditsRunTheirTimelines()
    {
        Ending ending = Host.Spawn<Ending>();
        Hidden(ending.jeff, ending.blackscreen, ending.parents, ending.blink, ending.jeffBed, ending.doorOpened);
        // An agent is put on the hidden jeff so he can be driven toward the target at x 10; by 10
        // s he has covered 2 to 4 along x.
        ending.ai = ending.jeff.AddComponent<UnityEngine.AI.NavMeshAgent>();
        ending.target.position = new Vector3(10, 0, 0);
        To(9.1f);
        Assert.True(ending.jeff.active);
        To(10);
        Assert.InRange(ending.jeff.transform.position.x, 2, 4);
        // Audio is paused from between 14.4 and 14.6 s until between 21.9 and 22.1 s, while the
        // black screen is up.
        To(14.4f);
        Assert.False(AudioListener.pause);
        To(14.6f);
        Assert.True(AudioListener.pause && ending.blackscreen.active);
        To(21.9f);
        Assert.True(AudioListener.pause);
        To(22.1f);
        Assert.False(AudioListener.pause);
        Assert.True(ending.parents.active);
        To(25.6f);
        Assert.True(ending.shock.isPlaying);
        To(38.1f);
        Assert.True(ending.blink.active);
        // By 40.1 s the camera shakes and the bed and door objects swap. The sit-on-bed sound
        // starts between 40.1 and 41.1 s.
        To(40.1f);
        Assert.Contains("shake", ending.cutsceneCam.triggers);
        Assert.True(ending.jeffBed.active && ending.doorOpened.active && !ending.doorClosed.active);
        Assert.False(ending.sitBed.isPlaying);
        To(41.1f);
        Assert.True(ending.sitBed.isPlaying);

        Fresh();
        openEyes eyes = Host.Spawn<openEyes>();
        // The gotosleep pan is about −0.5 at 13 s and fully left at 15 s; Credits loads at 22 s.
        To(13);
        Assert.True(eyes.gotosleep.isPlaying);
        Assert.InRange(eyes.gotosleep.panStereo, -0.6f, -0.4f);
        To(15);
        Assert.Equal(-1, eyes.gotosleep.panStereo);
        LoadsAt(22, "Credits");

        Fresh();
        credits roll = Host.Spawn<credits>();
        // The music holds 0.3 until 32.9 s, drops to between 0.1 and 0.2 by 35 s, and the
        // after-credits scene loads at 36 s.
        To(32.9f);
        Assert.Equal(0.3f, roll.music.volume, 3);
        To(35);
        Assert.InRange(roll.music.volume, 0.1f, 0.2f);
        LoadsAt(36, "[4]AfterCredits");

        Fresh();
        postCredits post = Host.Spawn<postCredits>();
        To(13.1f);
        Assert.True(post.paper.isPlaying);
        To(32.1f);
        Assert.True(post.grassStep1.isPlaying && post.grassStep2.isPlaying && post.grassStep3.isPlaying);
        LoadsAt(36, "Main_Menu");
    }

    [Fact]
    public void Job10_TranslucentLightingFadeSetsTheShaderGlobal()
    {
        // With arguments 10 and 0.25, the global vector holds x = 81 and y = 40.5, which is half
        // of x.
        CTI.CTI_Utils.SetTranslucentLightingFade(10, 0.25f);
        Vector4 fade = Shader.GetGlobalVector("_CTI_TransFade");
        Assert.Equal(81, fade.x, 3);
        Assert.Equal(40.5f, fade.y, 3);
    }
}
