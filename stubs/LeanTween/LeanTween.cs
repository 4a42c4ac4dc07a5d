// Stand-in for LeanTween: colour, rotate-around and scale tweens on GameObjects, run as linear
// tweens of the DOTween stand-in on scaled time.
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    internal readonly Tweener tween;

    internal LTDescr(Tweener tween)
    {
        this.tween = tween;
    }

    public LTDescr setFromColor(Color color)
    {
        tween.From = new[] { color.r, color.g, color.b, color.a };
        return this;
    }
}

public static class LeanTween
{
    // Tweens the colour of the object's SpriteRenderer, UI Graphic or other Renderer's material.
    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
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
        return Add(gameObject, () => { Color c = get(); return new[] { c.r, c.g, c.b, c.a }; },
            v => set(new Color(v[0], v[1], v[2], v[3])), new[] { to.r, to.g, to.b, to.a }, time);
    }

    // Turns the object by degrees about the axis (through its own position) over time.
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float degrees, float time)
    {
        Quaternion from = Quaternion.identity;
        return Add(gameObject, () => { from = gameObject.transform.rotation; return new[] { 0f }; },
            v => gameObject.transform.rotation = Quaternion.AngleAxis(v[0], axis) * from, new[] { degrees }, time);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform transform = gameObject.transform;
        return Add(gameObject, () => new[] { transform.localScale.x, transform.localScale.y, transform.localScale.z },
            v => transform.localScale = new Vector3(v[0], v[1], v[2]), new[] { to.x, to.y, to.z }, time);
    }

    // Linear over scaled time; a tween whose object is destroyed is dropped.
    private static LTDescr Add(GameObject gameObject, Func<float[]> getter, Action<float[]> setter, float[] to, float time)
    {
        return new LTDescr(new Tweener(gameObject, getter, setter, to, time) { ease = Ease.Linear });
    }
}
