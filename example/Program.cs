/*
 * Drives the game from text: Main builds the scene, runs its first frame, then passes each line of
 * standard input to Run until input ends or Application.quitRequested is set. Run matches a line's
 * words to advance frames, press keys, hold the control area, tap buttons, switch reachability,
 * reseed Random or print the state; anything else prints an error line.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine host's part: builds the scene, registers the builder for SceneManager.LoadScene and
/// plays typed commands, one a line, until the input ends or the game quits.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        // The quit flag is tested before each read, so no line is read after the game asks to
        // quit.
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
        {
            Run(line);
        }
    }

    // Builds the scene and runs its first frame, as the engine does when the game opens.
    public static void Start()
    {
        Engine.Load(GameScene.Build);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Extra spaces give no empty words, and a blank line yields an empty array that the []
        // case ignores.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words)
        {
            case ["wait", string text] when float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0f:
                // Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames and wait
                // 0.001 runs none. Negative or unreadable values fall to the error line.
                for (int frame = (int)Math.Round(seconds * 60f); frame > 0 && !Application.quitRequested; frame--)
                {
                    Engine.Frame();
                }
                break;
            case ["down", string text] when Key(text, out KeyCode key):
                Input.Press(key);
                break;
            case ["up", string text] when Key(text, out KeyCode key):
                Input.Release(key);
                break;
            case ["hold"] or ["release"]:
                if (Shown("ControlArea", GameScene.controlArea))
                {
                    // Hold calls both pointer-enter handlers and release calls both pointer-exit
                    // handlers, movement first.
                    Action press = words[0] == "hold" ? GameScene.playerControl.FuncPointerEnter : GameScene.playerControl.FuncPointerExit;
                    Action spin = words[0] == "hold" ? GameScene.playerRotation.FuncPointerEnter : GameScene.playerRotation.FuncPointerExit;
                    press();
                    spin();
                }
                break;
            // A name missing from the table fails the guard and prints the error line.
            case ["tap", string name] when GameScene.buttons.ContainsKey(name):
                if (Shown(name, GameScene.buttons[name].shown))
                {
                    GameScene.buttons[name].press();
                }
                break;
            case ["offline"]:
                Application.internetReachability = NetworkReachability.NotReachable;
                break;
            case ["online"]:
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case ["seed", string text] when int.TryParse(text, out int seed):
                UnityEngine.Random.InitState(seed);
                break;
            case ["show"]:
                Show();
                break;
            case []:
                break;
            default:
                Console.WriteLine("error: can't read \"" + line.Trim() + "\"");
                break;
        }
    }

    /// <summary>
    /// The text must be the key's own name: a number that parses to a named key prints back as that
    /// name and is refused, and None is refused too.
    /// </summary>
    static bool Key(string text, out KeyCode key) => Enum.TryParse(text, out key) && key.ToString() == text && key != KeyCode.None;

    static bool Shown(string name, GameObject shown)
    {
        if (!shown.activeInHierarchy)
        {
            Console.WriteLine(name + " is not shown");
        }
        return shown.activeInHierarchy;
    }

    static void Show()
    {
        Console.WriteLine($"time {Time.time:0.00}  score {UIControl.MyInstance.scoreText.text}  timeScale {Time.timeScale}");
        // Only shown entries are printed, in table order; trimming drops the trailing space after
        // a name whose detail is empty.
        Console.WriteLine("shown: " + string.Join(", ", GameScene.screen.Where(s => s.shown.activeInHierarchy).Select(s => (s.name + " " + s.detail()).Trim())));
        GameObject player = GameScene.player;
        Console.WriteLine(player.activeSelf ? "player " + player.transform.position : "player gone");
        Console.WriteLine($"shurikens {Count("Shuriken")}  saws {Count("Saw")}  bullets {Count("Bullet")}  blasts {Count("Blast")}");
        Console.WriteLine((GameScene.bonus.activeSelf ? "bonus " + GameScene.bonus.transform.position : "bonus hidden") + "  missile " + GameScene.missile.transform.position);
        Console.WriteLine("tiles: " + string.Join(", ", GameScene.tiles.Select(t => $"{t.transform.position.x:0.0} {t.GetComponent<SpriteRenderer>().sprite.name}")));
        // A key missing from PlayerPrefs prints as a dash.
        Console.WriteLine(string.Join("  ", new[] { "TopScore", "SoundAction", "adShowCount" }.Select(k => k + " " + (PlayerPrefs.HasKey(k) ? PlayerPrefs.GetInt(k).ToString() : "-"))));
    }

    /// <summary>
    /// Only active scene objects are listed, so templates and hidden objects are not counted.
    /// </summary>
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
}
