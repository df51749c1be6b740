/*
 * Runs the example as a console loop that loads level0 and reads one command per line. After each
 * command and each simulated frame, Follow builds the level if a new one became active and replays
 * any new Animator triggers as messages on the role, in place of animation events. The shared
 * fields built, ui, animator and played carry this state between calls. After each line, Print
 * writes one status line.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's part that Unity's player does: builds the levels, plays the role's animator controller,
// feeds the presses and clicks read from standard input, one command a line, and prints the screen.
static class Program
{
    /// <summary>
    /// Maps each trigger to a message name and its argument; both Turn_r and say_w send _state2
    /// with 2, and a trigger missing here throws KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, (string method, int value)> events = new Dictionary<string, (string, int)>
    {
        ["Turn_r"] = ("_state2", 2), ["Turn"] = ("_state1", 1), ["say"] = ("_state3", 3), ["say_w"] = ("_state2", 2),
    };
    /// <summary>
    /// Name of the last scene built, so each newly active level is built once.
    /// </summary>
    static string built;
    static DialogUI ui;
    static Animator animator;
    /// <summary>
    /// Index of the first trigger in animator.triggers not yet played; it is reset to 0 for each
    /// new role.
    /// </summary>
    static int played;

    static void Main()
    {
        // Only names the scene; the Follow below builds level0.
        SceneManager.LoadScene("level0");
        Follow();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ');
            switch (words[0])
            {
                case "down": ui.long_down(); break;
                case "up": ui.long_up(); break;
                case "click": Frame(true); break;
                // Takes seconds at 30 frames a second: "wait 1.5" runs 45 frames.
                case "wait": for (int i = 0; i < float.Parse(words[1]) * 30; i++) Frame(false); break;
                // Only "zh" passes true.
                case "lang": ui.CheckToggleIsTrue(words[1] == "zh"); break;
                case "soon": ui.ShowWaitMessage(); break;
                case "go": ui.to_scene(words[1]); break;
            }
            Follow();
            Print();
        }
    }

    static void Frame(bool click)
    {
        // Follow after every frame, so triggers set during a frame are played before the next
        // frame runs.
        Engine.Tick(1f / 30, click);
        Follow();
    }

    // Builds a newly loaded level, then plays each new trigger's event on the role.
    static void Follow()
    {
        string scene = SceneManager.GetActiveScene().name;
        // "level3" yields 3 from Substring(5), while a name such as "next level" is not built.
        if (scene != built && scene.StartsWith("level") && int.TryParse(scene.Substring(5), out int n))
        {
            built = scene;
            ui = Level.Build(n);
            animator = GameObject.Find("role").GetComponent<Animator>();
            played = 0;
            // A zero-length frame runs Awake and Start of the new objects without advancing time.
            Engine.Tick(0);
        }
        // Count is read on every pass, so triggers set by the messages sent here are played in the
        // same call.
        for (; played < animator.triggers.Count; played++)
        {
            string trigger = animator.triggers[played];
            System.Console.WriteLine("trigger " + trigger);
            animator.gameObject.SendMessage(events[trigger].method, events[trigger].value);
        }
    }

    static void Print()
    {
        string line = SceneManager.GetActiveScene().name + " t=" + Time.time.ToString("0.00");
        var camera = GameObject.Find("Main Camera");
        // With no camera, as after loading a scene that is not a level, only the name and time are
        // printed.
        if (camera != null)
        {
            // Find skips hidden objects, so this lists the visible Canvas children in
            // CanvasChildren order.
            var shown = Level.CanvasChildren.Where(c => GameObject.Find(c) != null);
            line += " state=" + PlayerController.state + " x=" + animator.transform.position.x.ToString("0.00")
                + " size=" + camera.GetComponent<Camera>().orthographicSize + " shown=" + string.Join(",", shown);
            if (GameObject.Find("say") != null)
            {
                line += " | " + Level.Shown("name") + ": " + Level.Shown("say");
            }
        }
        System.Console.WriteLine(line);
    }
}
