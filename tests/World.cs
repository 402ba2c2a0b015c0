using System.Linq;
using UnityEngine;
using Xunit;

// The engine's world is one: the tests run one at a time, each from a fresh world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh world, with the example's scenes, and fails it if a script threw.</summary>
public abstract class World : System.IDisposable
{
    protected World()
    {
        Scenes.Register();
        Host.Reset();
        Play.watch = null;
        UIManager.damaged = UIManager.heal = UIManager.healthDamaged = UIManager.healthCheatActivated = false;
        RoomManager.currentRoomNumber = 0;
    }

    /// <summary>No script threw while the test played.</summary>
    public void Dispose() => Assert.Empty(Host.errors);

    protected static PlayerController Player => PlayerController.PlayerControllerInstance;

    protected static GameObject Find(string name) => Host.Objects.FirstOrDefault(o => o.name == name);

    protected static int Count(string name) => Host.Objects.Count(o => o.name == name && o.activeInHierarchy);

    /// <summary>Loads the scene and lets the player land.</summary>
    protected static void Start(string scene = "Level1")
    {
        Host.Load(scene);
        Play.Run(0.5f);
    }

    protected static void Put(GameObject o, float x, float y)
    {
        o.transform.position = new Vector3(x, y);
        Play.Step();
    }

    /// <summary>Leaves only these of room 2's enemies on the ledge.</summary>
    protected static void OnlyOnLedge(params string[] enemies)
    {
        foreach (string name in new[] { "ShooterTier2", "Wasabi", "Glider" }.Except(enemies)) Find(name).SetActive(false);
    }

    protected static void RunUntil(System.Func<bool> done, float seconds = 5f)
    {
        for (float t = 0; t < seconds && !done(); t += Host.frameTime) Play.Step();
    }
}
