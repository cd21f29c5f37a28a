// The start: Unity's part as host. Registers the scenes, loads the intro and runs frames; reads typed
// lines: a button's name taps it, `key Escape` presses the back key, `wait N` runs N seconds.
// After each line it prints the log and the texts now shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    // Time run after a tap or key, enough for a menu slide (0.2 s) to finish.
    const float AfterTap = 0.5f;

    public static void Main()
    {
        GameScenes.Register();
        UnityHost.LoadFirstScene();
        UnityHost.Run(0.1f);
        Show();
        string line;
        while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            Do(line);
            Show();
        }
        if (UnityHost.QuitRequested)
        {
            Console.WriteLine("(the game quit)");
        }
    }

    static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture, out float seconds))
        {
            UnityHost.Run(seconds);
        }
        else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key))
        {
            UnityHost.PressKey(key);
            UnityHost.Frame();
            UnityHost.Run(AfterTap);
        }
        else
        {
            GameObject go = UnityHost.Find(line);
            Button button = go != null ? go.GetComponent<Button>() : null;
            if (button == null)
            {
                Console.WriteLine("No button \"" + line + "\" is shown.");
            }
            else if (!button.interactable)
            {
                Console.WriteLine("\"" + line + "\" is not interactable.");
            }
            else
            {
                // As Unity's event system does, an exception in a listener is logged and play goes on.
                try
                {
                    button.onClick.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + ": " + e.Message);
                }
                UnityHost.Run(AfterTap);
            }
        }
    }

    // The log since the last line (a run of lines that differ only in their numbers is shown as its
    // first and last line), then the texts shown now.
    static void Show()
    {
        List<string> log = UnityHost.Log;
        for (int i = 0; i < log.Count; i++)
        {
            int end = i;
            while (end + 1 < log.Count && Shape(log[end + 1]) == Shape(log[i]))
            {
                end++;
            }
            Console.WriteLine("  log: " + log[i]);
            if (end > i)
            {
                Console.WriteLine("  log: ... " + (end - i) + " more like it, the last: " + log[end]);
            }
            i = end;
        }
        log.Clear();
        var shown = new List<string>();
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text))
            {
                shown.Add(t.name + " \"" + t.text.Replace("\n", " / ") + "\"");
            }
        }
        Console.WriteLine("  shown: " + string.Join("  |  ", shown));
    }

    static string Shape(string line)
    {
        return System.Text.RegularExpressions.Regex.Replace(line, "[-0-9.,]+", "#");
    }
}
