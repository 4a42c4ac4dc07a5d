// Stand-in for LeanTween: colour, rotate-around and scale tweens on GameObjects, advanced by the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    internal readonly GameObject gameObject;
    internal readonly float time;
    internal float passed;
    internal bool started;
    internal Action start;
    internal Action<float> update;
    internal Color fromColor;
    internal bool hasFromColor;

    internal LTDescr(GameObject gameObject, float time)
    {
        this.gameObject = gameObject;
        this.time = time;
    }

    public LTDescr setFromColor(Color color)
    {
        fromColor = color;
        hasFromColor = true;
        return this;
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> Tweens = new List<LTDescr>();

    static LeanTween()
    {
        EngineLoop.FrameUpdaters.Add(Update);
    }

    // Tweens the colour of the object's SpriteRenderer, UI Graphic or other Renderer's material.
    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        LTDescr d = Add(gameObject, time);
        SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
        Graphic graphic = gameObject.GetComponent<Graphic>();
        Renderer renderer = gameObject.GetComponent<Renderer>();
        Func<Color> get = () => sprite != null ? sprite.color : graphic != null ? graphic.color : renderer != null ? renderer.material.color : Color.white;
        Action<Color> set = c =>
        {
            if (sprite != null)
            {
                sprite.color = c;
            }
            else if (graphic != null)
            {
                graphic.color = c;
            }
            else if (renderer != null)
            {
                renderer.material.color = c;
            }
        };
        d.start = () =>
        {
            if (!d.hasFromColor)
            {
                d.fromColor = get();
            }
        };
        d.update = t => set(Color.Lerp(d.fromColor, to, t));
        return d;
    }

    // Turns the object by degrees about the axis (through its own position) over time.
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float degrees, float time)
    {
        LTDescr d = Add(gameObject, time);
        Quaternion from = Quaternion.identity;
        d.start = () => from = gameObject.transform.rotation;
        d.update = t => gameObject.transform.rotation = Quaternion.AngleAxis(degrees * t, axis) * from;
        return d;
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = Add(gameObject, time);
        Vector3 from = Vector3.zero;
        d.start = () => from = gameObject.transform.localScale;
        d.update = t => gameObject.transform.localScale = Vector3.Lerp(from, to, t);
        return d;
    }

    private static LTDescr Add(GameObject gameObject, float time)
    {
        LTDescr d = new LTDescr(gameObject, time);
        Tweens.Add(d);
        return d;
    }

    // Linear over scaled time; a tween whose object is destroyed is dropped.
    private static void Update()
    {
        foreach (LTDescr d in Tweens.ToArray())
        {
            if (d.gameObject == null)
            {
                Tweens.Remove(d);
                continue;
            }
            if (!d.started)
            {
                d.started = true;
                d.start();
            }
            d.passed += Time.deltaTime;
            float t = d.time <= 0f ? 1f : Mathf.Clamp(d.passed / d.time, 0f, 1f);
            d.update(t);
            if (t >= 1f)
            {
                Tweens.Remove(d);
            }
        }
    }
}
