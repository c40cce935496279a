/*
 * Holds the one rect that currently accepts taps. DOCanvas registers its rect with SaveRekt and
 * turns it off with SetDisable. IsTapInActiveRekt converts the stored corner offsets to screen
 * points through Camera.main and tests the click against them.
 */
using UnityEngine;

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
        // The offsets are copied at registration, so later changes to the rect go unseen until
        // SaveRekt is called again.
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

        Vector2 tr = RectTransformUtility.WorldToScreenPoint(Camera.main, recktTopRight);
        Vector2 bl = RectTransformUtility.WorldToScreenPoint(Camera.main, recktBottomLeft);

        // The bounds are inclusive. A click exactly on bl.x or tr.y counts as inside.
        if (click.x >= bl.x && click.x <= tr.x &&
            click.y >= bl.y && click.y <= tr.y) {
            return true;
        }
        return false;
    }
}
