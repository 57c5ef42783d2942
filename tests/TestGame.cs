using System;
using System.IO;
using Profile;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests share: their own PlayerPrefs folder, the example's scene, the printed log.</summary>
public static class TestGame
{
    private static readonly string PrefsFolder = Directory.CreateTempSubdirectory("game-tests").FullName;

    /// <summary>Empty saved progress in the tests' own folder.</summary>
    public static void ClearProgress()
    {
        Application.persistentDataPath = PrefsFolder;
        PlayerPrefs.DeleteAll();
        GameState.Instance.Reset();
    }

    /// <summary>Loads the example's scene at a saved level (0 is the first), changes it as given, and runs its first frame.</summary>
    public static void Start(int level = 0, int bestScore = 0, Action change = null)
    {
        ClearProgress();
        Screen.SetResolution(1125, 2436, true);
        UnityEngine.Random.InitState(7);
        GameState.Instance.CommonStates.SetCurrentLevel(level);
        GameState.Instance.CommonStates.SetBestScore(bestScore);
        GameScene.Load();
        change?.Invoke();
        Engine.Frame();
    }

    /// <summary>A scene of the objects that build makes, beside the example's prefabs, on the default screen.</summary>
    public static void Scene(Action build)
    {
        Screen.SetResolution(1125, 2436, true);
        Engine.LoadScene(() =>
        {
            GameScene.BuildPrefabs();
            build();
        });
    }

    /// <summary>The main camera, looking down the z axis from behind and above the origin.</summary>
    public static Camera MainCamera(Vector3 position, Vector3 euler)
    {
        var camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = position;
        camera.transform.eulerAngles = euler;
        return camera.GetComponent<Camera>();
    }

    /// <summary>Runs frames until the condition holds, at most the seconds given.</summary>
    public static bool RunUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Engine.FrameTime; i++)
        {
            if (condition()) return true;
            Engine.Frame();
        }
        return condition();
    }

    /// <summary>What the action prints.</summary>
    public static string Log(Action action)
    {
        var previous = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return log.ToString();
    }
}
