// A stand-in for the Unity engine's UI, not the engine: the fields that the scripts in src/ set.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color;
    }

    public class Slider : Component
    {
        public float value;
    }
}
