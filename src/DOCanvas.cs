/*
 * Fades a prompt panel's white images and black text in and out. FadeIn and FadeOut set the
 * direction and the flags, and Update then steps amount by dir*deltaTime each frame until it
 * reaches 1 or 0. Both also switch the audio snapshot by scene and by inside or outside. FadeIn
 * turns the raycaster on and registers the panel's rect with PointGrabber, and FadeOut turns both
 * off. Awake publishes a single static instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class DOCanvas : MonoBehaviour {
    /// <summary>
    /// Re-registers the rect after moving, so PointGrabber picks up the new offsets.
    /// </summary>
    public void teleport(Vector3 v) {
        transform.position = v;
        PointGrabber.instance.SaveRekt(GetComponent<RectTransform>());
    }
    [SerializeField]
    private Image[] images;
    [SerializeField]
    private Text enter;
    private Color c_full = new Color(1f, 1f, 1f, 1f);
    private Color c_fullblack = new Color(0f, 0f, 0f, 1f);
    private Color c_alphaBlack = new Color(0f, 0f, 0f, 0f);
    private Color c_alpha = new Color(1f, 1f, 1f, 0f);
    float amount;
    /// <summary>
    /// With magnitude 2, a full fade from 0 to 1 takes about 0.5 s.
    /// </summary>
    private float dir = 2;
    private bool fadingIn;
    private bool isFading;
    public static DOCanvas _DO;
    private void Awake() {
        _DO = this;
        gr = GetComponent<GraphicRaycaster>();
    }

    GraphicRaycaster gr;
    // Update is called once per frame
    void Update () {
        if (isFading) {
            fading();
        }
    }
    void fading () {
        // amount is not clamped and can overshoot, for example 0.98 + 0.04 = 1.02. Color.Lerp
        // clamps its factor, so the colours stay valid. Reversing mid-fade continues from the
        // current amount.
        amount+= (dir*Time.deltaTime);
        foreach(Image img in images) {
            img.color = Color.Lerp(c_alpha, c_full, amount);
        }
        enter.color = Color.Lerp(c_alphaBlack, c_fullblack, amount);
        if (fadingIn) {
            if (amount >= 1) {
                isFading = false;
            }
        }else if (!fadingIn) {
            if (amount <= 0) {
                isFading = false;
            }
        }
    }
    public void FadeIn(string s) {
        // finalScene is checked before Outside, so the outro snapshot wins when both are set.
        if (SnapShotManager._snap.finalScene) {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outro_Level_Reading_Textbox, 0.5f);
        }else if (SnapShotManager._snap.Outside) {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside_Reading_Text_Box, 0.5f);
        } else if (!SnapShotManager._snap.Outside) {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Inside_Reading_Text_Box, 0.5f);
        }
        enter.text = s;
        // Abs restores a positive direction after FadeOut has negated it.
        dir = Mathf.Abs(dir);
        fadingIn = true;
        isFading =  true;
        // The player position is saved each time a prompt is shown.
        SaveLoad.UpdatePlayerPos();
        gr.enabled = true;
        PointGrabber.instance.SaveRekt(GetComponent<RectTransform>());
    }
    public void FadeOut () {
        if (SnapShotManager._snap.finalScene) {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outro_Level, 0.5f);
        } else if (SnapShotManager._snap.Outside) {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside, 0.5f);
        } else if (!SnapShotManager._snap.Outside) {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Inside, 0.5f);
        }
        dir = Mathf.Abs(dir);
        dir *= -1f;
        fadingIn = false;
        isFading = true;
        gr.enabled = false;
        PointGrabber.instance.SetDisable();
    }
}
