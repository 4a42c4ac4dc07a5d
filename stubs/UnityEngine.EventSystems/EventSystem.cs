// Stand-in for UnityEngine.EventSystems: the current EventSystem, pointer data and a UI raycast over Graphics.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        // Screen-space rule of this stand-in: a UI element's screen rectangle is centred at its
        // transform's world position (x, y) and has the size of its RectTransform's sizeDelta.
        // Every active, enabled Graphic with raycastTarget whose rectangle holds the pointer is a hit.
        // Hits are ordered as drawn on top first: deeper in the hierarchy first, then
        // the one found later by FindObjectsOfType.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<Graphic> hits = new List<Graphic>();
            foreach (Graphic graphic in FindObjectsOfType<Graphic>())
            {
                if (graphic.isActiveAndEnabled && graphic.raycastTarget && Contains(graphic, eventData.position))
                {
                    hits.Add(graphic);
                }
            }
            List<(Graphic graphic, int depth, int order)> sorted = new List<(Graphic, int, int)>();
            for (int i = 0; i < hits.Count; i++)
            {
                sorted.Add((hits[i], Depth(hits[i].transform), i));
            }
            sorted.Sort((a, b) => a.depth != b.depth ? b.depth.CompareTo(a.depth) : b.order.CompareTo(a.order));
            foreach ((Graphic graphic, int depth, int order) hit in sorted)
            {
                raycastResults.Add(new RaycastResult { gameObject = hit.graphic.gameObject });
            }
        }

        private static bool Contains(Graphic graphic, Vector2 point)
        {
            RectTransform rectTransform = graphic.transform as RectTransform;
            if (rectTransform == null)
            {
                return false;
            }
            Vector3 centre = rectTransform.position;
            Vector2 size = rectTransform.sizeDelta;
            return Mathf.Abs(point.x - centre.x) <= size.x * 0.5f && Mathf.Abs(point.y - centre.y) <= size.y * 0.5f;
        }

        private static int Depth(Transform transform)
        {
            int depth = 0;
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                depth++;
            }
            return depth;
        }
    }
}
