using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the example does and reads what it shows.
/// </summary>
static class World
{
    public static void Start()
    {
        Engine.Reset();
        // A launch starts these afresh.
        GTracker.reachEndscreen = false;
        GTracker.canContinue = true;
        Scenes.Register();
        Engine.LoadScene(Scenes.Loading);
        Engine.Run(0.5f);
    }

    public static bool Shown(string name) { return Engine.Find(name) != null; }
    public static int Count(string name) { return Engine.FindAll(name).Length; }
    public static bool Logged(string text) { return Engine.Log.Any(l => l.Contains(text)); }
    public static T Get<T>(string name) { return Engine.Find(name, true).GetComponent<T>(); }
    public static Player Player { get { return Object.FindObjectOfType<Player>(); } }
    public static PlayerManager Players { get { return PlayerManager.instance; } }

    /// <summary>Plays from the menu until the player has landed.</summary>
    public static void Play()
    {
        Assert.True(Engine.Click("Play"));
        Engine.Run(0.3f);
    }

    /// <summary>Ends the run as a fall would, and lets the loss reach its screen.</summary>
    public static void Die()
    {
        Player.Die();
        Engine.Frame();
    }

    public static void NoErrors() { Assert.Equal(0, Engine.Errors); }
}
