// A plain stand-in for the engine's UI (canvas, graphics, buttons), its event system and its
// assertions namespace, written from the game's callers. Nothing is drawn: a graphic's shown
// colour and alpha live on its CanvasRenderer, where the game and the host read them.
using System.Collections;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        // UI components live on a RectTransform.
        internal override void OnComponentAdded()
        {
            if (!(transform is RectTransform)) gameObject.AddComponent<RectTransform>();
        }
    }

    public class CanvasRenderer : Component
    {
        Color shown = Color.white;

        public void SetColor(Color color) { shown = color; }
        public Color GetColor() { return shown; }
        public void SetAlpha(float alpha) { shown.a = alpha; }
        public float GetAlpha() { return shown.a; }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin { get; }
        public Vector2 offsetMax { get; }
    }

    public static class RectTransformUtility
    {
        // Orthographic projection of the camera's view onto the screen; no camera means the point
        // is already in screen space.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 d = worldPoint - cam.transform.position;
            float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
            return new Vector2((d.x / w + 1f) * 0.5f * Screen.width, (d.y / h + 1f) * 0.5f * Screen.height);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        IEnumerator fade;

        public Color color { get; set; } = Color.white;

        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer cr = GetComponent<CanvasRenderer>();
                if (cr == null) cr = gameObject.AddComponent<CanvasRenderer>();
                return cr;
            }
        }

        // A graphic always comes with its CanvasRenderer, on a RectTransform.
        internal override void OnComponentAdded()
        {
            if (!(transform is RectTransform)) gameObject.AddComponent<RectTransform>();
            if (GetComponent<CanvasRenderer>() == null) gameObject.AddComponent<CanvasRenderer>();
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            Color to = canvasRenderer.GetColor();
            to.a = alpha;
            CrossFade(to, duration, ignoreTimeScale);
        }

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            if (!useAlpha) targetColor.a = canvasRenderer.GetColor().a;
            CrossFade(targetColor, duration, ignoreTimeScale);
        }

        // A new fade replaces the running one; with no time to run, or on an inactive object, the
        // renderer jumps straight to the target.
        void CrossFade(Color to, float duration, bool ignoreTimeScale)
        {
            if (fade != null) StopCoroutine(fade);
            fade = null;
            CanvasRenderer cr = canvasRenderer;
            if (duration <= 0f || !gameObject.activeInHierarchy) { cr.SetColor(to); return; }
            fade = Fade(cr, cr.GetColor(), to, duration, ignoreTimeScale);
            StartCoroutine(fade);
        }

        IEnumerator Fade(CanvasRenderer cr, Color from, Color to, float duration, bool ignoreTimeScale)
        {
            for (float t = 0f; t < duration; )
            {
                yield return null;
                t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                cr.SetColor(Color.Lerp(from, to, t / duration));
            }
            cr.SetColor(to);
            fade = null;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        // Host-facing (not in the engine): whether the pointer is over the UI this frame.
        public static bool pointerOverUI;

        public bool IsPointerOverGameObject(int pointerId) { return pointerOverUI; }

        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }
    }

    public class PointerEventData { }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.Assertions
{
    // The game only names the namespace; it calls no assertion.
    public static class Assert { }
}
