/*
 * Pauses and resumes the game with a faded overlay menu, reached through the static _PM instance.
 * PauseGame saves the current time scale, sets it to zero and starts FadeIN. UnPause starts
 * FadeOut, which restores that time scale and returns control only after the fade. Both coroutines
 * wait in real time and fade with CrossFadeAlpha ignoring time scale, because game time is stopped
 * while paused. The delaying flag marks a running fade or debounce so that MasterInput ignores the
 * start button meanwhile. The GraphicRaycaster is enabled only once the menu has fully faded in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    [SerializeField] private Graphic[] selections;
    [SerializeField] private GraphicRaycaster gr;

    public enum selectedItems
    {
        Resume, Controls,  Quit
    }
    public enum GameStates
    {
        Running, Paused
    }
    public static PauseMenu _PM;
    private GameStates currentGameState;
    private selectedItems currentSelection;

    [SerializeField] private Graphic BackDrop;
    [SerializeField] private Graphic[] remainders;
    private float timeScale;
    private bool delaying;

    [SerializeField] private GameObject[] CloseMenuButtons;

    [SerializeField] private Graphic grMuted;
    [SerializeField] private Graphic grUnMuted;

    private void Awake()
    {
        _PM = this;
    }

    public GameStates GetGameState()
    {
        return currentGameState;
    }

    public void PauseGame()
    {
        if (SceneManager.GetActiveScene().name == "FinalLevel")
        {
            CanvasInventory._CVI.SetAllActive();
        }
        // Uses the system sleep setting while paused; UnPause switches back to never sleeping.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        PlayerInputs._PI.SetControl(false);
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Paused_Inventory_Open, 0, true);
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Pause);
        // Kept so FadeOut or QuitPause restore whatever scale was in use rather than assuming 1.
        timeScale = Time.timeScale;
        currentSelection = selectedItems.Resume;
        currentGameState = GameStates.Paused;
        Time.timeScale = 0;
        // Alpha is zeroed before activation so the backdrop does not flash at full opacity before
        // its 0.5 s fade.
        BackDrop.CrossFadeAlpha(0f, 0f, true);
        BackDrop.gameObject.SetActive(true);
        BackDrop.CrossFadeAlpha(1f, 0.5f, true);
        StartCoroutine(FadeIN(0.5f));
    }

    public void UnPause()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Needs at least two entries; menu clicks are blocked at once while the menu fades out.
        CloseMenuButtons[0].SetActive(false);
        CloseMenuButtons[1].SetActive(false);
        gr.enabled = false;
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Unpause);
        StartCoroutine(FadeOut(0.5f));
    }

    IEnumerator FadeIN(float t)
    {
        delaying = true;
        while (t > 0)
        {
            t -= 0.1f;
            // With t = 0.5 this loops in 0.1 s real-time steps, about half a second, matching the
            // backdrop fade.
            yield return new WaitForSecondsRealtime(0.1f);
        }
        foreach (Graphic g in remainders)
        {
            g.CrossFadeAlpha(0f, 0, true);
            g.gameObject.SetActive(true);
            g.CrossFadeAlpha(1f, 0.5f, true);
        }

        // Only the graphic matching the current mute state is shown: grUnMuted when sound is
        // muted, grMuted otherwise.
        if (SoundMute.soundMuted)
        {
            grUnMuted.CrossFadeAlpha(0f, 0, true);
            grUnMuted.gameObject.SetActive(true);
            grUnMuted.CrossFadeAlpha(1f, 0.5f, true);
        }else if (!SoundMute.soundMuted)
        {
            grMuted.CrossFadeAlpha(0f, 0, true);
            grMuted.gameObject.SetActive(true);
            grMuted.CrossFadeAlpha(1f, 0.5f, true);
        }

        // Selections stay active between pauses, so they are only faded, not reactivated.
        foreach (Graphic g in selections)
        {
            g.CrossFadeAlpha(0f, 0f, true);
            g.CrossFadeAlpha(1f, 0.5f, true);
        }
        delaying = false;
        gr.enabled = true;
        CloseMenuButtons[0].SetActive(true);
        CloseMenuButtons[1].SetActive(true);
    }

    IEnumerator FadeOut(float t)
    {
        delaying = true;
        BackDrop.CrossFadeAlpha(0f, 1f, true);
        foreach (Graphic g in selections)
        {
            g.CrossFadeAlpha(0f, 0.5f, true);
        }
        foreach(Graphic g in remainders)
        {
            g.CrossFadeAlpha(0f, 0.5f, true);
        }
        if (SoundMute.soundMuted)
        {
            grUnMuted.CrossFadeAlpha(0f, 0.5f, true);
        }else if (!SoundMute.soundMuted)
        {
            grMuted.CrossFadeAlpha(0f, 0.5f, true);
        }
        while (t > 0)
        {
            t -= 0.1f;
            yield return new WaitForSecondsRealtime(0.1f);
        }
        foreach(Graphic g in remainders)
        {
            g.gameObject.SetActive(false);
        }
        if (SoundMute.soundMuted)
        {
            grUnMuted.gameObject.SetActive(false);
        }else if (!SoundMute.soundMuted)
        {
            grMuted.gameObject.SetActive(false);
        }
        BackDrop.gameObject.SetActive(false);
        // State and time scale change only after the wait, so GetGameState reports Paused
        // throughout the fade-out.
        currentGameState = GameStates.Running;
        Time.timeScale = timeScale;
        SnapShotManager._snap.Revert();
        delaying = false;
        PlayerInputs._PI.SetControl(true);
    }

    IEnumerator delayer(float t)
    {
        delaying = true;
        while (t > 0)
        {
            // With t = 0.15 the loop runs twice (0.15, then 0.05), so input is locked for about
            // 0.2 s.
            t -= .1f;
            yield return new WaitForSecondsRealtime(.1f);
        }
        delaying = false;
    }

    public void Quit()
    {
        gr.enabled = false;
        // Progress is written to disk only outside the credits, final level, main menu and intro
        // scenes.
        if(SceneManager.GetActiveScene().name != "Credits")
        {
            if (SceneManager.GetActiveScene().name != "FinalLevel")
            {
                if (SceneManager.GetActiveScene().name != "MainMenu")
                {
                    if (SceneManager.GetActiveScene().name != "Room_Intro")
                    {
                        if(SceneManager.GetActiveScene().name != "introLevel")
                        {
                            SaveLoad.SaveToDisk();
                        }
                    }
                }
            }
        }
        PlayerInputs._PI.SetForDestruction();
        FadeCanvas._FC.Quit();
    }

    public void QuitPause()
    {
        // Restores the saved time scale without fading the menu out.
        Time.timeScale = timeScale;
    }

    private void SetActiveAccept(GameObject Me)
    {
        Me.SetActive(true);
    }

    private void StartButton()
    {
        UnPause();
    }

    private void MasterInput()
    {
        if (!delaying)
        { 
            if (PlayerInputs._PI.GetStartButtonDown())
            {
                StartCoroutine(delayer(0.15f));
                StartButton();
            }
        }
    }

    public void SelectControlsMove(selectedItems si)
    {
        PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Move);
        currentSelection = si;
    }
}
