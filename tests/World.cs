// Test helper: a fresh engine state per test and the loop; scenes are built with examples/Host's Scenes.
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
}
