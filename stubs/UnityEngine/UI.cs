// A plain stand-in for the Unity engine's UI, not the engine itself: the widgets the game sets, and a
// button whose click the host calls.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Button : MonoBehaviour
    {
        public Action onClick;
    }
}
