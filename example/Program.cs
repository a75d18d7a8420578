// The host's part, played by Unity from the game's scenes: builds them, runs frames on typed input, prints the game.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// Clearing the static object list lets Start run again on a fresh world, as the tests' constructor
// does before every test.
Game.Start();
// The loop ends at the end of input or once isPlaying turns false, which the stub's
// Application.Quit does, so a frame that quits also stops the host.
for (string line; Application.isPlaying && (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Game.Play(line) ? Game.Show() : "usage: FRAMES VERTICAL HORIZONTAL [Space|Escape]");
}

/// <summary>
/// Start resets the world, Play turns one input line into frames, and Show prints every object's
/// state after them.
/// </summary>
public static class Game
{
    public static void Start()
    {
        GameObject.all.Clear();
        Application.isPlaying = true;
        // SampleScene is only registered here: the stub builds it at the end of the frame in which
        // SceneManager.LoadScene names it, and Start itself creates only Global.
        SceneManager.scenes["SampleScene"] = SampleScene;
        new GameObject("Global").AddComponent<Global>();
    }

    // One input line: FRAMES VERTICAL HORIZONTAL [KEY], the key going down in the first frame.
    public static bool Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        KeyCode key = default;
        // For example "20 1 -0.5 Space" plays 20 frames at vertical 1 and horizontal -0.5 with
        // Space down in the first one, while "20 1" or "x 1 0" is rejected and plays nothing.
        if (words.Length is < 3 or > 4 || !int.TryParse(words[0], out int frames) || !float.TryParse(words[1], out float vertical)
            || !float.TryParse(words[2], out float horizontal) || words.Length == 4 && !Enum.TryParse(words[3], out key))
        {
            return false;
        }
        // Both axes keep these values for every frame of the line and after it, until the next
        // valid line sets them again.
        Input.axes["Vertical"] = vertical;
        Input.axes["Horizontal"] = horizontal;
        // A frame that quits ends the line early.
        for (int i = 0; i < frames && Application.isPlaying; i++)
        {
            if (i == 0 && words.Length == 4)
            {
                // Each frame clears keysDown after Update, so the key reads as pressed in the
                // first frame only.
                Input.keysDown.Add(key);
            }
            PlayerLoop.Frame();
        }
        return true;
    }

    /// <summary>
    /// Each object becomes its name, its position to two decimals and its angle to one, plus
    /// whichever text, sorting layer or rewind flag it carries, as in Sheep (1.5, -0.25) 6°.
    /// </summary>
    public static string Show() => string.Join(" | ", GameObject.all.Select(o =>
        $"{o.name} ({o.transform.position.x:0.##}, {o.transform.position.y:0.##}) {o.transform.angle:0.#}°"
        + (o.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI t ? $" \"{t.text}\"" : "")
        + (o.GetComponent<SpriteRenderer>() is SpriteRenderer s ? " layer " + s.sortingLayerName : "")
        + (o.GetComponent<Global>() is Global g ? " rewinding " + g.backwarding : "")));

    /// <summary>
    /// A collider is added only for a positive radius, so Timer, Clock and the clock hands get
    /// none.
    /// </summary>
    static T Make<T>(string name, float x = 0, float y = 0, float radius = 0, bool isTrigger = false) where T : Component, new()
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        if (radius > 0)
        {
            var collider = o.AddComponent<Collider2D>();
            collider.radius = radius;
            collider.isTrigger = isTrigger;
        }
        return o.AddComponent<T>();
    }

    static void SampleScene()
    {
        var sheep = Make<Sheep>("Sheep", 0, 0, 0.5f);
        sheep.speed = 5;
        sheep.gameObject.AddComponent<Rigidbody2D>();
        var timer = Make<TextMeshProUGUI>("Timer");
        // Highest becomes the first entry in Timer's child list.
        Make<TextMeshProUGUI>("Highest").transform.SetParent(timer.transform);
        var wolf = Make<Wolf>("Wolf", -8, -8, 0.5f);
        wolf.gameObject.AddComponent<Rigidbody2D>();
        wolf.speed = 3;
        wolf.target = sheep.transform;
        wolf.countDown = timer.gameObject.AddComponent<CountDown>();
        // HG ends with two colliders: the trigger of radius 1 from Make and a plain one with the
        // stub's default radius of 0.5.
        Make<HG>("HG", 6.5f, 0.5f, 1, true).gameObject.AddComponent<Collider2D>();
        // With radius 0, Make adds no collider of its own, so the Collider2D it returns is Rock's
        // only one, widened to 2 below.
        var rock = Make<Collider2D>("Rock", 20.5f, 10.5f);
        rock.radius = 2;
        rock.gameObject.tag = "Obstacle";
        var clock = Make<Clock>("Clock");
        clock.Cmin = Make<SpriteRenderer>("Cmin").transform;
        clock.Csec = Make<SpriteRenderer>("Csec").transform;
        Make<CameraTracing>("Camera").target = sheep.transform;
        Make<TextMeshProUGUI>("Debug").gameObject.AddComponent<DebugText>().sheep = sheep;
    }
}
