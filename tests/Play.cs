using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene anew, as a new player would, and drives it with the
/// example's commands and the engine's frames.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.openedURL = null;
        Application.quitRequested = false;
        Restart(1);
    }

    protected static GameObject Player => GameScene.player;
    protected static Vector3 PlayerAt => Player.transform.position;
    protected static int Score => int.Parse(UIControl.MyInstance.scoreText.text);
    protected static Vector3 LeftBorder => GameObject.FindGameObjectWithTag("MainCamera").transform.position + new Vector3(-12.5f, 0f, 0f);

    protected static void Run(params string[] lines) => Array.ForEach(lines, Host.Run);

    protected static void Restart(int seed)
    {
        Run("seed " + seed);
        Host.Start();
    }

    static int flown;

    protected static void Begin(int seed)
    {
        Run("seed " + seed, "down Space", "wait 0.1");
        flown = 0;
    }

    // Keeps the player in the air with a short hold and a long fall, calling back after each frame.
    protected static void Fly(float seconds, Action eachFrame = null)
    {
        for (int frame = 0; frame < Math.Round(seconds * 60f); frame++, flown++)
        {
            if (GameScene.controlArea.activeInHierarchy && flown % 115 % 12 == 0)
            {
                Run(flown % 115 == 0 ? "hold" : "release");
            }
            Engine.Frame();
            eachFrame?.Invoke();
        }
    }

    // Flies until the condition holds, for at most the given time.
    protected static void FlyUntil(Func<bool> condition, float seconds)
    {
        for (float flown = 0f; flown < seconds && !condition(); flown += Engine.FrameTime)
        {
            Fly(Engine.FrameTime);
        }
    }

    protected static HashSet<GameObject> Active(string tag) => GameObject.FindGameObjectsWithTag(tag).ToHashSet();

    // When objects of the tag come into play while the player flies for the given time, one time each.
    protected static List<float> Appearing(string tag, float seconds)
    {
        HashSet<GameObject> last = Active(tag);
        List<float> times = new List<float>();
        Fly(seconds, () =>
        {
            HashSet<GameObject> now = Active(tag);
            times.AddRange(now.Where(thing => !last.Contains(thing)).Select(thing => Time.time));
            last = now;
        });
        return times;
    }

    // Moves an object onto a place and runs two frames, so a physics step sees it there.
    protected static void Drop(GameObject thing, Vector3 place)
    {
        thing.transform.position = place;
        Run("wait 0.04");
    }

    protected static void Die() => Drop(Player, new Vector3(PlayerAt.x, -5.2f, 0f));

    protected static bool Shown(string name) => GameScene.screen.Find(s => s.name == name).shown.activeInHierarchy;

    protected static Stack<GameObject> Pool(string name) =>
        (Stack<GameObject>)typeof(EnemyControl).GetProperty(name.StartsWith("Saw") ? name + "Stck" : "S" + name.Substring(1) + "Stack").GetValue(EnemyControl.MyInstance);
}
