/*
 * Holds the player's state and the choice between controller and keyboard, shared through the
 * static _PI instance. SetState also turns player input on or off. A FrameSwitcher coroutine fires
 * a 0/1 frame index every half second of real time on either the keyboard or the controller event,
 * chosen by usingController. Delays lock the player for a time, optionally making the rigidbody
 * kinematic, and OnDisable ends them. The class also spawns tablet prefabs that spin toward a
 * target, and maps UI sound names to clip indices for Play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfo : SoundBase
{
    public static PlayerInfo _PI;
    public enum playerStates
    { Normal, Inventory, Map, PlaceTab, Shuffle }

    public enum UISound
    {Back, Move, Pause, Select, Unpause}

    public GameObject MainCamera;
    [SerializeField] private GameObject[] tabs;
    private playerStates myState;
    public delegate void KeyboardFrames(int frame);
    public delegate void SwitchController();
    public delegate void ControllerFrames(int frame);
    public static event KeyboardFrames OnKeyboardFrames;
    public static event ControllerFrames OnControllerFrames;
    public static event SwitchController OnControllerSwitch;
    /* Used to toggle between controller and keyboard frames*/
    private static bool usingController;
    private bool tempControl;
    private bool delayed;
    private WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    public void CreateTablet(int tabpos, ArchLock al, Vector3 endPos)
    {
        Vector3 newPos = transform.position;
        // The spawned tablet always gets z = -10, whatever the player's depth.
        newPos.z = -10;
        GameObject t = Instantiate(tabs[tabpos], newPos, transform.rotation);
        t.GetComponent<MovingTablet>().StartSpin(endPos, al);
    }

    public void SetState(playerStates s)
    {
        // Only Normal and Shuffle leave input enabled; Inventory, Map and PlaceTab disable it.
        if (s == PlayerInfo.playerStates.Normal || s == PlayerInfo.playerStates.Shuffle)
        {
            PlayerInputs._PI.SetControl(true);
        }
        else
        {
            PlayerInputs._PI.SetControl(false);
        }
        myState = s;
    }

    public playerStates GetState()
    {
        return myState;
    }

    private void ControlChanged()
    {
        // The switch event fires only when the value actually changes, so repeated calls with the
        // same mode are silent.
        if (tempControl != usingController)
        {
            usingController = tempControl;
            if (OnControllerSwitch != null)
            {
                OnControllerSwitch();
            }
        }
    }

    /// <summary>
    /// Used for programming within Unity GUI.
    /// </summary>
    public void setKeyboard()
    {
        tempControl = false;
        ControlChanged();
        usingController = false;
    }

    /// <summary>
    /// Used for programming within Unity GUI.
    /// </summary>
    public void setController()
    {
        tempControl = true;
        ControlChanged();
        usingController = true;
    }

    public bool isUsingController()
    {
        return usingController;
    }

    private void Start()
    {
        // A loaded save places the player at the stored position before play starts.
        if (SaveLoad.dataLoaded)
        {
            transform.position = SaveLoad.playerPosition;
        }
        StartCoroutine(FrameSwitcher());
        // Keeps the screen from sleeping during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void Awake()
    {
        _PI = this;
        MainCamera = Camera.main.gameObject;
    }

    private void OnDisable()
    {
        // Stopping coroutines also ends a running Delay early, so its lock and the kinematic body
        // are released here.
        StopAllCoroutines();
        if (delayed)
        {
            delayed = false;
            rbPhysics._rb.SetKinematic(false);
        }
    }

    public void StartDelay(float t)
    {
        // A zero or negative time, or a delay already running, is ignored rather than queued or
        // extended.
        if (t > 0 && delayed == false)
        {
            StartCoroutine(Delay(t));
        }
    }

    /// <summary>
    /// Runs Delay2, which locks without touching the rigidbody; the bool's value is not read.
    /// </summary>
    public void StartDelay(float t, bool DoNotEffectRb)
    {
        if (t > 0 && delayed == false)
        {
            StartCoroutine(Delay2(t));
        }
    }

    public bool IsDelayed()
    {
        return delayed;
    }

    IEnumerator Delay(float t)
    {
        delayed = true;
        rbPhysics._rb.SetKinematic(true);
        // Counted down once per fixed step; for example, t = 0.5 keeps the body kinematic for
        // about half a second.
        while (t > 0f)
        {
            t -= Time.deltaTime;
            yield return wfu;
        }
        delayed = false;
        rbPhysics._rb.SetKinematic(false);
    }

    IEnumerator Delay2(float t)
    {
        delayed = true;
        while (t > 0f)
        {
            t -= Time.deltaTime;
            yield return wfu;
        }
        delayed = false;
    }

    IEnumerator FrameSwitcher()
    {
        int frameNo = 0;
        while (true)
        {
            // Alternates 1, 0, 1, … so listeners get frame 1 first.
            if (frameNo == 0)
            {
                frameNo = 1;
            }
            else if (frameNo == 1)
            {
                frameNo = 0;
            }

            if (isUsingController())
            {
                if (OnControllerFrames != null)
                {
                    OnControllerFrames(frameNo);
                }
            }
            else if (!isUsingController())
            {
                if (OnKeyboardFrames != null)
                {
                    OnKeyboardFrames(frameNo);
                }
            }

            // The wait uses real time, so the frames keep alternating while Time.timeScale is 0
            // during pause.
            yield return new WaitForSecondsRealtime(0.5f);
        }
    }

    public void PlayUI(UISound s)
    {
        // Back plays index 0, Move 1, Pause 2, Select 3 and Unpause 4.
        switch (s)
        {
            case UISound.Back:
                Play(0);
                break;
            case UISound.Move:
                Play(1);
                break;
            case UISound.Pause:
                Play(2);
                break;
            case UISound.Select:
                Play(3);
                break;
            case UISound.Unpause:
                Play(4);
                break;
        }
    }
}
