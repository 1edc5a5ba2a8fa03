// A plain stand-in for the Unity engine: a UI Image holds a sprite; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
