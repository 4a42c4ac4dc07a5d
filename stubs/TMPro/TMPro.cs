// Stand-in for TextMeshPro (TMPro): text components, font asset placeholder, input field and dropdown.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    // A blank font placeholder made in code.
    public class TMP_FontAsset : ScriptableObject
    {
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";

        public TMP_FontAsset font { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : Selectable
    {
        private string _text = "";

        // 0 means no limit; a longer text is cut to the limit, as typing would stop there.
        public int characterLimit { get; set; }

        public string text
        {
            get { return _text; }
            set
            {
                string newText = value ?? "";
                if (characterLimit > 0 && newText.Length > characterLimit)
                {
                    newText = newText.Substring(0, characterLimit);
                }
                _text = newText;
            }
        }
    }

    public class TMP_Dropdown : Selectable
    {
        // The index of the chosen option.
        public int value { get; set; }
    }
}
