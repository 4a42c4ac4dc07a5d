// Test helper: a fresh engine state per test, objects wired as the Inspector would, and the loop.
using System;
using System.Reflection;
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

    /// <summary>
    /// Adds T to a new object and sets its fields before Awake runs, as a scene's saved values are.
    /// </summary>
    public static T Make<T>(string name, params (string field, object value)[] fields)
        where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var component = go.AddComponent<T>();
        Wire(component, fields);
        go.SetActive(true);
        return component;
    }

    public static T Wire<T>(T target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
        {
            Field(target.GetType(), field).SetValue(target, value);
        }
        return target;
    }

    public static object Get(object target, string field) => Field(target.GetType(), field).GetValue(target);

    static FieldInfo Field(Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        for (; type != null; type = type.BaseType)
        {
            var field = type.GetField(name, flags);
            if (field != null)
            {
                return field;
            }
        }
        throw new MissingFieldException(name);
    }

    public static void Run(float seconds) => EngineLoop.RunFor(seconds);
}
