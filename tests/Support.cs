using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world, with the example's scenes loadable and the ads at their defaults.</summary>
public abstract class GameTest
{
    static bool hooked;

    protected GameTest()
    {
        Host.Reset();
        RewardBasedVideoAd.Outcome = AdOutcome.Rewarded;
        Advertisement.Ready = true;
        Advertisement.Result = ShowResult.Finished;
        if (!hooked) SceneManager.sceneLoaded += Scenes.Build;
        hooked = true;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>Runs frames of 0.05 s for the given seconds.</summary>
    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds - 0.001f; t += 0.05f) Host.Frame(0.05f);
    }

    protected static T At<T>(string path) { return Scenes.At(path).GetComponent<T>(); }

    protected static void Click(string path) { At<UnityEngine.UI.Button>(path).onClick.Invoke(); }

    /// <summary>An inactive object with a Text at each path under it, for a script's lookups; activate it to start.</summary>
    protected static GameObject WithTexts(string name, params string[] paths)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        foreach (var path in paths)
        {
            var parent = root.transform;
            foreach (var part in path.Split('/'))
            {
                var next = parent.Find(part) ?? new GameObject(part).transform;
                next.SetParent(parent, false);
                parent = next;
            }
            parent.gameObject.AddComponent<UnityEngine.UI.Text>();
        }
        return root;
    }

    protected static GameObject Scene(params string[] names)
    {
        GameObject last = null;
        foreach (var name in names) last = new GameObject(name);
        return last;
    }

    /// <summary>What the action prints.</summary>
    protected static string Output(Action action)
    {
        var before = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { action(); } finally { Console.SetOut(before); }
        return text.ToString();
    }
}
