// Test helper: a fresh engine state per test and the loop; scenes are built with examples/Host's Scenes.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class World
{
    public static void Reset()
    {
        EngineLoop.Reset();
        SceneManager.ClearScenes();
        PlayerPrefs.DeleteAll();
        UnityEngine.Debug.Messages.Clear();
        Yodo1.MAS.Yodo1U3dRewardAd.Reset();
    }

    public static void Run(float seconds) => EngineLoop.RunFor(seconds);

    /// <summary>
    /// Nothing the scripts ran since the reset threw or logged an error.
    /// </summary>
    public static void NoErrors() => Xunit.Assert.DoesNotContain(UnityEngine.Debug.Messages, m => m.StartsWith("Exception") || m.StartsWith("Error"));

    public static float X(Component c) => c.transform.position.x;

    public static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    /// <summary>
    /// Presses the button of the object found by that name or path.
    /// </summary>
    public static void Press(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Button>().OnPointerClick(null);
}
