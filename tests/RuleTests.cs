/*
 * Exercises the game's rules through the test harness. Each test first calls World.Start to reset
 * the engine and load the loading scene afresh. It then drives the program with simulated clicks,
 * drags and elapsed time from Engine, and checks what is shown, logged or saved. The tests share
 * static state (static instances, PlayerPrefs, the GTracker flags), so each one starts with
 * World.Start and test parallelization is turned off for the assembly. The regions cover the
 * framework pieces, a run, the continue screen and ads, and background music.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    #region Framework
    /// <summary>
    /// Despawn deactivates an instance, and the next Spawn of the same prefab hands that instance
    /// back active; an instance still in use forces a new one. After DespawnEverything both are
    /// free, so two spawns again give two distinct objects.
    /// </summary>
    [Fact]
    public void Pool_ReusesAFreeInstanceNamedAsThePrefab()
    {
        World.Start();
        var prefab = new GameObject("Cube");
        var pool = GPoolManager.instance;
        var a = pool.Spawn(prefab);
        var b = pool.Spawn(prefab);
        Assert.NotSame(a, b);
        // The spawned copy keeps the prefab's exact name.
        Assert.Equal("Cube", a.name);
        pool.Despawn(a);
        Assert.False(a.activeSelf);
        Assert.Same(a, pool.Spawn(prefab));
        Assert.True(a.activeInHierarchy);
        pool.DespawnEverything();
        Assert.False(a.activeSelf || b.activeSelf);
        Assert.NotSame(pool.Spawn(prefab), pool.Spawn(prefab));
    }

    [Fact]
    public void Gems_AreSpentOnlyWhenThereAreEnough()
    {
        World.Start();
        var players = World.Players;
        players.IncreaseGem(10);
        int success = 0, fail = 0;
        // Asking for 15 with only 10 runs the failure callback once and leaves the balance at 10;
        // spending exactly 10 then succeeds and brings it to 0.
        players.ConsumeGem(15, () => success++, () => fail++);
        Assert.Equal(new[] { 0, 1, 10 }, new[] { success, fail, players.gem });
        players.ConsumeGem(10, () => success++, () => fail++);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { success, fail, players.gem });
        // A failing spend with null callbacks must not throw, and the zero balance must already be
        // stored under the Gem key.
        players.ConsumeGem(1, null, null);
        Assert.Equal(0, PlayerPrefs.GetInt("Gem"));
    }

    [Fact]
    public void Skins_FirstIsFreeOthersUnlockAndTheSelectedOneIsKept()
    {
        World.Start();
        var players = World.Players;
        // Skin 0 is available from the start, while skin 5 is locked and priced at 5.
        Assert.True(players.SkinAvaiable(0));
        Assert.False(players.SkinAvaiable(5));
        Assert.Equal(5, players.GetSkinPrice(5));
        players.UnlockSkin(5);
        players.SetSkin(5);

        // Reloading the main scene must restore the chosen skin and its unlocked state from
        // storage, and spawn Player06 for skin 5.
        Engine.LoadScene(Scenes.Main);
        Engine.Run(0.2f);
        Assert.Equal(5, World.Players.skin);
        Assert.True(World.Players.SkinAvaiable(5));
        Assert.IsType<Player06>(World.Player);
    }

    [Fact]
    public void Save_KeepsTheHigherBest()
    {
        World.Start();
        var players = World.Players;
        Assert.True(players.isNewUser);
        // Saving 12 and then 5 must keep 12 as the best, both in memory and under the Best key,
        // and the first save clears the new-user flag.
        players.score = 12;
        players.Save();
        players.score = 5;
        players.Save();
        Assert.Equal(12, players.best);
        Assert.Equal(12, PlayerPrefs.GetInt("Best"));
        Assert.False(players.isNewUser);
    }

    [Fact]
    public void States_BackClosesThePopupOnTopAndASwitchClosesThemAll()
    {
        World.Start();
        var states = Object.FindObjectOfType<GStateManager>();
        // A popup opened by a click and closed with back must leave the Menu shown.
        Engine.Click("Settings");
        Assert.NotNull(Object.FindObjectOfType<Setting>());
        Engine.Back();
        Assert.Null(Object.FindObjectOfType<Setting>());
        Assert.True(World.Shown("Menu"));

        states.Popup("Setting");
        // Loading a state while a popup is open closes the popup and hides the menu; back then
        // returns to Menu and removes Store.
        states.Load("Store");
        Assert.Null(Object.FindObjectOfType<Setting>());
        Assert.False(World.Shown("Menu"));
        Engine.Back();
        Assert.True(World.Shown("Menu"));
        Assert.Null(Object.FindObjectOfType<Store>());
    }

    [Fact]
    public void Carousel_StaysWithinItsEndsAndFindsTheCellOfAnIndex()
    {
        World.Start();
        Engine.Click("Store");
        var carousel = World.Get<GCarouselView>("Carousel");
        // At the first cell the Left click is not taken, and scrolling by -1 before the start
        // still leaves Select shown.
        Assert.False(Engine.Click("Left"));
        carousel.ScrollOffset(-1);
        Engine.Run(0.5f);
        Assert.True(World.Shown("Select"));

        // Scrolling past the last cell clamps to it: Right is hidden and the price reads 18. The
        // cell for ID 18 holds Player19, and ID 0 has no cell.
        carousel.ScrollTo(30, 0f);
        Engine.Frame();
        Assert.False(World.Shown("Right"));
        Assert.Equal("18", World.Get<Text>("Price").text);
        Assert.Equal("Player19", carousel.GetPlayerByID(18).player.name);
        Assert.Null(carousel.GetPlayerByID(0));

        // A very large drag still ends inside the range, with Select shown and dragging false once
        // the drag is over.
        Engine.Drag("Carousel", 30000f);
        Assert.True(World.Shown("Select"));
        Assert.False(carousel.dragging);

        // Arrows are ignored mid-drag.
        carousel.OnBeginDrag(new PointerEventData());
        // With a drag begun by hand, the Right click must not move the carousel. The drag is ended
        // afterwards so the carousel is no longer dragging.
        Engine.Click("Right");
        Engine.Run(0.5f);
        Assert.True(World.Shown("Select"));
        carousel.OnEndDrag(new PointerEventData());
    }
    #endregion

    #region Run
    [Fact]
    public void Run_EndsAfterOneAndAHalfSecondsInTheAir()
    {
        World.Start();
        World.Play();
        // Lifting the player 40 units keeps it airborne. At 1.4 s the game screen is still shown,
        // and by 1.6 s Continue appears, which brackets a limit of one and a half seconds.
        World.Player.transform.position = new Vector3(0, 40, 2);
        Engine.Run(1.4f);
        Assert.True(World.Shown("Game"));
        Engine.Run(0.2f);
        Assert.True(World.Shown("Continue"));
    }

    [Fact]
    public void Run_EndsOnAnObstacle()
    {
        World.Start();
        World.Play();
        var map = Object.FindObjectOfType<AutoMap>().maps[0];
        // The obstacle goes four units ahead of the player and one unit down on the first map, so
        // the run reaches it within a second. The hit must also log a medium haptic.
        map.PutObstacle(World.Player.transform.position + Vector3.forward * 4 - Vector3.up, Vector3.zero);
        Engine.Run(1f);
        Assert.True(World.Shown("Continue"));
        Assert.True(World.Logged("haptic MediumImpact"));
    }

    [Fact]
    public void Taps_AreIgnoredOnTheMenuAndInTheAir()
    {
        World.Start();
        // The touch handler called on the menu must not start a run. After Play the player is
        // lifted 3 units, so the tap arrives in the air and must not score.
        GameManager.instance.TouchHandler();
        World.Play();
        World.Player.transform.position += Vector3.up * 3;
        Engine.Frame();
        Engine.Click("Tap");
        Assert.Equal(0, World.Players.score);
    }

    [Fact]
    public void Theme_ChangesAfter41TilesWithItsFogColourOnTheNextLanding()
    {
        World.Start();
        World.Play();
        var autoMap = Object.FindObjectOfType<AutoMap>();
        var fog = Engine.Find("Fog").GetComponent<MeshRenderer>().material;
        // Forty updates keep the first theme, and the 41st brings in a GroundDesert tile.
        for (int i = 0; i < 40; i++) autoMap.PreUpdateNearestCube();
        Assert.Equal(0, World.Count("GroundDesert"));
        autoMap.PreUpdateNearestCube();
        Assert.Equal(1, World.Count("GroundDesert"));
        Engine.Run(0.6f);
        // After 0.6 s the fog tint matches the first map's colour; after a jump and landing it
        // matches the second map's.
        Assert.Equal(autoMap.maps[0]._color, fog.GetColor("_TintColor"));

        World.Player.transform.position += Vector3.up * 3;
        Engine.Run(1.5f);
        Assert.Equal(autoMap.maps[1]._color, fog.GetColor("_TintColor"));
    }

    [Fact]
    public void Track_GetsJumpsAndObstaclesOnlyWithScore()
    {
        World.Start();
        World.Play();
        var autoMap = Object.FindObjectOfType<AutoMap>();
        // Counts every object whose name matches any obstacle prefab of any map.
        System.Func<int> obstacles = () => autoMap.maps.SelectMany(m => m.obstacle).Sum(o => World.Count(o.name));
        // At score 0, 100 tile updates add no obstacles and the fog plane stays at height 0. At
        // score 250, another 100 add obstacles and lower the fog to -1.5 or below.
        for (int i = 0; i < 100; i++) autoMap.PreUpdateNearestCube();
        Assert.Equal(0, obstacles());
        Assert.Equal(0f, GameManager.instance.fogPlane.position.y);

        World.Players.score = 250;
        for (int i = 0; i < 100; i++) autoMap.PreUpdateNearestCube();
        Engine.Run(0.6f);
        Assert.NotEqual(0, obstacles());
        Assert.True(GameManager.instance.fogPlane.position.y <= -1.5f);
    }

    [Fact]
    public void Gems_ComeOnAboutOneTileInFiftyAndUntouchedOnesExpire()
    {
        World.Start();
        World.Play();
        var autoMap = Object.FindObjectOfType<AutoMap>();
        // 300 tiles at about one in fifty gives about 6 gems, and the range 2 to 14 allows for
        // chance.
        for (int i = 0; i < 300; i++) autoMap.PreUpdateNearestCube();
        Assert.InRange(World.Count("Gem"), 2, 14);
        World.Die();
        // After death, gems are still there at 14.5 s and all gone by 15.5 s.
        Engine.Run(14.5f);
        Assert.NotEqual(0, World.Count("Gem"));
        Engine.Run(1f);
        Assert.Equal(0, World.Count("Gem"));
    }
    #endregion

    #region Continue and ads
    [Fact]
    public void Continue_CountsDownToEndOrGoesThereWithoutAVideo()
    {
        World.Start();
        World.Play();
        World.Die();
        // With no action, Continue is still shown at 4.9 s and End replaces it by 5.1 s.
        Engine.Run(4.9f);
        Assert.True(World.Shown("Continue"));
        Engine.Run(0.2f);
        Assert.True(World.Shown("End"));

        // A video that can't load again: this one still revives, the next run has none.
        Engine.Click("Replay");
        // Clearing m_Video makes reloading fail. The video already loaded still revives the player
        // into TouchToStart, after which no video is ready, so a later death goes straight to End.
        Scenes.Set(GAdManager.instance, "m_Video", "");
        World.Play();
        World.Die();
        Engine.Click("WatchVideo");
        Engine.Run(2.2f);
        Assert.True(World.Shown("TouchToStart"));
        Assert.False(GAdManager.instance.IsVideoReady());
        Engine.Click("Tap");
        World.Die();
        Engine.Click("Replay");
        World.Play();
        World.Die();
        Assert.True(World.Shown("End"));
        // None of these steps may log an error.
        World.NoErrors();
    }

    [Fact]
    public void Ads_ATabletGetsTheSmartBanner()
    {
        World.Start();
        // A 1600 by 2560 screen at 320 dpi counts as a tablet. The finally block restores 1080 by
        // 1920 at 420 dpi, because Screen is shared with later tests.
        Screen.width = 1600;
        Screen.height = 2560;
        Screen.dpi = 320;
        try
        {
            Engine.LoadScene(Scenes.Main);
            Assert.True(World.Logged("ads: banner SmartBanner loaded"));
        }
        finally
        {
            Screen.width = 1080;
            Screen.height = 1920;
            Screen.dpi = 420;
        }
    }
    #endregion

    #region Music
    [Fact]
    public void Music_RandomPlayerNeverRepeatsTheLastClip()
    {
        World.Start();
        // Three stereo clips of 441000 samples at 44100 Hz, so 10 s each.
        var clips = new[] { "A", "B", "C" }.Select(n => AudioClip.Create(n, 441000, 2, 44100, false)).ToArray();
        var player = new GRandomBGMPlayer(clips) { source = World.Get<GBGMAudioSource>("BGM") };
        var played = new List<string>();
        for (int i = 0; i < 30; i++)
        {
            player.Play();
            // Each play's last log line is compared with its neighbour's, so 30 plays must never
            // give the same clip twice in a row.
            played.Add(Engine.Log.Last());
        }
        Assert.All(played.Zip(played.Skip(1), (a, b) => a != b), Assert.True);
    }

    [Fact]
    public void Music_PauseResumeAndStopFade()
    {
        World.Start();
        var audio = GAudioManager.instance;
        var bgm = World.Get<GBGMAudioSource>("BGM");
        var first = World.Get<AudioSource>("First");
        // Pause fades out: at 0.3 s the BGM is still playing, and by 0.6 s it has stopped. Resume
        // restarts it at once and brings First back to full volume within 0.6 s.
        audio.Pause();
        Engine.Run(0.3f);
        Assert.True(bgm.isPlaying);
        Engine.Run(0.3f);
        Assert.False(bgm.isPlaying);
        audio.Resume();
        Assert.True(bgm.isPlaying);
        Engine.Run(0.6f);
        Assert.Equal(1f, first.volume);
        // Stop fades out as well, and PlayBGM(0) starts playback again within 0.1 s.
        audio.Stop();
        Engine.Run(0.6f);
        Assert.False(bgm.isPlaying);
        audio.PlayBGM(0);
        Engine.Run(0.1f);
        Assert.True(bgm.isPlaying);
        World.NoErrors();
    }
    #endregion
}
