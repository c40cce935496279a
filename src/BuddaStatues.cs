/*
 * Runs a statue that the player first powers up and then activates to light the power lines toward
 * a door. PowerUpStatue starts the glow and sets Awaiting. While Awaiting, entering the trigger
 * shows an "ACTIVATE" prompt through DOCanvas, and Activateable then calls ActivateStatue.
 * ActivateStatue records the statue in SaveLoad.BuddaStatues, registers it with DoorMasterControl
 * and fades the power lines in. On Start, a saved flag skips straight to Active with the lines
 * already coloured. The static buddaLock is shared by every statue, so no statue can be activated
 * while any fade is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuddaStatues : VacButton {
    public enum statueStates {
        Inactive,
        Awaiting,
        Active
    }
    private enum StatueType {
        Lift,
        NonLift
    }
    [SerializeField]
    private StatueType statueType;
    //Budda Statue Order L to R. bullet point is from ground to top
    private statueStates currentState;
    [Header("Power Line to BigDoor",order = 0)]
    [SerializeField]
    private SpriteRenderer[] toDoorPowerLines;
    public Color buddaEndColor = new Color(1, 1, 1, 1);
    private static string zero = "0";
    [SerializeField]
    private Transform msgBoxPos;
    [SerializeField]
    private ParticleSystem glowEffect;
    /// <summary>
    /// Static, so one running fade blocks activation on all statues, not just this one.
    /// </summary>
    private static bool buddaLock;
    /// <summary>
    /// Blends every renderer from noAlpha toward endColor over t seconds, counting time down with
    /// Time.deltaTime. If t starts at or below zero, the loop is skipped and the lock is released
    /// at once.
    /// </summary>
    IEnumerator fader(float t, SpriteRenderer[] srs) {
        buddaLock = true;
        float amount = 0;
        float maxTime = t;
        DoorMasterControl._DMC.ActivatePowerLineSound();
        while (t > 0) {
            // Equivalent to 1 - t/maxTime, which rises from 0 to 1. For example, with maxTime 3
            // and t at 1.5, amount is 0.5.
            amount = 1 - (1 / maxTime) * t;
            foreach (SpriteRenderer sr in srs) {
                sr.color = Color.Lerp(noAlpha, endColor, amount);
            }
            t -= Time.deltaTime;

            yield return new WaitForFixedUpdate();
        }
        buddaLock = false;
    }
    public void TurnOnLift() {
        TurnOnVacuumLift();
    }

    // Use this for initialization
    void Start () {
        // The saved flag is read before Initialize, so a statue that was activated earlier starts
        // Active.
        if (SaveLoad.BuddaStatues[vacuumLiftNumber]) {
            LoadFromSave();
        }
        Initialize();
    }

    public void PowerUpStatue() {
        glowEffect.SetEmission(true);
        currentState = statueStates.Awaiting;
    }
    /// <summary>
    /// The save flag is written before the fade starts, so the statue counts as active even while
    /// the lines are still fading. FadeOut hides the prompt the player was reading.
    /// </summary>
    private void ActivateStatue() {
        SaveLoad.BuddaStatues[vacuumLiftNumber] = true;
        currentState = statueStates.Active;
        DoorMasterControl._DMC.AddBudda();
        DOCanvas._DO.FadeOut();
        StartCoroutine(fader(3f, toDoorPowerLines));
    }
    /// <summary>
    /// Uses LoadFromSaveAddBudda instead of AddBudda and sets the final colour at once, with no
    /// coroutine, so buddaLock is never taken on load.
    /// </summary>
    private void LoadFromSave() {
        currentState = statueStates.Active;
        DoorMasterControl._DMC.LoadFromSaveAddBudda();
        foreach(SpriteRenderer sr in toDoorPowerLines) {
            sr.color = buddaEndColor;
        }
    }
    public void LoadFromSaveTurnOnLift() {
        LoadFromSaveTurnOnBuddaLift(buddaEndColor);
    }
    protected override void OnTriggerEnter2DExtra(Collider2D c) {
        // The prompt appears only while the player is in the Normal state.
        if (PlayerInfo._PI.GetState() != PlayerInfo.playerStates.Normal)
            return;
        if (currentState == statueStates.Awaiting)
        {
            DOCanvas._DO.teleport(msgBoxPos.position);
            DOCanvas._DO.FadeIn("ACTIVATE");
        }
        
    }
    protected override void OnTriggerExit2DExtra(Collider2D c) {
        DOCanvas._DO.FadeOut();
    }

    /// <summary>
    /// The shared lock is checked first. A press during any statue's fade is ignored, not queued.
    /// </summary>
    protected override void Activateable() {
        if (!buddaLock) {
            if (PlayerInfo._PI.GetState() != PlayerInfo.playerStates.Normal)
                return;
            if (currentState == statueStates.Awaiting) {
                ActivateStatue();
            }

        }
    }

    

    IEnumerator FadeInTablet(float t) {
        float tmax = t;
        while (t > 0) {
            float amount = 1 - (1 / tmax) * t;
            t -= Time.deltaTime;

            yield return new WaitForFixedUpdate();
        }
    }
}
