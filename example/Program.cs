/*
 * Runs the game headless from standard input. Scenes.Build is hooked to sceneLoaded before the
 * first load so the intro gets its objects, and then one frame runs. Each non-empty line is split
 * on spaces and run as a command, followed by one more 1/30 s frame even when the command threw.
 * Errors print as type name and message; end of input ends the loop.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part. Loads the intro, runs frames, and reads commands from standard
/// input until it ends.
/// </summary>
public static class Program
{
    const float FrameLength = 1f / 30f;

    public static void Main()
    {
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.LoadScene(Scenes.Intro);
        Host.Frame(FrameLength);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            Host.Frame(FrameLength);
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                var button = Scenes.At(words[1])?.GetComponent<Button>();
                // A button that is not interactable or sits under an inactive object is refused
                // with a message instead of clicked; a path with no object reaches this branch as
                // null through the ?. operator.
                if (button == null || !button.interactable || !button.gameObject.activeInHierarchy) Console.WriteLine("no button to click at " + words[1]);
                else button.onClick.Invoke();
                break;
            case "send":
                Scenes.At(words[1]).SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                break;
            case "key":
                Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "wait":
                // For wait 0.1, t takes about 0.033 and 0.067, both below 0.1, so two frames run
                // here; Main adds one more after the command, about 0.1 s in all.
                for (float t = FrameLength; t < float.Parse(words[1], CultureInfo.InvariantCulture); t += FrameLength) Host.Frame(FrameLength);
                break;
            case "tree":
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Print(root.transform, "");
                break;
            default:
                Console.WriteLine("commands: click PATH, send PATH METHOD [ARG], key NAME, wait SECONDS, tree");
                break;
        }
    }

    /// <summary>An inspector argument: a whole number, else a number, else the word itself.</summary>
    static object Argument(string word)
    {
        int whole;
        float number;
        // int is tried first, so 3 stays an int, 2.5 becomes a float and anything else stays a
        // string.
        if (int.TryParse(word, out whole)) return whole;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return number;
        return word;
    }

    static void Print(Transform t, string indent)
    {
        // An object switched off itself is skipped along with its whole subtree, so tree lists
        // only what is active.
        if (!t.gameObject.activeSelf) return;
        var text = t.GetComponent<Text>();
        Console.WriteLine(indent + t.name + (text == null ? "" : ": \"" + text.text + "\""));
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ");
    }
}
