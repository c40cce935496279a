/*
 * Drives the door puzzle through one shared instance. It counts door tablets (indexes 0 to 5) and
 * central tablets, where the second central tablet starts the lifts and the third readies the big
 * door. Each step fades sprites in, plays indexed clips from the SoundMultiChoice base and saves.
 * Camera sequences are chained coroutines: TabletPlaced and ZoomToArchway freeze the player and
 * run CameraFly, which hands off to a tablet fade or FadeBack, and FadeBack returns the camera to
 * savedOrigin. Opening the big door runs BigDoorOpener and then WhiteZoomInSupreme, which switches
 * to the additively loaded FinalLevel scene and unloads this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DoorMasterControl : SoundMultiChoice {

    [SerializeField] private Transform whiteInside;
    /// <summary>
    /// Only y differs between the two scales, so whiteInside grows from flat to 0.931 tall as the
    /// door opens.
    /// </summary>
    private Vector3 maxWhiteInside = new Vector3(1, .931f, 1);
    private Vector3 minWhiteInside = new Vector3(1, 0, 1);
    /// <summary>
    /// Counts ActivatePowerLineSound calls and is never reset, so the nth call plays clip 14 + n -
    /// 1.
    /// </summary>
    int powerLineSeq = 0;

    /// <summary>
    /// Set in Awake, so a later instance's Awake replaces it; EndDoorPad and SoundField reach the
    /// controller through it.
    /// </summary>
    public static DoorMasterControl _DMC;
    [SerializeField] private SpriteRenderer[] tablets;
    public BuddaStatues[] Statues;
    [SerializeField] private SpriteRenderer[] centralTablets;
    [SerializeField] private SpriteRenderer completeLights;
    
    
    [SerializeField] private GameObject BigDoor;
    /// <summary>
    /// Captured in Awake, so BigDoor must be at its closed position when the scene starts.
    /// </summary>
    Vector3 bigDoorStartPos;
    [SerializeField] private Transform bigDoorEndPos;
    bool BigDoorReadyToOpen = false;


    bool liftsActive = false;
    [SerializeField] private BuddaStatues[] lifts;
    [SerializeField] private BuddaStatues middleStatue;

    [SerializeField] private ParticleSystem[] endDustParticals;

    private Color alphaWhite = new Color(1, 1, 1, 0);
    /// <summary>
    /// A single cached yield instruction, reused by the loops that yield wfu.
    /// </summary>
    private WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    [SerializeField] private Image fader;
    [SerializeField] Image faderText;
    /// <summary>
    /// Next door tablet to light; it stops at 5, so the sixth tablet's branch also runs on any
    /// later call.
    /// </summary>
    int tabletPos = 0;
    /// <summary>
    /// Next central slot; it advances when a fade ends, or at once when loading, and the values 1
    /// and 2 trigger the lifts and the door.
    /// </summary>
    int buddaPos = 0;


    //private camera just the start postion

    Vector3 savedOrigin;

    [SerializeField]
    AudioMixerGroup allTabletsPlacedMixer;
    public void ActivatePowerLineSound()
    {
        Play(powerLineSeq + 14);
        powerLineSeq += 1;
    }
    public bool allTabletsPlaced = false;
    [SerializeField] AudioSource[] AllInstruments;
    bool delayed = false;

    /// <summary>
    /// True once the third central tablet is in, by fade or by load; EndDoorPad checks it before
    /// offering to open.
    /// </summary>
    public bool IsBigDoorReady() { return BigDoorReadyToOpen; }

    public void OpenBigDoor()
    {
        rbPhysics._rb.SetKinematic(true);
        StartCoroutine(BigDoorOpener(10f));
    }

    /// <summary>
    /// Over t seconds, moves BigDoor to bigDoorEndPos and grows whiteInside while dust plays. With
    /// t = 10, after 2.5 s t is 7.5 and amount = 1 - 7.5/10 = 0.25, so the door is a quarter of the
    /// way and whiteInside is about 0.233 tall.
    /// </summary>
    IEnumerator BigDoorOpener(float t)
    {
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Big_Door_Open, 8f);

        // Control is not handed back by these coroutines; the sequence ends in the next scene.
        PlayerInputs._PI.currentState = PlayerInputs.GameStates.NoControl;
        PlayerInputs._PI.NullMovement();

        PlayerAnimationController._pac.SetTurnAround(true);
        var tmax = t;
        
        Play(19);
        Play(20);
        Play(21);

        foreach (ParticleSystem i in endDustParticals)
        {
            i.SetEmission(true);
        }

        while (t>0)
        {
            var amount = 1 - (1 / tmax * t);

            BigDoor.transform.position = Vector3.Lerp(bigDoorStartPos, bigDoorEndPos.position, amount);
            whiteInside.localScale = Vector3.Lerp(minWhiteInside, maxWhiteInside, amount);

            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();

        }

        foreach (ParticleSystem i in endDustParticals)
        {
            i.SetEmission(false);
        }

        StartCoroutine(WhiteZoomInSupreme(5f));
    }
    /// <summary>
    /// Zooms the camera to size 1 while a white overlay turns opaque, loads FinalLevel behind it,
    /// switches to that scene's camera and zooms it out to the old size over 8 s as the white
    /// clears, then unloads the old level.
    /// </summary>
    IEnumerator WhiteZoomInSupreme(float t)
    {
        Play(24);
        var tmax = t;
        Camera c = Camera.main;
        float camSize = c.orthographicSize;
        float minSize = 1f;

        Color alphaWhite = new Color(1, 1, 1, 0f);
        Color newWhite = new Color(1, 1, 1, 1f);
        fader.color = alphaWhite;
        fader.enabled = false;
        faderText.enabled = true;
        while (t > 0)
        {
            fader.enabled = true;
            var amount = 1 - (1 / tmax * t);
            c.orthographicSize = Mathf.Lerp(camSize, minSize, amount);
            fader.color = Color.Lerp(alphaWhite, newWhite, amount);
            t -= Time.deltaTime;
            yield return wfu;
        }

        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outro_Level, 5f);
       

        //await and load level.

        SnapShotManager._snap.finalScene = true;

        t = 1f; tmax = 1f;


        PlayerAnimationController._pac.SetTurnAround(false);

        // Taken before the additive load so the old level can still be unloaded by build index
        // once both scenes are open.
        Scene mainlevel = SceneManager.GetActiveScene();

        SceneManager.LoadScene("FinalLevel", LoadSceneMode.Additive);
        
        // SceneManager.LoadScene finishes on a later frame, so this 1 s wait comes before anything
        // in FinalLevel is used.
        while (t > 0)
        {
            t -= Time.deltaTime;
            yield return wfu;
        }

        t = 8f; tmax = 8f;


        //move the scene, then zoom out and show new scene.
        Camera.main.gameObject.SetActive(false);
        FinalLevelController._FLC.StartScene(c);

        // Read again after the old camera is deactivated, so FinalLevel must supply an active
        // camera tagged MainCamera.
        c = Camera.main;

        while (t > 0)
        {
            fader.enabled = true;
            var amount = 1 - (1 / tmax * t);
            c.orthographicSize = Mathf.Lerp(minSize, camSize, amount);
            fader.color = Color.Lerp(newWhite, alphaWhite, amount);
            t -= Time.deltaTime;

            yield return wfu;
        }

        // Moved out of this scene so the unload below does not destroy them.
        DontDestroyOnLoad(PlayerInfo._PI.gameObject);
        DontDestroyOnLoad(DOCanvas._DO.gameObject);

        t = 2.5f; tmax = 2.5f;
        while (t > 0)
        {
            t -= Time.deltaTime;
            yield return wfu;
        }

        SceneManager.UnloadScene(mainlevel.buildIndex);
    }

    private void Awake()
    {
        _DMC = this;
        bigDoorStartPos = BigDoor.transform.position;
    }

    /// <summary>
    /// Fades the central tablet at buddaPos in over 3 s and plays clips buddaPos + 7 and buddaPos +
    /// 10 (7 and 10 for slot 0). buddaPos advances only when the fade ends, so a second call during
    /// the fade targets the same slot.
    /// </summary>
    public void AddBudda()
    {
        StartCoroutine(FadeInTablet(3f, centralTablets[buddaPos]));
        Play(buddaPos+7);
        Play(buddaPos+10);
    }

    /// <summary>
    /// Restores one saved central tablet at once, with no fade, sound or save. Three calls give:
    /// slot 0 white; slot 1 also starts the lifts; slot 2 readies the door and lights
    /// completeLights.
    /// </summary>
    public void LoadFromSaveAddBudda()
    {
        centralTablets[buddaPos].color = Color.white;
        if (buddaPos == 1 && !liftsActive)
        {
            liftsActive = true;
            lifts[0].LoadFromSaveTurnOnLift();
            lifts[1].LoadFromSaveTurnOnLift();
            middleStatue.enabled = true;
        }
        else if (buddaPos == 2 && !BigDoorReadyToOpen)
        {
            BigDoorReadyToOpen = true;
            completeLights.color = Color.white;
        }
        buddaPos++;
    }

    /// <summary>
    /// Flies the camera from origin to this object and then fades in the next door tablet, keeping
    /// origin's z as the depth; FadeBack later returns the camera to savedOrigin.
    /// </summary>
    public void TabletPlaced(Transform origin)
    {
        savedOrigin = origin.position;
        Camera.main.GetComponent<Camera2DFollow>().FreeMode();
        rbPhysics._rb.SetKinematic(true, PlayerInputs.GameStates.NoControl);
        StartCoroutine(CameraFly(3f, origin.position, transform.position, true)); //fading in a tablet on the doorway
    }

    /// <summary>
    /// Both points are pinned to z = -30, and the flight ends in FadeBack with the inventory
    /// restored instead of a tablet fade.
    /// </summary>
    public void ZoomToArchway(Transform origin, Transform ArchPos)
    {
        Vector3 og = origin.position;
        og.z = -30;

        Vector3 dest = ArchPos.position;
        dest.z = -30;
        savedOrigin = og;
        Camera.main.GetComponent<Camera2DFollow>().FreeMode(); //slowly zoom in on arch.
        rbPhysics._rb.SetKinematic(true, PlayerInputs.GameStates.NoControl);
        StartCoroutine(CameraFly(3f, og, dest, false));
    }

    /// <summary>
    /// Same setup as ZoomToArchway, but it pans there and back without the screen fade;
    /// CameraScroll restores the player itself.
    /// </summary>
    public void ScrollToArchway(Transform origin, Transform ArchPos)
    {
        Vector3 og = origin.position;
        og.z = -30;

        Vector3 dest = ArchPos.position;
        dest.z = -30;
        savedOrigin = og;
        Camera.main.GetComponent<Camera2DFollow>().FreeMode(); //slowly zoom in on arch.
        rbPhysics._rb.SetKinematic(true, PlayerInputs.GameStates.NoControl);
        StartCoroutine(CameraScroll(3f, og, dest));


    }

    void BackToOrigin() //zoom out current arch.
    {
        StartCoroutine(FadeBack(1.5f, false)); //when fading in a tablet on a door - zooming back out to entire arch
    }

    /// <summary>
    /// Instant version of the door-tablet count. Calls one to five colour tablets 0 to 4; the sixth
    /// colours tablet 5 and powers every statue, and later calls repeat that.
    /// </summary>
    public void ColourInTablet()
    {
        tablets[tabletPos].color = Color.white;

        if (tabletPos < 5)
        {
            tabletPos++;
        }
        else if (tabletPos == 5)
        {
            foreach (var statue in Statues)
            {
                statue.PowerUpStatue();
            }
        }
    }
    
    /// <summary>
    /// After the fade, a central tablet applies its slot's effect, advances buddaPos and saves, so
    /// the save includes this slot.
    /// </summary>
    IEnumerator FadeInTablet(float t, SpriteRenderer sr)
    {
        float tmax = t;
        while (t > 0)
        {
            var amount = 1 - (1 / tmax * t);
            t -= Time.deltaTime;
            sr.color = Color.Lerp(alphaWhite, Color.white, amount);
            yield return wfu;
        }
        // The completion lights only fade in; they fill no slot and save nothing.
        if (sr == completeLights) yield break;
        t = 1; tmax = t;

        // Holds 1 s only for the third slot, before the door becomes ready.
        while (t > 0 && buddaPos == 2)
        {
            var amount = 1 - (1 / tmax * t); //hold for budda
            t -= Time.deltaTime;
            yield return wfu;
        }
        if (buddaPos == 1 && !liftsActive)
        {
            liftsActive = true;
            lifts[0].TurnOnLift();
            lifts[1].TurnOnLift();
            ActivatePowerLineSound();
            middleStatue.enabled = true;
        }
        else if (buddaPos == 2 && !BigDoorReadyToOpen)
        {
            BigDoorReadyToOpen = true;
            // This recursive fade stops at the completeLights check above, so buddaPos advances
            // only once.
            StartCoroutine(FadeInTablet(3f, completeLights));
            Play(18);
        }
        buddaPos++;

        SaveLoad.SaveToDisk();
    }

    /// <summary>
    /// allTabletsPlaced is set inside the statue loop, so it stays false when Statues is empty.
    /// </summary>
    public void DEBUG_Tablet()
    {
        foreach (SpriteRenderer sr in tablets)
        {
            sr.color = Color.white;
        }
        tabletPos = 5;

        if (tabletPos == 5)
        {
            foreach (var statue in Statues)
            {
                statue.PowerUpStatue();
                allTabletsPlaced = true;
            }
        }
    }

    /// <summary>
    /// Plays clip tabletPos and fades that tablet in. Tablets 0 to 4 advance the count, play the
    /// arch's place sound and return the camera. The sixth stops every instrument, plays clips 6
    /// and 13, powers the statues and holds another t seconds before returning.
    /// </summary>
    IEnumerator FadeInTablet(float t)
    {
        
        float tmax = t;

        if (tabletPos<6)
        {
            Play(tabletPos);
        }

        while (t > 0)
        {
            var amount = 1 - (1 / tmax * t);
            tablets[tabletPos].color = Color.Lerp(alphaWhite, Color.white, amount);
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }

        if (tabletPos < 5)
        {
            tabletPos++;
            ArchLock._currentArch.PlaceSound();
            BackToOrigin();
        }
        else if (tabletPos == 5)
        {
            foreach(var i in AllInstruments)
            {
                i.Stop();
            }
            Play(6);
            Play(13);

            t = tmax;

            foreach (var statue in Statues)
            {
                statue.PowerUpStatue();
            }
            while (t > 0)
            {
                var amount = 1 - (1 / tmax * t);
                t -= Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
            BackToOrigin();
        }
    }

    IEnumerator astheticDelay(float t)
    {
        delayed = true;
        while (t > 0)
        {
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        delayed = false;
    }

    /// <summary>
    /// While FadeCanvas is opaque, moves the camera to savedOrigin and, if needed, back to the
    /// shack; then it uncovers. The body is unfrozen with NoControl and gets FullMovement only 1.5
    /// s later.
    /// </summary>
    IEnumerator FadeBack(float t, bool inventory)
    {
        float tmax = t;
        SnapShotManager._snap.LockChanges = false;
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside, 1f);

        while (t > 0) //fading back from
        {
            var amount = 1 - (1 / tmax * t);
            FadeCanvas._FC.GetComponent<CanvasRenderer>().SetAlpha(amount);
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        PlayerInputs._PI.SetControl(true);

        t = tmax;

        Camera.main.transform.position = savedOrigin;
        
        if (CanvasInventory._CVI.IsInShack())
        {
            CanvasInventory._CVI.BackToShack();
        }

        while (t > 0) //fading in
        {
            var amount = 1 - (1 / tmax * t);
            
            FadeCanvas._FC.GetComponent<CanvasRenderer>().SetAlpha(1 - amount);
            t -= Time.deltaTime;
            yield return wfu;
        }
        rbPhysics._rb.SetKinematic(false, PlayerInputs.GameStates.NoControl);

        PlayerInputs._PI.NullMovement();

        Camera.main.GetComponent<Camera2DFollow>().FollowMode();

        PlayerAnimationController._pac.SetTabletMode(false);

        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);


        t = 1.5f;
        tmax = 1.5f;

        while (t > 0)
        {
            t -= Time.deltaTime;
            yield return wfu;
        }

        rbPhysics._rb.SetKinematic(false, PlayerInputs.GameStates.FullMovement);

        if (inventory)
        {
            CanvasInventory._CVI.FadeBackInventory();
        }
    }

    /// <summary>
    /// Pans there over t, holds 1 s and pans back over t, so t = 3 takes about 7 s.
    /// </summary>
    IEnumerator CameraScroll(float t, Vector3 location, Vector3 destination)
    {
        var amount = 0f;
        var maxT = t;
        while (t > 0) // scrolling to arch
        {
            amount = 1 - (1 / maxT * t);
            Camera.main.transform.position = Vector3.Lerp(location, destination, amount);
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        t = 1f;
        while (t > 0) // hold 
        {
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        t = maxT;
        while (t > 0) // scrolling back
        {
            amount = 1 - (1 / maxT * t);
            Camera.main.transform.position = Vector3.Lerp(destination, location, amount);
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        rbPhysics._rb.SetKinematic(false, PlayerInputs.GameStates.FullMovement);
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);
        Camera.main.GetComponent<Camera2DFollow>().FollowMode();
        CanvasInventory._CVI.FadeBackInventory();
        //assuming the player wasn't already holding an item!
    }

    /// <summary>
    /// fadeTablet picks the follow-up: the door-tablet fade, or FadeBack with the inventory
    /// restored.
    /// </summary>
    IEnumerator CameraFly(float t, Vector3 location, Vector3 destination, bool fadeTablet)
    {
        float tmax = t;
        // This is 3 units along the direction from destination to location. With location (0,0)
        // and destination (10,0), the camera glides from 0 to 3 as the screen goes opaque, jumps
        // to 7, then glides to 10 as it clears. If the two points coincide, Normalize gives zero
        // and there is no offset.
        Vector3 EndPosFromOrigin = Vector3.Normalize(location - destination);
        EndPosFromOrigin *= 3;
        Vector3 EndPosFromDestination = destination + EndPosFromOrigin;
        EndPosFromOrigin = location - EndPosFromOrigin;
        Vector3 doorMasterPos = destination;
        // All three points take location's z; a z gap between the inputs still shortens the 3-unit
        // offset in x and y.
        EndPosFromOrigin.z = location.z;
        EndPosFromDestination.z = location.z;
        doorMasterPos.z = location.z;
        while (t > 0)
        {
            var amount = 1 - (1 / tmax * t);
            Camera.main.transform.position = Vector3.Lerp(location, EndPosFromOrigin, amount);
            FadeCanvas._FC.GetComponent<CanvasRenderer>().SetAlpha(amount);
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }

        t = tmax;

        Camera.main.transform.position = EndPosFromDestination;

        // tempTab is passed through as this clip's second argument.
        Play(23, tempTab);

        while (t > 0)
        {
            var amount = 1 - (1 / tmax * t);
            
            Camera.main.transform.position = Vector3.Lerp(EndPosFromDestination, doorMasterPos, amount);
            FadeCanvas._FC.GetComponent<CanvasRenderer>().SetAlpha(1 - amount);
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }

        if (fadeTablet)
        {
            StartCoroutine(FadeInTablet(3f));
        }
        else if (!fadeTablet)
        {
            StartCoroutine(FadeBack(1.5f, true));
        }

    }
    public int tempTab;


}
