using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the host does, then plays it as a player would.</summary>
static class Play
{
    public static void Load(string scene)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame(0f);
        Wait(1f / 60f);
    }

    public static void Wait(float seconds)
    {
        for (int frame = (int)Math.Round(seconds * 60f); frame > 0; frame--) Engine.Frame(1f / 60f);
    }

    public static void Click(string name) => UnityEngine.Object.FindObjectsOfType<Button>().First(b => b.name == name).onClick();

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();

    public static PlayerController Player => Find<PlayerController>();

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Walks the player onto the character and presses Space.</summary>
    public static void Talk<T>() where T : NpcController
    {
        Player.transform.position = Find<T>().transform.position;
        Wait(2f / 60f);
        Input.PressKey(KeyCode.Space);
        Wait(1f / 60f);
    }
}
