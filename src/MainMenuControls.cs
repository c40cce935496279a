/*
 * Runs the main menu: Awake registers the static _PM, switches the audio snapshot, checks for a
 * save file and enters the Paused state. Stick or keyboard input moves currentSelection through
 * Start, Continue, Controls and Exit, skipping Continue when no save exists, and lights the
 * matching entry in SelectionGOs. Mouse handlers reach the same logic through Select and
 * SelectClick. Choosing Start with a save present opens a yes/no question before that save is
 * deleted. Scene loading is handed to mainMenuFadeOut, and the fade coroutines wait in real time
 * so they keep running when Time.timeScale is zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuControls : MonoBehaviour
{
    /// <summary>
    /// Menu entry graphics, all faded together by FadeIN and FadeOut.
    /// </summary>
    [SerializeField] Graphic[] selections;
    /// <summary>
    /// Highlight objects indexed by the selectedItems value, so their order must be Start,
    /// Continue, Controls, Exit.
    /// </summary>
    [SerializeField] GameObject[] SelectionGOs;
    [SerializeField] GameObject Controls;
    [SerializeField] GameObject NewGameQuestion;

    public enum GameStates { Running, Paused, Question };
    public enum QuestionItems { No, Yes, Null };
    public static MainMenuControls _PM;
    [SerializeField]
    mainMenuFadeOut mmfo;
    [SerializeField] Button btnContinue;
    [SerializeField] Color FadedTextColor;
    [SerializeField] Color ActiveTextColor;
    /// <summary>
    /// True when SaveLoad found a save file; it decides whether Continue can be chosen and whether
    /// starting asks the question first.
    /// </summary>
    bool canLoad = false;

    [SerializeField] Color qRed;
    [SerializeField] Color qFade;

    GameStates currentGameState;

    public enum selectedItems
    {
        Start,
        Continue,
        Controls,
        Exit
    }
    selectedItems currentSelection;

    QuestionItems QI;

    [SerializeField] Graphic BackDrop; //the drop at the bottom
    [SerializeField] Graphic[] remainders; //items remaining on screen after trirgger pulled
    /// <summary>
    /// Value written to Time.timeScale when FadeOut finishes.
    /// </summary>
    float timeScale;

    /// <summary>
    /// True while one of the timed coroutines is running.
    /// </summary>
    bool delaying = false;

    //for input
    [SerializeField] Text yes;
    [SerializeField] Text no;


    /// <summary>
    /// Resets the selection to Start; the Continue button is only switched on here, never off.
    /// </summary>
    private void CheckCanLoad()
    {
        currentSelection = selectedItems.Start;
        canLoad = SaveLoad.CheckLoadFile();
        if (canLoad)
        {
            btnContinue.interactable = true;
        }
    }

    void Awake()
    {
        _PM = this; //public
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside, 0);
        CheckCanLoad();

        PauseGame();
    }

    public GameStates GetGameState()
    {
        return currentGameState;
    }

    public void PauseGame()
    {
        currentGameState = GameStates.Paused;
    }

    void UnPause()
    {
    }

    /// <summary>
    /// Waits t seconds of real time in 0.1 second steps, then fades the remainders and menu entries
    /// from transparent to opaque over half a second. For t = 0.25 the loop waits three times
    /// (0.25, 0.15 and 0.05 are all above zero), about 0.3 seconds in total. Real-time waits and
    /// the ignoreTimeScale flag keep it working with the game paused.
    /// </summary>
    IEnumerator FadeIN(float t)
    {
        delaying = true;
        while (t > 0)
        {
            t -= 0.1f;

            yield return new WaitForSecondsRealtime(0.1f);
        }

        foreach (Graphic g in remainders)
        {
            // Alpha is snapped to zero before the object is activated, so it does not show at full
            // opacity before the fade starts.
            g.CrossFadeAlpha(0, 0, true);
            g.gameObject.SetActive(true);
            g.CrossFadeAlpha(1, 0.5f, true);
        }

        SelectionGOs[0].SetActive(true);
        foreach (Graphic g in selections)
        {
            g.CrossFadeAlpha(0, 0, true);
            g.CrossFadeAlpha(1, 0.5f, true);
        }

        delaying = false;
    }

    /// <summary>
    /// Starts every fade-out at once, waits t real seconds, then deactivates all menu objects, sets
    /// the state to Running and reverts the audio snapshot. With t below one second the backdrop is
    /// switched off before its one-second fade ends.
    /// </summary>
    IEnumerator FadeOut(float t)
    {
        delaying = true;
        BackDrop.CrossFadeAlpha(0, 1, true); //fade out the back image that the remainders sit on

        foreach (Graphic g in selections)
        {
            g.CrossFadeAlpha(0, 0.5f, true);
        }
        foreach (Graphic g in remainders)
        {
            g.CrossFadeAlpha(0, 0.5f, true);
        }

        while (t > 0)
        {
            t -= 0.1f;

            yield return new WaitForSecondsRealtime(0.1f);
        }

        foreach (Graphic g in remainders)
        {
            g.gameObject.SetActive(false);
        }
        foreach (GameObject g in SelectionGOs)
        {
            g.SetActive(false);
        }
        BackDrop.gameObject.SetActive(false);
        SelectionGOs[0].SetActive(false);

        currentGameState = GameStates.Running;
        Time.timeScale = timeScale;
        SnapShotManager._snap.Revert();
        delaying = false;
    }

    /// <summary>
    /// Holds delaying true for t real seconds without changing any visuals.
    /// </summary>
    IEnumerator delayer(float t)
    {
        delaying = true;
        while (t > 0)
        {
            t -= 0.1f;

            yield return new WaitForSecondsRealtime(0.1f);
        }

        delaying = false;
    }

    void OpenControls()
    {
        Controls.SetActive(true);
    }

    void CloseControls()
    {
        Controls.SetActive(false);
    }

    void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Turns every highlight off and then turns Me on, leaving Me as the only highlight showing.
    /// </summary>
    void SetActiveAccept(GameObject Me)
    {
        foreach (GameObject SelectGO in SelectionGOs)
        {
            SelectGO.SetActive(false);
        }

        Me.SetActive(true);
    }

    /// <summary>
    /// Shows the overwrite question with No as the starting choice.
    /// </summary>
    void QuestionContinue()
    {
        currentGameState = GameStates.Question;
        QI = QuestionItems.No;
        NewGameQuestion.SetActive(true);
    }

    /// <summary>
    /// Without a save a new game starts at once; with one the overwrite question is asked first.
    /// </summary>
    public void BtnNewGame()
    {
        if (!canLoad)
        {
            mmfo.NewGame();
        }
        else if (canLoad)
        {
            QuestionContinue();
        }

    }

    public void BtnContinueGame()
    {
        mmfo.LoadGame();
    }

    public void BtnQuit()
    {
        Quit();
    }

    /// <summary>
    /// Confirm action: plays the select sound and acts on currentSelection; on Controls it toggles
    /// the controls panel open or shut.
    /// </summary>
    void InputA()
    {
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Select);
        switch (currentSelection)
        {
            case selectedItems.Start:
                {
                    BtnNewGame();
                    break;
                }
            case selectedItems.Continue:
                {
                    mmfo.LoadGame();
                    break;
                }
            case selectedItems.Controls:
                {
                    if (Controls.activeInHierarchy == false)
                    {
                        OpenControls();
                    }
                    else if (Controls.activeInHierarchy == true)
                    {
                        CloseControls();
                    }
                    break;
                }
            case selectedItems.Exit:
                {
                    Quit();
                    break;
                }
        }
    }

    /// <summary>
    /// Back action: closes the controls panel if it is showing, otherwise it calls UnPause.
    /// </summary>
    void InputB()
    {
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Back);
        if (Controls.activeInHierarchy == false)
        {
            UnPause();
        }
        else if (Controls.activeInHierarchy == true)
        {
            CloseControls();
        }

    }

    /// <summary>
    /// Moves the selection when the stick is pushed past 0.4 either way, wrapping from Exit to
    /// Start and back, and steps over Continue when canLoad is false. Example with no save and v =
    /// 0.8 at Start: the selection becomes Controls and highlight index 2 is lit. The move sound
    /// plays on every call, even inside the dead zone or with the controls panel open.
    /// </summary>
    void Vertical(float v)
    {
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);
        if (Controls.activeInHierarchy == false)
        {
            if (v > 0.4f)
            {
                switch (currentSelection)
                {
                    case selectedItems.Start:
                        if (canLoad)
                        {
                            currentSelection = selectedItems.Continue;
                        }
                        else
                        {
                            currentSelection = selectedItems.Controls;
                        }
                        break;
                    case selectedItems.Continue:
                        currentSelection = selectedItems.Controls;
                        break;
                    case selectedItems.Controls:
                        currentSelection = selectedItems.Exit;
                        break;
                    case selectedItems.Exit:
                        currentSelection = selectedItems.Start;
                        break;
                    default:
                        break;
                }
            }
            else if (v < -0.4f)
            {
                switch (currentSelection)
                {
                    case selectedItems.Start:
                        currentSelection = selectedItems.Exit;
                        break;
                    case selectedItems.Continue:
                        currentSelection = selectedItems.Start;
                        break;
                    case selectedItems.Controls:
                        if (canLoad)
                        {
                            currentSelection = selectedItems.Continue;
                        }
                        else
                        {
                            currentSelection = selectedItems.Start;
                        }
                        break;
                    case selectedItems.Exit:
                        currentSelection = selectedItems.Controls;
                        break;
                }
            }

            // Runs even when v is inside the dead zone, lighting the current entry again.
            SetActiveAccept(SelectionGOs[(int)currentSelection]);
        }
    }

    /// <summary>
    /// A push past 0.4 in either direction flips the question between No and Yes and swaps the two
    /// text colours, so left and right act the same on this two-choice prompt.
    /// </summary>
    void Horizontal(float h)
    {
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);
        if (Controls.activeInHierarchy == false)
        {
            if (h > 0.4f)
            {
                switch (QI)
                {
                    case QuestionItems.No:
                        QI = QuestionItems.Yes;
                        yes.color = qRed;
                        no.color = qFade;
                        break;
                    case QuestionItems.Yes:
                        QI = QuestionItems.No;
                        yes.color = qFade;
                        no.color = qRed;
                        break;
                }
            }
            else if (h < -0.4f)
            {
                switch (QI)
                {
                    case QuestionItems.No:
                        QI = QuestionItems.Yes;
                        yes.color = qRed;
                        no.color = qFade;
                        break;
                    case QuestionItems.Yes:
                        QI = QuestionItems.No;
                        yes.color = qFade;
                        no.color = qRed;
                        break;
                }
            }
        }
    }

    void StartButton()
    {
        Controls.SetActive(false);
        UnPause();
    }

    /// <summary>
    /// Confirming the question means overwrite: the save is deleted before the new game starts
    /// loading.
    /// </summary>
    public void InputQuestionA()
    {
        SaveLoad.DeleteGame();
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Select);
        mmfo.NewGame();
    }

    /// <summary>
    /// Declines the overwrite, hides the question and returns to the Paused menu state.
    /// </summary>
    public void InputQuestionB()
    {
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Back);
        NewGameQuestion.SetActive(false);
        currentGameState = GameStates.Paused;
    }

    /// <summary>
    /// Mouse path; Continue is ignored when no save exists, so it cannot be highlighted.
    /// </summary>
    public void Select(selectedItems t)
    {
        if (t != selectedItems.Continue || canLoad)
        {
            PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);
            currentSelection = t;
            SetActiveAccept(SelectionGOs[(int)currentSelection]);
        }
    }

    /// <summary>
    /// SelectClick, SelectQuestionClick and CloseController are the public entry points mouse
    /// handlers use to reach the private input methods.
    /// </summary>
    public void SelectClick()
    {
        InputA();
    }

    public void SelectQuestionClick()
    {
        InputQuestionA();
    }
    public void CloseController()
    {
        InputB();
    }
}
