// Stand-in for UnityEngine.UI Selectable and Button: interactable flag, target image and the onClick event.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        private Image _image;

        public bool interactable { get; set; } = true;

        // Unset, it is the Image on the same object, as Unity assigns it to a new button.
        public Image image
        {
            get
            {
                if (_image == null)
                {
                    _image = GetComponent<Image>();
                }
                return _image;
            }
            set { _image = value; }
        }

        public virtual bool IsInteractable()
        {
            return interactable && enabled;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // A player's click: calls the listeners only when the button is active, enabled and interactable.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (gameObject.activeInHierarchy && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }
}
