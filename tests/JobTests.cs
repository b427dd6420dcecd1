/*
 * Plays the game end to end, one behaviour per test. Every test starts with World.Start. It then
 * acts as a player would, through Engine clicks, drags, back presses and timed runs, or calls the
 * game's managers directly. It checks the scene, the engine's log lines, saved preferences and
 * component state. Engine.Log is cleared before steps whose lines must be told apart from earlier
 * ones, and every test ends with World.NoErrors.
 */
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job that the game offers, through the scene that the start builds.
/// </summary>
public class JobTests
{
    [Fact]
    public void Start_LoadsTheMainSceneWithThePlayerOnTheFirstTilesAndMusic()
    {
        World.Start();
        Assert.Null(Engine.Find(Scenes.Loading));
        Assert.True(World.Shown("Menu"));
        Assert.Equal(15, World.Count("GroundForest"));
        Assert.InRange(World.Player.transform.position.y, 0.99f, 1.01f);
        Assert.True(World.Logged("audio: play Theme"));

        // The GLoading is built inactive so that its m_NextLevel field is set before the component
        // becomes active.
        var loading = new GameObject("Loading");
        loading.SetActive(false);
        Scenes.Set(loading.AddComponent<GLoading>(), "m_NextLevel", "Nowhere");
        loading.SetActive(true);
        Engine.Frame();
        // The expected line carries the Error: prefix that Debug.LogError adds when it prints.
        Assert.True(World.Logged("Error: Scene 'Nowhere' not found"));
        World.NoErrors();
    }

    [Fact]
    public void Play_RunsTurnsOnATapAndRecyclesTilesUntilThePlayerFalls()
    {
        World.Start();
        World.Play();
        Engine.Run(1.9f);
        Assert.Equal(new Vector3(-15f, 25f, -25f), Object.FindObjectOfType<CinemachineOrbitalTransposer>().m_FollowOffset);
        var player = World.Player.transform;
        Assert.InRange(player.position.z, 16f, 20f);
        Assert.Contains(Engine.FindAll("GroundForest"), g => g.transform.position.x > 1f);

        var turn = new GameObject("Turn");
        turn.SetActive(false);
        World.Player.cubeOnTurning = turn;
        // The log is cleared so the haptic check below sees only lines logged after the tap.
        Engine.Log.Clear();
        Engine.Click("Tap");
        Engine.Run(0.3f);
        Assert.Equal(1, World.Players.score);
        Assert.Equal(1, World.Count("Turn"));
        Assert.True(World.Logged("haptic LightImpact"));
        // After the turn the player moves along x, so x past 2 after the 0.3 run shows that the
        // turn happened.
        Assert.True(player.position.x > 2f);

        Engine.Run(2f);
        Assert.True(World.Shown("Continue"));
        World.NoErrors();
    }

    [Fact]
    public void Skins_EachRunsWithItsOwnEffects()
    {
        World.Start();
        // Holds one trail count per skin index, 0 to 18, so the skins can be compared once the
        // loop is done.
        var trails = new int[19];
        for (int i = 0; i < 19; i++)
        {
            World.Players.SetSkin(i);
            Object.FindObjectOfType<GStateManager>().Load("Menu");
            Engine.Run(0.5f);
            World.Play();
            Engine.Run(1f);
            // Skin index i maps to the class Player followed by i + 1 in two digits: i = 0 gives
            // Player01, and i = 13 gives Player14.
            Assert.Equal(string.Format("Player{0:00}", i + 1), World.Player.GetType().Name);
            trails[i] = World.Count("Trail");
            Engine.Click("Tap");
            // Only skin 13 spawns Note objects on a tap, two of them, and only skin 14 spawns a
            // Heart.
            Assert.Equal(i == 13 ? 2 : 0, World.Count("Note"));
            Assert.Equal(i == 14 ? 1 : 0, World.Count("Heart"));
            World.Die();
            // These are the pieces each skin leaves on death, by index: 5 for most, none for 13,
            // 10 for 16, and 15 for 15, 17 and 18. Skin 13 leaves 15 RigNote objects instead.
            int[] pieces = { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 0, 5, 15, 10, 15, 15 };
            Assert.Equal(pieces[i], World.Count("Piece"));
            Assert.Equal(i == 13 ? 15 : 0, World.Count("RigNote"));
        }
        // Skin 10 must leave at least one trail but no more than two thirds of skin 0's count,
        // using integer division: if skin 0 leaves 30, the bound is 20.
        Assert.InRange(trails[10], 1, trails[0] * 2 / 3);
        Assert.Equal(0, trails[15] + trails[17] + trails[18]);
        World.NoErrors();
    }

    [Fact]
    public void Gem_TouchedAddsOneWithItsSoundAndBurst()
    {
        World.Start();
        World.Play();
        var gem = GPoolManager.instance.Spawn(Object.FindObjectOfType<AutoMap>().gem);
        // The gem is placed 3 units along world forward from the player, so the run reaches it
        // within the 0.6 that follows.
        gem.transform.position = World.Player.transform.position + Vector3.forward * 3;
        Engine.Run(0.6f);
        Assert.Equal(1, World.Players.gem);
        Assert.True(World.Logged("audio: sound Gem"));
        Assert.Equal(5, World.Count("GemPiece"));
        Assert.False(gem.activeSelf);
        World.NoErrors();
    }

    [Fact]
    public void Labels_FollowScoreBestAndGems()
    {
        World.Start();
        var best = World.Get<Text>("Best");
        Assert.Equal("BEST 0", best.text);
        World.Players.IncreaseScore(1);
        // While the unsaved score is above the saved best, the label reads NEW BEST. After Save
        // and a reset score, it shows the saved best plainly.
        Assert.Equal("NEW BEST 1", best.text);
        World.Players.Save();
        World.Players.score = 0;
        Assert.Equal("BEST 1", best.text);
        World.Players.IncreaseGem(2);
        Assert.Equal("2 gems", World.Get<Text>("Gems").text);

        World.Play();
        var score = World.Get<Text>("Score");
        World.Players.IncreaseScore(1);
        Engine.Run(0.4f);
        Assert.Equal(Color.white, score.color);
        World.Players.IncreaseScore(1);
        Engine.Run(0.4f);
        Assert.Equal("2", score.text);
        Assert.Equal(new Color(1f, 0.8f, 0f), score.color);
        World.NoErrors();
    }

    [Fact]
    public void Continue_VideoRevivesThePlayerOncePerRunWhileTheCountdownWaits()
    {
        World.Start();
        World.Play();
        World.Die();
        Assert.True(World.Shown("Continue"));
        Engine.Run(4f);
        Engine.Click("WatchVideo");
        Engine.Run(1.9f);
        // 1.9 after the click the Continue screen is still up; 0.3 later, at 2.2, it has moved to
        // TouchToStart.
        Assert.True(World.Shown("Continue"));
        Engine.Run(0.3f);
        Assert.True(World.Shown("TouchToStart"));
        var player = World.Player.transform;
        float z = player.position.z;
        Engine.Run(0.5f);
        // The revived player stays still until the tap.
        Assert.Equal(z, player.position.z);

        Engine.Click("Tap");
        Engine.Run(0.5f);
        Assert.True(World.Shown("Game"));
        // Progress may show on either axis, because the path can turn onto x.
        Assert.True(player.position.z > z + 3f || player.position.x > 3f);
        // A second death in the same run goes straight to End, so the revive is offered only once
        // per run.
        World.Die();
        Assert.True(World.Shown("End"));
        World.NoErrors();
    }

    [Fact]
    public void End_SavesTheBestCountsDeathsAndShowsInterstitialsOnSchedule()
    {
        World.Start();
        // There are six runs, each scoring its own number, so the saved best rises from 1 to 6 and
        // the death count matches the loop counter.
        for (int death = 1; death <= 6; death++)
        {
            // Clearing the log each time means the interstitial check sees only this run's lines.
            Engine.Log.Clear();
            World.Play();
            World.Players.IncreaseScore(death);
            World.Die();
            Engine.Click("NoThanks");
            Assert.True(World.Shown("End"));
            Assert.Equal(death, GTracker.deadCount);
            Assert.Equal(death, PlayerPrefs.GetInt("Best"));
            // The interstitial is logged only on deaths 3 and 6.
            Assert.Equal(death == 3 || death == 6, World.Logged("ads: interstitial shown"));
            Engine.Click("Replay");
            Assert.True(World.Shown("Menu"));
            Assert.Equal(0, World.Players.score);
        }
        World.NoErrors();
    }

    [Fact]
    public void Share_ShowsTheCaptureAndHandsItOnAsAPng()
    {
        World.Start();
        World.Play();
        World.Die();
        var shot = GSocialManager.instance.screenshotTexture;
        // 1920 is Screen.height's default here, since the capture is a blank texture the size of
        // the screen.
        Assert.Equal(1920, shot.height);
        Engine.Click("NoThanks");
        Engine.Click("Share");
        Assert.Same(shot, World.Get<RawImage>("Screenshot").texture);
        var url = Engine.Log.Last(l => l.StartsWith("open URL file://"));
        var png = File.ReadAllBytes(url.Substring("open URL file://".Length));
        // Only the first four bytes, the PNG signature, are checked.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4).ToArray());

        // Back closes the share view: the Share component is gone and End shows again.
        Engine.Back();
        Assert.Null(Object.FindObjectOfType<Share>());
        Assert.True(World.Shown("End"));
        World.NoErrors();
    }

    [Fact]
    public void Pause_ResumeCountsDownThenTheGameGoesOn()
    {
        World.Start();
        World.Play();
        World.Die();
        Engine.Click("WatchVideo");
        // 2.2 is the 1.9 plus 0.3 after which the continue test sees TouchToStart, so Back is
        // pressed while the revive waits for its tap.
        Engine.Run(2.2f);
        Engine.Back();
        Assert.True(World.Shown("Pause"));
        Engine.Click("Resume");
        // 2.8 after Resume the Resume countdown still shows; 0.8 later the game has resumed and
        // the player has moved.
        Engine.Run(2.8f);
        Assert.True(World.Shown("Resume"));
        var player = World.Player.transform;
        float z = player.position.z;
        Engine.Run(0.8f);
        Assert.True(World.Shown("Game"));
        Assert.True(player.position.z > z + 1f || player.position.x > 1f);
        World.NoErrors();
    }

    [Fact]
    public void Store_BuysAndSelectsASkin()
    {
        World.Start();
        // One gem is exactly the price of skin 1, shown as 1, so buying it leaves 0.
        World.Players.IncreaseGem(1);
        Engine.Click("Store");
        // The store sets the main camera's culling mask to 0, and leaving it restores -1, which is
        // every layer.
        Assert.Equal(0, Camera.main.cullingMask);
        Assert.True(World.Shown("Select"));
        Assert.False(World.Shown("Buy") || World.Shown("Left"));

        Engine.Click("Right");
        Engine.Run(0.5f);
        var gameMgr = GameManager.instance;
        var cell = World.Get<GCarouselView>("Carousel").GetPlayerByID(1);
        var model = cell.player.GetComponentInChildren<MeshRenderer>();
        // sharedMaterial is read rather than material, because the material getter would replace
        // the renderer's material with a copy and Assert.Same would then fail.
        Assert.Same(gameMgr.lockMaterial, model.sharedMaterial);
        Assert.Equal("1", World.Get<Text>("Price").text);
        Assert.True(World.Get<GButton>("Buy").interactable);
        Engine.Click("Buy");
        Assert.Equal(0, World.Players.gem);
        Assert.True(World.Shown("Select"));
        Assert.Same(gameMgr.unlockMaterial, model.sharedMaterial);

        // Dragging by -300 moves to the next skin, priced 2, which 0 gems cannot buy; dragging by
        // 300 returns to the bought skin.
        Engine.Drag("Carousel", -300f);
        Assert.Equal("2", World.Get<Text>("Price").text);
        Assert.False(World.Get<GButton>("Buy").interactable);
        Engine.Drag("Carousel", 300f);
        Engine.Click("Select");
        Assert.True(World.Shown("Menu"));
        Assert.Equal(-1, Camera.main.cullingMask);
        // The bought skin at index 1 gives Player02, which matches the i + 1 naming in the skins
        // test.
        Assert.IsType<Player02>(World.Player);
        World.NoErrors();
    }

    [Fact]
    public void Settings_MuteVibrateAndRemoveAds()
    {
        World.Start();
        Engine.Click("Settings");
        Assert.False(World.Shown("Restore"));
        Engine.Click("Mute");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(World.Shown("SoundOff") && !World.Shown("SoundOn"));
        Engine.Click("Vibrate");
        // With the default of 1, an unset key would read as on, so 0 shows the click stored the
        // setting as off.
        Assert.Equal(0, PlayerPrefs.GetInt("Vibrate", 1));
        Assert.True(World.Shown("VibrateOff") && !World.Shown("VibrateOn"));
        Engine.Click("RemoveAds");
        Assert.True(World.Logged("billing: remove_ads not paid"));
        Assert.False(GAdManager.instance.isRemoveAd);

        Engine.Log.Clear();
        // The purchase-complete event is invoked directly with an empty Product, so the paid path
        // runs without the billing refusal above.
        World.Get<IAPButton>("RemoveAds").onPurchaseComplete.Invoke(new Product());
        Assert.True(GAdManager.instance.isRemoveAd);
        Assert.True(World.Logged("ads: banner hidden"));

        // Saved: the next launch keeps them.
        AudioListener.volume = 1f;
        // Volume is set back to 1 first, so reading 0 after the reload shows the mute came from
        // the saved setting, which PlayerPrefs keeps in memory for the whole run.
        Engine.LoadScene(Scenes.Main);
        Engine.Run(0.2f);
        Engine.Click("Settings");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(World.Shown("SoundOff") && World.Shown("VibrateOff"));
        World.NoErrors();
    }

    [Fact]
    public void Ads_BannerLoadsHiddenAndShowsOnTheMenuUnlessRemoved()
    {
        World.Start();
        var log = Engine.Log;
        int loaded = log.IndexOf("ads: banner Banner loaded");
        // IndexOf gives -1 for a missing line, so checking loaded >= 0 keeps a missing load line
        // from passing the ordering.
        Assert.True(loaded >= 0 && loaded < log.IndexOf("ads: banner hidden") && log.IndexOf("ads: banner hidden") < log.IndexOf("ads: banner shown"));

        // With ads removed, loading Menu again must not show the banner.
        GAdManager.instance.isRemoveAd = true;
        log.Clear();
        Object.FindObjectOfType<GStateManager>().Load("Menu");
        Assert.False(World.Logged("banner shown"));
        World.NoErrors();
    }

    [Fact]
    public void ButtonSound_PlaysItsEntryWithALightHaptic()
    {
        World.Start();
        Engine.Click("Play");
        int sound = Engine.Log.IndexOf("audio: sound UIConfirm at volume 1");
        Assert.True(sound >= 0);
        // The haptic line must come directly after the sound line.
        Assert.Equal("haptic LightImpact", Engine.Log[sound + 1]);
        World.NoErrors();
    }

    [Fact]
    public void Music_ChainMovesOnWhenAClipEndsWithACrossFade()
    {
        World.Start();
        Assert.True(World.Logged("audio: play Theme1"));
        Assert.False(World.Logged("audio: play Theme2"));
        var first = World.Get<AudioSource>("First");
        var second = World.Get<AudioSource>("Second");
        Engine.Run(0.1f);
        Assert.Equal(1f, first.volume);
        Engine.Log.Clear();
        Engine.Run(20.2f);
        Assert.True(World.Logged("audio: play Theme2"));
        Assert.Equal(1f, second.volume);
        Assert.False(first.isPlaying);
        World.NoErrors();
    }

    [Fact]
    public void RateAndVisit_OpenTheirLinks()
    {
        World.Start();
        Engine.Click("Rate");
        Assert.True(GTracker.pressRateButton);
        // The store link is built from Application.identifier.
        Assert.True(World.Logged("open URL market://details?id=" + Application.identifier));
        Engine.Click("Visit");
        Assert.True(World.Logged("open URL https://www.facebook.com/tilerunner"));
        World.NoErrors();
    }

    [Fact]
    public void Social_SignsInReportsTheBestAndShowsTheLeaderboard()
    {
        World.Start();
        Assert.True(World.Logged("social: signed in"));
        World.Play();
        World.Players.IncreaseScore(7);
        World.Die();
        Engine.Click("NoThanks");
        // The best is reported to the board leaderboard-best. ShowLeaderboardUI then prints each
        // board and score, highest first, inside brackets.
        Assert.True(World.Logged("social: score 7 reported to leaderboard-best"));
        Engine.Click("Replay");
        Engine.Click("Leaderboard");
        Assert.True(World.Logged("social: leaderboard [leaderboard-best 7]"));
        World.NoErrors();
    }

    [Fact]
    public void Exit_BackOpensItAndYesQuits()
    {
        World.Start();
        Engine.Back();
        Assert.True(World.Shown("Exit"));
        Engine.Click("No");
        Assert.False(World.Shown("Exit"));
        Engine.Back();
        Engine.Click("Yes");
        Assert.True(Engine.HasQuit);
        World.NoErrors();
    }

    [Fact]
    public void MenuElements_FollowFirstLaunchAndNewUser()
    {
        World.Start();
        // The tutorial shows on the first launch; after one finished run and a replay, the menu
        // shows WelcomeBack instead.
        Assert.True(World.Shown("Tutorial"));
        Assert.False(World.Shown("WelcomeBack"));
        World.Play();
        World.Die();
        Engine.Click("NoThanks");
        Engine.Click("Replay");
        Assert.False(World.Shown("Tutorial"));
        Assert.True(World.Shown("WelcomeBack"));
        World.NoErrors();
    }

    [Fact]
    public void DebugDisplay_DrawsOnceEnabled()
    {
        World.Start();
        Assert.Empty(GUI.labels);
        World.Get<GFPSCounter>("Debug").enabled = true;
        World.Get<GVersionLogger>("Debug").enabled = true;
        Engine.Run(0.5f);
        Assert.Contains(GUI.labels, l => l.EndsWith("fps)"));
        // 1.0 is Application.version here, and the frame-rate label ends in fps).
        Assert.Contains("1.0", GUI.labels);
        World.NoErrors();
    }

    [Fact]
    public void PooledLeftovers_ExpireButObstaclesWaitWhileTheRunIsOver()
    {
        World.Start();
        var map = Object.FindObjectOfType<AutoMap>().maps[0];
        // The first obstacle is placed before any run and the second during one. Only the second
        // leaves a DecorationForest, checked 6.5 after the death, since obstacles wait while the
        // run is over.
        map.PutObstacle(new Vector3(10, 0, 0), Vector3.zero);
        Engine.Run(5.5f);
        Assert.Equal(0, World.Count("DecorationForest"));

        World.Play();
        map.PutObstacle(new Vector3(10, 0, 0), Vector3.zero);
        World.Die();
        Assert.Equal(5, World.Count("Piece"));
        Engine.Run(2.5f);
        // The 5 death pieces expire within 2.5.
        Assert.Equal(0, World.Count("Piece"));
        Engine.Run(4f);
        Assert.Equal(1, World.Count("DecorationForest"));

        var prefab = new GameObject("Sound");
        prefab.SetActive(false);
        // 22050 samples at 44100 Hz make a clip of 0.5, so the pooled sound is still active at 0.4
        // and inactive by 0.6.
        prefab.AddComponent<AudioSource>().clip = AudioClip.Create("Pop", 22050, 1, 44100, false);
        prefab.AddComponent<Sound>();
        var sound = GPoolManager.instance.Spawn(prefab);
        sound.GetComponent<AudioSource>().Play();
        Engine.Run(0.4f);
        Assert.True(sound.activeSelf);
        Engine.Run(0.2f);
        Assert.False(sound.activeSelf);
        World.NoErrors();
    }

    [Fact]
    public void SmallComponents_IconPreviewAndHideableObject()
    {
        World.Start();
        var icons = new GameObject("Icons");
        // The object is built inactive so that icons is set before the component becomes active.
        icons.SetActive(false);
        var sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        icons.AddComponent<IconPreview>().icons = sprites;
        icons.SetActive(true);
        var images = icons.GetComponentsInChildren<Image>();
        Assert.Equal(3, images.Length);
        // The children are named icon plus their index, and each has a RectTransform and the
        // matching sprite.
        Assert.Equal("icon2", images[2].name);
        Assert.IsType<RectTransform>(images[2].transform);
        Assert.Same(sprites[2], images[2].sprite);

        var hideable = new GameObject("Hideable").AddComponent<HideableObject>();
        // Hide deactivates the object itself.
        hideable.Hide();
        Assert.False(hideable.gameObject.activeSelf);
        World.NoErrors();
    }
}
