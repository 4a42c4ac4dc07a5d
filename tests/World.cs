// Test helper: a fresh engine state per test, objects wired as the Inspector would, and the loop.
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
    }

    public static T Make<T>(string name, params (string field, object value)[] fields)
        where T : Component => Scenes.Make<T>(name, fields);

    public static T Wire<T>(T target, params (string field, object value)[] fields) => Scenes.Wire(target, fields);

    public static object Get(object target, string field) => Scenes.Field(target.GetType(), field).GetValue(target);

    public static void Run(float seconds) => EngineLoop.RunFor(seconds);
}
