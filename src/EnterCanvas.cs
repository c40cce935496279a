/*
 * Shows and hides a prompt canvas through one shared instance. FadeIn and FadeOut set the fade
 * direction, and Update steps a shared amount, lerping each listed image toward opaque white and
 * the text toward opaque black. FadeIn also switches to the inside or outside reading snapshot,
 * plays and unmutes sound 0, records the player position and enables raycasts. FadeOut reverses
 * the snapshot and sound and disables raycasts.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class EnterCanvas : SoundBase {

    [SerializeField] Image[] images;

    [SerializeField] private Text enter;

    /// <summary>
    /// Not reset between fades, so a FadeOut during a FadeIn reverses from the current value. With
    /// dir 2 a full fade takes about 0.5 s; at a deltaTime of 0.02, each frame adds 0.04.
    /// </summary>
    float amount = 0;
    bool fadingIn;

    bool isFading = false;
    [SerializeField] Canvas canvas;

    GameObject[] Children;

    public static EnterCanvas _EC;
    GraphicRaycaster gr;

    Color c_full = new Color(1, 1, 1, 1f);
    Color c_fullblack = new Color(0, 0, 0, 1f);
    Color c_alphaBlack = new Color(0, 0, 0, 0f);
    Color c_alpha = new Color(1f, 1, 1, 0f);

    float dir = 2f;

    #region doorModes
    
    /// <summary>
    /// Children is filled in Start, so both layer methods need Start to have run; it holds this
    /// object and its active descendants only.
    /// </summary>
    public void LocateWhilstInside()
    {
        foreach(GameObject i in Children)
        {
            i.layer = LayerMask.NameToLayer("RoomForCam");
        }
    }

    public void LocateRevert()
    {
        foreach (GameObject i in Children)
        {
            i.layer = LayerMask.NameToLayer("Default");
        }
    }

    public void teleport(Vector3 v)
    {
        transform.position = v;
        PointGrabber.instance.SaveRekt(GetComponent<RectTransform>());
    }
    #endregion


    private void Awake()
    {
        _EC = this;
        gr = GetComponent<GraphicRaycaster>();
    }

    private void Start()
    {
        Transform[] decendants = GetComponentsInChildren<Transform>();
        Children = new GameObject[decendants.Length];
   
        for (int i = 0; i < decendants.Length; i++)
        {
            Children[i] = decendants[i].gameObject;
        }
    }

    void Update () {		
		if (isFading)
        {
            fading();
        }

    }

    void fading()
    {
        // amount can overshoot 1 or 0 by one step. Color.Lerp clamps t, so colours stay in range,
        // and the next fade starts from the overshoot.
        amount += (dir * Time.deltaTime);

        foreach(Image i in images)
        {
            i.color = Color.Lerp(c_alpha, c_full, amount);
        }

        enter.color = Color.Lerp(c_alphaBlack, c_fullblack, amount);

        if (fadingIn)
        {
            if (amount >= 1f)
            {
                isFading = false;
            }
        }
        else if (!fadingIn)
        {
            if (amount<=0f)
            {
                isFading = false;
            }
        }

    }

    public void FadeIn()
    {
        if (SnapShotManager._snap.Outside)
        {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside_Reading_Text_Box, 0.5f);
        }
        else if (!SnapShotManager._snap.Outside)
        {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Inside_Reading_Text_Box, 0.5f);
        }

        dir = Mathf.Abs(dir);
        fadingIn = true;
        isFading = true;
        Play(0);

        Mute(0, false);

        SaveLoad.UpdatePlayerPos();
        gr.enabled = true;
        PointGrabber.instance.SaveRekt(GetComponent<RectTransform>());
    }

    public void FadeOut()
    {
        if (SnapShotManager._snap.Outside)
        {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside, 0.5f);
        }
        else if (!SnapShotManager._snap.Outside)
        {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Inside, 0.5f);
        }

        // Taking the absolute value and then negating makes dir negative whatever its sign was.
        dir = Mathf.Abs(dir);
        dir = dir * -1;
        fadingIn = false;
        isFading = true;
        Mute(0, true);
        Stop(0);
        gr.enabled = false;
        PointGrabber.instance.SetDisable();
    }

    private void OnEnable()
    {
        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    private void OnDisable()
    {
        SceneManager.activeSceneChanged -= SceneManager_activeSceneChanged;
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    /// <summary>
    /// Runs on every active-scene change, and the handler below runs on every scene load, including
    /// additive loads.
    /// </summary>
    void SceneManager_activeSceneChanged(Scene arg0, Scene arg1)
    {
        canvas.enabled = false;
        canvas.enabled = true;
    }
    void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        canvas.enabled = false;
        canvas.enabled = true;
    }
}
