/*
 * Button that powers a vacuum lift. Entering its trigger while the lift is OFF shows an ACTIVATE
 * prompt. Activating it sets the lift to PoweringUp, saves the lift number, and runs fade
 * coroutines on the button and glow sprites; the last of these sets the lift to ON. At Start a
 * lift saved as on is restored, unless buddaVaclift is set, and the visuals then jump straight to
 * their lit state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VacButton : OnTriggerSoundbase {

    [SerializeField]
    VacLift vacLift;
    [Header("Regular Lift Controls", order = 0)]
    [SerializeField]
    SpriteRenderer ButtonEnableSprites;
    [SerializeField]
    SpriteRenderer offPanel;
    [SerializeField]
    SpriteRenderer sr;
    [SerializeField]
    Sprite[] ButtonEnableFrames;

    [Header("Power Line to Lift", order = 0)]
    [SerializeField]
    SpriteRenderer[] GlowSprits;

    /// <summary>
    /// When set, Start ignores the saved flag, and LoadFromSaveTurnOnBuddaLift is the path that
    /// turns the lift on.
    /// </summary>
    public bool buddaVaclift;

    /// <summary>
    /// Both colours copy the RGB of the first glow sprite. endColor is fully opaque and noAlpha is
    /// fully transparent.
    /// </summary>
    protected Color endColor;
    protected Color noAlpha;

    [SerializeField]
    Transform buttonInfoPos;

    float speed = 1.0f;
    float maxGlowAlpha = 1f;
    [SerializeField]
    protected int vacuumLiftNumber = -1;

    /// <summary>
    /// The saved state is restored before Initialize, so Initialize sees ON and shows the lit
    /// visuals at once.
    /// </summary>
    private void Start()
    {
        if (SaveLoad.LoadVacLifts(vacuumLiftNumber) == true && !buddaVaclift)
        {
            vacLift.TurnOnLift();
        }
        Initialize();
    }

    protected void Initialize()
    {
        // GlowSprits must have at least one entry.
        endColor = new Color(GlowSprits[0].color.r, GlowSprits[0].color.g, GlowSprits[0].color.b, maxGlowAlpha);
        noAlpha = endColor;
        noAlpha.a = 0f;

        if (vacLift.GetVacuumState() == VacLift.VacuumStatus.ON)
        {
            QuickTurnOnLift();
        }
    }

    /// <summary>
    /// Frame 2 is the final lit frame, so ButtonEnableFrames needs at least three sprites when sr
    /// is set.
    /// </summary>
    void QuickTurnOnLift()
    {
        if (sr != null)
        {
            sr.sprite = ButtonEnableFrames[2];
            ButtonEnableSprites.color = endColor;
            offPanel.color = noAlpha;
        }

        foreach (SpriteRenderer sprit in GlowSprits)
        {
            sprit.color = endColor;
        }
    }

    /// <summary>
    /// With sr set, the button fades over 2 s and then the glow line fades over 1.5 s. Without sr,
    /// only the glow line fades, over 2 s. PoweringUp blocks the button's own prompts, which need
    /// OFF, and the pads, which need ON, until the final fade sets ON.
    /// </summary>
    protected void TurnOnVacuumLift()
    {
        vacLift.PowerUpLift();
        DOCanvas._DO.FadeOut();
        if (sr != null)
        {
            SpriteRenderer[] temp = new SpriteRenderer[1];
            temp[0] = ButtonEnableSprites;
            StartCoroutine(fader(2.0f, temp, ButtonEnableFrames, 1.5f));
        }
        else if (sr == null)
        {
            StartCoroutine(fader(2.0f, GlowSprits, null, 0f));
        }
    }

    /// <summary>
    /// Turns the lift on and colours the glow line directly with the given colour, with no fade.
    /// </summary>
    protected void LoadFromSaveTurnOnBuddaLift(Color c)
    {
        vacLift.TurnOnLift();

        foreach (SpriteRenderer sprit in GlowSprits)
        {
            sprit.color = c;
        }
    }

    protected override void OnTriggerEnter2DExtra(Collider2D c)
    {
        if (vacLift.GetVacuumState() == VacLift.VacuumStatus.OFF && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside_Reading_Text_Box, 1);
            Play(2);
            DOCanvas._DO.FadeIn("ACTIVATE");
            DOCanvas._DO.teleport(buttonInfoPos.position);
        }
    }
    protected override void OnTriggerExit2DExtra(Collider2D c)
    {
        if (vacLift.GetVacuumState() == VacLift.VacuumStatus.OFF && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Stop(2);
            SnapShotManager._snap.Revert();
            DOCanvas._DO.FadeOut();
        }
    }

    /// <summary>
    /// The save happens only on a successful activation, keyed by vacuumLiftNumber.
    /// </summary>
    protected override void Activateable()
    {
        if (vacLift.GetVacuumState() == VacLift.VacuumStatus.OFF && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            base.Activateable();
            SnapShotManager._snap.Revert();
            TurnOnVacuumLift();
            SaveLoad.SaveVACLift(vacuumLiftNumber);
        }
    }

    /// <summary>
    /// amount rises from 0 towards 1 as t runs out. With t = 2, after 1 s amount is 0.5, which
    /// shows the middle frame and half fades the off panel. A positive soundTimer plays sound 0 and
    /// chains a glow fade of that length. A soundTimer of 0 plays sound 1 and ends by turning the
    /// lift on.
    /// </summary>
    IEnumerator fader(float t, SpriteRenderer[] srs, Sprite[] spriteHolder, float soundTimer)
    {
        float amount = 0;
        bool fiftyPercent = false;
        float maxTime = t;
        if (soundTimer >0)
        {
            Play(0);
        }
        else if (soundTimer == 0)
        {
            Play(1);
        }

        while (t > 0)
        {
            amount = 1.0f - (1.0f / maxTime) * t;

            if (spriteHolder != null)
            {
                if (amount >= 0.5f && fiftyPercent == false)
                {
                    sr.sprite = spriteHolder[1];
                }
                offPanel.color = Color.Lerp(endColor, noAlpha, amount);
            }

            foreach (SpriteRenderer sprits in srs)
            {

                sprits.color = Color.Lerp(noAlpha, endColor, amount);
            }
            t = t - Time.deltaTime;

            // Steps once per physics update, but subtracts Time.deltaTime.
            yield return new WaitForFixedUpdate();
        }
        if (spriteHolder != null)
        {
            sr.sprite = spriteHolder[2];
        }
        if (soundTimer > 0)
        {
            // This chained run has soundTimer 0, so it ends with TurnOnLift.
            StartCoroutine(fader(soundTimer, GlowSprits, null, 0));
        }
        else if (soundTimer == 0)
        {
            vacLift.TurnOnLift();
        }
        
    }

}
