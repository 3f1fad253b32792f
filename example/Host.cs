using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part, played on a console: starts on the Menu scene and takes one command a line,
/// `click NAME`, `type NAME TEXT` or `wait SECONDS`, printing the scene after each.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Describe());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            string error = Execute(line, true);
            Console.WriteLine(error ?? Describe());
        }
    }

    /// <summary>Builds the Menu scene and runs its first frame.</summary>
    public static void Start()
    {
        Engine.Start(Scenes.Build, "Menu");
        Engine.Frame();
    }

    /// <summary>Runs one command; paced, a wait takes its time on the clock. Returns an error or null.</summary>
    public static string Execute(string line, bool paced)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string target = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "click":
                Button button = GameObject.Find(target)?.GetComponent<Button>();
                if (button == null || !button.interactable)
                {
                    return "There is no interactable button " + target;
                }
                button.onClick.Invoke();
                Engine.Frame();
                return null;
            case "type":
                InputField field = GameObject.Find(target)?.GetComponent<InputField>();
                if (field == null)
                {
                    return "There is no input field " + target;
                }
                field.text = words.Length > 2 ? words[2] : string.Empty;
                field.onEndEdit.Invoke(field.text);
                Engine.Frame();
                return null;
            case "wait":
                if (!float.TryParse(target, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    return "wait takes seconds, such as wait 1.5";
                }
                Stopwatch clock = Stopwatch.StartNew();
                for (int frame = 1; frame <= Math.Round(seconds * 60) && !Engine.QuitRequested; frame++)
                {
                    Engine.Frame();
                    TimeSpan due = TimeSpan.FromSeconds(frame / 60.0) - clock.Elapsed;
                    if (paced && due > TimeSpan.Zero)
                    {
                        Thread.Sleep(due);
                    }
                }
                return null;
            default:
                return "Commands: click NAME, type NAME TEXT, wait SECONDS";
        }
    }

    /// <summary>The active scene, then each active Text and Image (an Image by its sprite's name).</summary>
    public static string Describe()
    {
        StringBuilder shown = new StringBuilder("scene " + Engine.SceneName + (Engine.QuitRequested ? " (quit)" : string.Empty));
        foreach (MonoBehaviour item in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c is Text || c is Image))
        {
            string value = item is Text text ? text.text : ((Image)item).sprite?.name ?? "none";
            shown.Append("\n  " + item.gameObject.name + ": " + value);
        }
        return shown.ToString();
    }
}
