// The start: does the engine's part for the scripts. It registers the scene builders and resources, loads the
// menu, then reads one command a line from standard input and runs a frame after each.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The argument, where given, is the proxy address for web requests (the dreamlo stand-in's).
    /// </summary>
    public static void Main(string[] args)
    {
        // The first argument, if there is one, is a proxy address; with none, null leaves the web
        // requests' proxy unchanged.
        Start(args.Length > 0 ? args[0] : null);
        string line;
        // The loop ends when input runs out, because ReadLine then gives null, or on a "quit"
        // line, which may have spaces around it.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
    }

    public static void Start(string proxy)
    {
        if (proxy != null)
        {
            HttpClient.DefaultProxy = new WebProxy(proxy);
        }
        // The builders must be registered before the load, because a scene can only be built by a
        // registered builder.
        Scenes.Register();
        SceneManager.LoadScene("SampleScene_1");
        // Frame does a pending scene load only at its end, and it calls Start at the beginning of
        // the next frame, so two frames let the menu start before the first command.
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command and then a frame; a wrong command or path prints a line, changes nothing and gives false.
    /// </summary>
    public static bool Run(string line)
    {
        // Example: "type Menu/Name Bob Smith" gives the command "type", rest "Menu/Name Bob Smith"
        // and args ["Menu/Name", "Bob Smith"], so a path can't hold a space but the typed text
        // can.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        string[] args = rest.Split(' ', 2);
        float number = 0;
        // The number is read from the last argument with the invariant culture, so "axis
        // Horizontal 0.5" uses a dot whatever the locale. An empty rest still splits into one
        // empty string, so Last never fails.
        bool numeric = float.TryParse(args.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (words[0])
        {
            case "type":
                Text input = Find<Text>(args[0]);
                if (input == null)
                {
                    return false;
                }
                input.text = args.Length > 1 ? args[1] : "";
                break;
            case "click":
                // The path is the whole rest of the line, so here it may contain spaces.
                Button button = Find<Button>(rest);
                if (button == null)
                {
                    return false;
                }
                try
                {
                    button.onClick.Invoke();
                }
                catch (Exception e)
                {
                    // A listener's exception is printed, and the command still counts as done and
                    // its frame runs.
                    Engine.Report(rest, e);
                }
                break;
            // If the guard fails, the command falls through to the usage line.
            case "axis" when args.Length == 2 && numeric:
                ETCInput.SetAxis(args[0], number);
                break;
            case "hit":
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                if (player == null)
                {
                    Console.WriteLine("no player in this scene");
                    return false;
                }
                Transform other = Find<Transform>(rest);
                if (other == null)
                {
                    return false;
                }
                // The collision is faked by sending OnCollisionEnter to every component of the
                // player.
                player.SendMessage("OnCollisionEnter", new Collision(other.gameObject));
                break;
            case "wait" when numeric && number >= 0:
                // Together with the frame after the switch, this runs round(seconds / step)
                // frames. Example: wait 1 gives 1 / 0.02 = 50, that is 49 frames here plus 1. A
                // frame advances step × timeScale of game time, so at a scale of 0.5 the same wait
                // covers only half a second.
                for (int i = 1; i < Math.Round(number / Engine.step); i++)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line + " (type PATH TEXT, click PATH, axis NAME VALUE, hit NAME, wait SECONDS, show, quit)");
                return false;
        }
        Engine.Frame();
        return true;
    }

    static T Find<T>(string path)
    {
        // If no active object matches, this gives null; otherwise it gives the first component of
        // that type.
        T found = GameObject.Find(path) is GameObject g ? g.GetComponent<T>() : default;
        if (found == null)
        {
            Console.WriteLine("no active " + typeof(T).Name + " at " + path);
        }
        return found;
    }

    /// <summary>
    /// Prints the scene's name and each active object's path, position and rotation, with what it shows.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.sceneName);
        foreach (GameObject g in Engine.Objects)
        {
            string line = Path(g.transform) + " " + g.transform.position;
            if (!g.transform.rotation.Equals(Quaternion.identity))
            {
                line += " rotation " + g.transform.rotation;
            }
            if (g.GetComponent<Text>() is Text text)
            {
                line += " text \"" + text.text + "\" " + text.color;
            }
            if (g.GetComponent<Slider>() is Slider slider)
            {
                line += " value " + slider.value;
            }
            if (g.GetComponent<Image>() is Image image)
            {
                line += " fill " + image.fillAmount + " " + image.color;
            }
            if (g.GetComponent<MeshRenderer>() is MeshRenderer renderer)
            {
                line += " colour " + renderer.material.color;
            }
            Console.WriteLine(line);
        }
    }

    static string Path(Transform t)
    {
        // Example: Score under Canvas prints as "Canvas/Score", the form GameObject.Find matches,
        // so printed paths work in type and click.
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
