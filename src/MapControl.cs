/*
 * Shows a tablet map for travelling between archways. OpenMap sets the player state, starts the
 * tablet pose and after half a second fades the map in, with the player marker on the current arch
 * and only that arch's glyph enabled. TryTeleport and TryCloseMap act only while the state is
 * UseMapControls, and both fade everything out. One second later ShutMapDelay deactivates the map
 * and either restores normal player state or, for a teleport to a different allowed arch, calls
 * MapTeleport.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MapControl : MonoBehaviour
{
    [SerializeField]
    Image[] Archways;
    [SerializeField]
    Graphic[] AllComponents;
    [SerializeField]
    Graphic greyOut;
    [SerializeField]
    GameObject player;
    private Vector3 cursorStartPos;
    private Vector3 cursorEndPos;
    [SerializeField]
    Graphic[] Glyphs;

    /// <summary>
    /// ArchPos is the chosen destination and OpenArchPos the arch the map was opened at; a teleport
    /// needs them to differ.
    /// </summary>
    int ArchPos;
    int OpenArchPos;

    public static MapControl _MC;
    public enum Col { Blue, White };
    bool allowInput = false;

    [SerializeField]
    Color collectedColour;
    Color blueArch = new Color(0.101960786f, 0.8392157f, 0.9372549f, 1f);

    enum States { None, UseMapControls };
    States currentState = States.None;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();


    //call this function to turn on the UI
    public void OpenMap(int ArchWayNumber)
    {
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Map);
        StartCoroutine(StartMapDelay(ArchWayNumber));
    }

    //activate the arch which the player is looking at
    public void TryTeleport(int btnArch)
    {
        if (currentState == States.UseMapControls && OpenArchPos != btnArch && CanvasInventory._CVI.IsTeleportAllowed(btnArch))
        {
            ArchPos = btnArch;
            PlayerInputs._PI.SetControl(false);
            CloseMap(true);
        }
    }

    public void TryCloseMap()
    {
        if (currentState == States.UseMapControls)
            CloseMap(false);
    }

    void Awake()
    {
        _MC = this;
    }

    /// <summary>
    /// archNo indexes Archways directly and must be within its length.
    /// </summary>
    public void SetArchColour(int archNo, Col c)
    {
        switch (c)
        {
            case Col.Blue:
                Archways[archNo].color = blueArch;
                break;
            case Col.White:
                Archways[archNo].color = Color.white;
                break;
        }
    }

    /// <summary>
    /// controlDelay opens input after 1.5 seconds, the same length as the component fade below.
    /// </summary>
    void OpenMapParts(int ArchWayNumber)
    {
        StartCoroutine(controlDelay(1.5f));

        TurnOffAllExceptGlyph(ArchWayNumber);
        Glyphs[ArchWayNumber].CrossFadeAlpha(0, 0, true);

        greyOut.gameObject.SetActive(true);
        ArchPos = ArchWayNumber;
        OpenArchPos = ArchWayNumber;
        greyOut.CrossFadeAlpha(0, 0, true);
        greyOut.CrossFadeAlpha(1, 1, false);

        player.transform.position = Archways[ArchWayNumber].transform.position;

        foreach (Graphic g in AllComponents)
        {
            g.gameObject.SetActive(true);

            g.CrossFadeAlpha(0, 0, true);
            g.CrossFadeAlpha(1, 1.5f, false);
        }

        Glyphs[ArchWayNumber].CrossFadeAlpha(1, 1.5f, false);

        currentState = States.UseMapControls;
    }

    IEnumerator controlDelay(float delay)
    {
        allowInput = false;

        while (delay > 0)
        {
            delay -= Time.deltaTime;
            yield return wfu;
        }

        allowInput = true;
    }

    IEnumerator StartMapDelay(int ArchWayNumber)
    {
        PlayerAnimationController._pac.SetTabletMode(true);
        rbPhysics._rb.SetMenuActive();
        float delay = 0.5f;

        while (delay > 0)
        {
            delay -= Time.deltaTime;
            yield return wfu;
        }
        OpenMapParts(ArchWayNumber);
    }

    /// <summary>
    /// A teleport close leaves the tablet pose, menu flag and player state as they are; the
    /// allowance and arch checks are repeated after the one second wait before teleporting.
    /// </summary>
    IEnumerator ShutMapDelay(bool teleportClose)
    {
        allowInput = false;
        float delay = 1f;

        while (delay > 0)
        {
            delay -= Time.deltaTime;
            yield return wfu;
        }

        if (teleportClose == false)
        {
            PlayerAnimationController._pac.SetTabletMode(false);
            rbPhysics._rb.SetMenuInactive();
            PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);
        }

        foreach (Graphic g in AllComponents)
        {
            g.gameObject.SetActive(false);
        }

        greyOut.gameObject.SetActive(false);

        if (teleportClose && CanvasInventory._CVI.IsTeleportAllowed(ArchPos) && ArchPos != OpenArchPos)
        {
            MapTeleport._MT.Teleport(ArchPos);
        }
    }

    void CloseMap(bool teleportClose)
    {
        currentState = States.None;
        StartCoroutine(ShutMapDelay(teleportClose));
        greyOut.CrossFadeAlpha(0, 1.5f, false);
        foreach (Graphic g in AllComponents)
        {
            g.gameObject.SetActive(true); //turn them all back on so they can fade
            g.CrossFadeAlpha(0, 1, false);
        }

        Glyphs[OpenArchPos].CrossFadeAlpha(0, 1, false);
    }

    /// <summary>
    /// The foreach casts each Glyphs entry to Image, so every entry must be an Image; passing -1
    /// disables all glyphs.
    /// </summary>
    void TurnOffAllExceptGlyph(int i)
    {
        foreach (Image g in Glyphs)
        {
            g.enabled = false;
        }

        if (i != -1)
        {
            Glyphs[i].enabled = true;
        }

    }

    /// <summary>
    /// The tablet type's numeric value is used as the Archways index, so the enum order must match
    /// the arch order.
    /// </summary>
    public void TabletPlaced(TabletManager.TabletType t)
    {
        Archways[(int)t].color = Color.white;
    }
}
