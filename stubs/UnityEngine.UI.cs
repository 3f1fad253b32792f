// Stand-in for Unity's UI components (UnityEngine.UI), which can't be had here: the state the scripts
// set and read; the example draws it as text and presses the buttons.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = new Color(0.2f, 0.2f, 0.2f, 1);
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue;
        public float maxValue = 1;

        /// <summary>Kept between minValue and maxValue.</summary>
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }
}
