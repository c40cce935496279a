using UnityEngine;

/// <summary>
/// Stores a rect's offsets and answers whether a screen tap falls inside it, while active.
/// </summary>
public class PointGrabber : MonoBehaviour {
    private RectTransform reckt;
    private Vector2 recktTopRight;
    private Vector2 recktBottomLeft;
    public static PointGrabber instance;
    private void Awake() {
        instance = this;
    }
    private bool active = true;
    public void SaveRekt(RectTransform r) {
        reckt = r;
        active = true;
        // SaveRekt must run again after the rect moves; the corners are stored only here.
        recktTopRight = reckt.offsetMax;
        recktBottomLeft = reckt.offsetMin;
    }

    public void SetDisable() {
        active = false;
    }
    public bool IsTapInActiveRekt(Vector2 click) {
        if (!active) {
            return false;
        }
        if (reckt == null) {
            return false;
        }

        // The names are swapped: bl holds the screen point from the top-right offset and tr the
        // bottom-left, and the test below uses them that way round.
        Vector2 bl = RectTransformUtility.WorldToScreenPoint(Camera.main, recktTopRight);
        Vector2 tr = RectTransformUtility.WorldToScreenPoint(Camera.main, recktBottomLeft);

        if (click.x >= tr.x && click.x <= bl.x &&
            click.y >= tr.y && click.y <= bl.y) {
            return true;
        }
        return false;
    }
}
