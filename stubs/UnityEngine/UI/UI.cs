// Stand-in for UnityEngine.UI and the RectTransform the UI uses: an Image with its sprite and rect,
// and the raycast filter interface. Nothing is drawn.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class RectTransform : Component
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect = new Rect(0f, 0f, 100f, 100f);
    }

    public static class RectTransformUtility
    {
        /// <summary>The screen point relative to the rect's pivot, with the rect centred on the screen.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - Screen.width * 0.5f, screenPoint.y - Screen.height * 0.5f);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;

        public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
    }
}
