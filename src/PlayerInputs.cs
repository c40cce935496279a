/*
 * Persistent singleton that turns touches, on-screen buttons and keyboard axes into static events
 * and polled stick and button values. Update runs the reader picked by currentState: FullMovement
 * checks touches for jump, Credits reads BtnX, and the other states read nothing. Button events go
 * through TryEvent, which fires once per press using the shared bBtnDown latch and clears it on
 * release. On-screen direction buttons call Left/Right/Up/Down and the release methods, which
 * remember each button's state so releasing one direction falls back to the opposite one if it is
 * still held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CnControls;

public class PlayerInputs : MonoBehaviour
{
    public delegate void BtnDown();
    public delegate void Magnitude(float h, float v);

    public enum ButtonTypes
    {
        OnCommandInteract,
        OnCommandBack,
        OnCommandMenu,
        OnCommandInventory,
        OnCommandJump,
        OnCommandMove,
        OnLevelLoad
    }

    /// <summary>
    /// Static, so subscriptions outlive any one instance and are only dropped when UnSubscribeAll
    /// assigns null.
    /// </summary>
    public static event BtnDown OnCommandInteract;
    public static event BtnDown OnCommandBack;
    public static event BtnDown OnCommandMenu;
    public static event BtnDown OnCommandInventory;
    public static event BtnDown OnCommandJump;
    public static event Magnitude OnMove;

    public enum GameStates { PauseMenu, FullMovement, NoControl, Inventory, Credits };
    /// <summary>
    /// Picks the reader GetInputType runs each frame; only FullMovement and Credits read any input.
    /// </summary>
    public GameStates currentState = GameStates.FullMovement;

    [HideInInspector]
    public float LHorizontal, LVertical;
    /// <summary>
    /// Raw axis values; the Get...Down methods compare against exactly 1, so a partial value does
    /// not count as pressed.
    /// </summary>
    private float LStickButton, RHorizontal, RVertical, RStickButton, dpadLR, dpadUD, btnX, btnY, btnA, btnB, E, WS, AD, SPC, TAB, ESC, startButton, selectButton, LShoulder, RShoulder, LTrigger, RTrigger;
    /// <summary>
    /// Set in Awake to the first instance; later copies destroy themselves.
    /// </summary>
    public static PlayerInputs _PI;


    private bool xbox360;
    private float keyboardCheckSum;
    private float ControllerCheckSum;

    bool bDefaultInputDelayActive;
    /// <summary>
    /// One latch shared by every event fired through TryEvent, so while any such press is held no
    /// other TryEvent call fires.
    /// </summary>
    bool bBtnDown = false;

    void OnEnable()
    {
        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }
    void OnDisable()
    {
        SceneManager.activeSceneChanged -= SceneManager_activeSceneChanged;
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    [SerializeField]
    Canvas canvas;
    [SerializeField]
    SimpleJoystick sj;
    MoveButtonStates Lbtn, Rbtn, Ubtn, Dbtn;

    /// <summary>
    /// arg1 is the newly active scene; the canvas is switched off and on again for every scene
    /// except one named Credits.
    /// </summary>
    private void SceneManager_activeSceneChanged(Scene arg0, Scene arg1)
    {
        if (arg1.name != "Credits")
        {
            canvas.enabled = false;
            canvas.enabled = true;
        }
    }

    /// <summary>
    /// For sceneLoaded the loaded scene arrives as arg0, so the Credits check uses the first
    /// argument here.
    /// </summary>
    private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        if (arg0.name != "Credits")
        {
            canvas.enabled = false;
            canvas.enabled = true;
        }
    }

    
    
    /// <summary>
    /// Assigning null removes every subscriber of that event, not just one caller's; OnLevelLoad
    /// instead detaches the scene callbacks, which OnEnable attaches again the next time the
    /// component is enabled.
    /// </summary>
    public void UnSubscribeAll(ButtonTypes bt)
    {
        switch (bt)
        {
            case ButtonTypes.OnCommandInteract:
                OnCommandInteract = null;
                break;
            case ButtonTypes.OnCommandBack:
                OnCommandBack = null;
                break;
            case ButtonTypes.OnCommandMenu:
                OnCommandMenu = null;
                break;
            case ButtonTypes.OnCommandInventory:
                OnCommandInventory = null;
                break;
            case ButtonTypes.OnCommandJump:
                OnCommandJump = null;
                break;
            case ButtonTypes.OnCommandMove:
                OnMove = null;
                break;
            case ButtonTypes.OnLevelLoad:
                SceneManager.activeSceneChanged -= SceneManager_activeSceneChanged;
                SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
                break;
        }
    }

    /// <summary>
    /// Trace: f=1 with the latch clear fires e and sets the latch; f=1 next frame does nothing; f=0
    /// with no key held clears it so the next press fires. A held keyboard key keeps the latch set
    /// even when f is 0.
    /// </summary>
    void TryEvent(BtnDown e, float f)
    {
        //Checks if we are subbed to the event, if the delay is not active and the buttons value is more then 0
        if (e != null && !bDefaultInputDelayActive && f != 0f && !bBtnDown)
        {
            bBtnDown = true;
            e();
        }
        else if (bBtnDown && f == 0 && !Input.anyKey)
            bBtnDown = false;
    }

    /// <summary>
    /// Reports the last stored ESC value and does not reset it, so it stays true until overwritten.
    /// </summary>
    public bool GetStartButtonDown()
    {
        if (startButton == 1)
        {
            return true;
        }
        return false;
    }

    /// Xbox360 controller buttons, wrapped into methods
    public bool GetButtonXDown()
    {
        if (btnX == 1)
        {
            btnX = 0;
            return true;
        }
        return false;
    }

    public bool GetButtonYDown()
    {
        if (btnY == 1)
        {
            return true;
        }
        return false;
    }
    public bool GetButtonADown()
    {
        if (btnA == 1)
        {
            return true;
        }
        return false;
    }
    public bool GetButtonBDown()
    {
        if (btnB == 1)
        {
            return true;
        }
        return false;
    }
    public float GetLHorizontal()
    {
        return LHorizontal;
    }

    public float GetLVertical()
    {
        return LVertical;
    }

    void GetInputType()
    {
        switch (currentState)
        {
            case GameStates.FullMovement:
                FullControl();
                break;
            case GameStates.NoControl:
                break;
            case GameStates.PauseMenu:
                break;
            case GameStates.Inventory:
                break;
            case GameStates.Credits:
                CreditInput();
                break;
        }
    }

    /// <summary>
    /// Clears the stick and face buttons; startButton is left as it was.
    /// </summary>
    public void NullMovement()
    {
        LHorizontal = 0;
        LVertical = 0;
        btnY = 0;
        btnX = 0;
        btnB = 0;
        btnA = 0;
    }

    /// <summary>
    /// Only BtnX is read in Credits, so GetButtonXDown is the one query that changes in that state.
    /// </summary>
    void CreditInput()
    {
        btnX = Input.GetAxisRaw("BtnX");
    }


    /// <summary>
    /// Each active touch not over a UI element tries a jump through TryEvent, so with several
    /// fingers down only the first fires. An Ended touch clears the latch; a Canceled one does not.
    /// </summary>
    void CheckTouchesJump()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                if (!EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                    TryEvent(OnCommandJump, 1);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                bBtnDown = false;
            }
        }
    }

    void FullControl()
    {
        CheckTouchesJump();
    }

    void Keyboard()
    {
        // E feeds both the interact event and btnX, and SPACE both the jump event and btnA.
        E = Input.GetAxisRaw("E");
        WS = Input.GetAxisRaw("WS");
        AD = Input.GetAxisRaw("AD");
        ESC = Input.GetAxisRaw("ESC");
        SPC = Input.GetAxisRaw("SPACE");
        TAB = Input.GetAxisRaw("TAB");
        keyboardCheckSum = Mathf.Abs(E + WS * 1.1f + AD * 1.2f + ESC + SPC + TAB);

        TryEvent(OnCommandInteract, E);
        TryEvent(OnCommandJump, SPC);
        btnX = E;
        LVertical = WS;
        startButton = ESC;
        btnY = TAB;
        btnA = SPC;

        keyboardCheckSum = 0;
    }

    /// Get Keyboard Buttons
    void KeyboardPauseMenu()
    {
        E = Input.GetAxisRaw("E");
        WS = Input.GetAxisRaw("WS");
        AD = Input.GetAxisRaw("AD");
        ESC = Input.GetAxisRaw("ESC");
        SPC = Input.GetAxisRaw("SPACE");
        TAB = Input.GetAxisRaw("TAB");
        // WS and AD are weighted 1.1 and 1.2 so opposite presses do not cancel: WS=-1, AD=1 gives
        // |-1.1+1.2| = 0.1, not 0.
        keyboardCheckSum = Mathf.Abs(E + WS * 1.1f + AD * 1.2f + ESC + SPC + TAB);
        // Values are copied, and the keyboard reported to PlayerInfo, only when some key gave a
        // nonzero reading.
        if (keyboardCheckSum > 0)
        {
            btnA = E;
            LHorizontal = AD;
            LVertical = WS;
            startButton = ESC;
            btnY = TAB;
            PlayerInfo._PI.setKeyboard();
            keyboardCheckSum = 0;
        }
    }

    private void Awake()
    {
        //Logic gets called before any other script does. If no instance of PlayerInput exists yet,
        //this one becomes it and will remain for the life of the game using DontDestroyOnLoad();
        //a copy that a later scene brings is destroyed.
        if (_PI == null)
        {
            _PI = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private void Start()
    {
        Extensions.OnStart();
        // Needs PlayerInfo._PI to exist by the time Start runs.
        PlayerInfo._PI.setKeyboard();
    }

    void Update()
    {
        GetInputType();
    }

    public void Menu()
    {
        PauseMenu._PM.PauseGame();
    }

    /// <summary>
    /// Horizontal is -1 for left and +1 for right; Up sets LVertical to -1 and Down to +1.
    /// </summary>
    public void Left()
    {
        Lbtn = MoveButtonStates.Pressed;
        LHorizontal = -1;
    }
    public void Right()
    {

        Rbtn = MoveButtonStates.Pressed;
        LHorizontal = 1;
    }
    public void Up()
    {
        Ubtn = MoveButtonStates.Pressed;
        LVertical = -1;
    }
    public void Down()
    {
        Dbtn = MoveButtonStates.Pressed;
        LVertical = 1;
    }
    /// <summary>
    /// Example: hold Left then Right, LHorizontal is 1; releasing Left keeps 1 because Rbtn is
    /// Pressed, releasing Right instead would give -1.
    /// </summary>
    public void WalkReleaseL()
    {
        Lbtn = MoveButtonStates.NotPressed;
        switch (Rbtn)
        {
            case MoveButtonStates.NotPressed:
                LHorizontal = 0;
                break;
            case MoveButtonStates.Pressed:
                LHorizontal = 1;
                break;
        }
    }
    public void WalkReleaseR()
    {
        Rbtn = MoveButtonStates.NotPressed;
        switch (Lbtn)
        {
            case MoveButtonStates.NotPressed:
                LHorizontal = 0;
                break;
            case MoveButtonStates.Pressed:
                LHorizontal = -1;
                break;
        }
    }
    /// <summary>
    /// Mirrors the horizontal release logic for the vertical axis: releasing Up falls back to +1
    /// while Down is held.
    /// </summary>
    public void WalkReleaseU()
    {
        Ubtn = MoveButtonStates.NotPressed;
        switch (Dbtn)
        {
            case MoveButtonStates.NotPressed:
                LVertical = 0;
                break;
            case MoveButtonStates.Pressed:
                LVertical = 1;
                break;
        }
    }
    public void WalkReleaseD()
    {
        Dbtn = MoveButtonStates.NotPressed;
        switch (Ubtn)
        {
            case MoveButtonStates.NotPressed:
                LVertical = 0;
                break;
            case MoveButtonStates.Pressed:
                LVertical = -1;
                break;
        }
    }
    /// <summary>
    /// Zeroes horizontal movement only and leaves Lbtn and Rbtn as they are, so a later
    /// single-button release can restore a direction.
    /// </summary>
    public void WalkRelease()
    {
        LHorizontal = 0;
    }

    enum MoveButtonStates
    {
        NotPressed,
        Pressed
    }

    public enum Control
    {
        Left,
        Right,
        Jump,
        Interact
    }

    /// <summary>
    /// Fires jump directly, bypassing TryEvent and its latch, so an on-screen button can jump while
    /// a touch holds the latch.
    /// </summary>
    public void Jump()
    {
        if (OnCommandJump != null)
            OnCommandJump();
    }

    /// <summary>
    /// Clears the shared latch, letting the next TryEvent press fire again.
    /// </summary>
    public void JumpRelease()
    {
        bBtnDown = false;
    }

    [SerializeField]
    GameObject[] buttons;
    /// <summary>
    /// Shows or hides every on-screen control object together.
    /// </summary>
    public void SetControl(bool b)
    {
        foreach (var a in buttons)
            a.SetActive(b);
    }

    public void SetForDestruction()
    {
        // Only the interact event is cleared; the other static events keep their subscribers after
        // this object is destroyed.
        UnSubscribeAll(ButtonTypes.OnCommandInteract);
        Destroy(this.gameObject);
    }

    public void Enter()
    {
        // The stick is zeroed before interact subscribers run, so they see no movement.
        LHorizontal = 0;
        LVertical = 0;
        if (OnCommandInteract != null)
            OnCommandInteract();
    }
}
