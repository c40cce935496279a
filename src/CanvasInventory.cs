/*
 * Runs the inventory tablet menu: opening fades its canvas in, closing fades it out, and while it
 * is open the X button sends the player toward the archway chosen by cursorSelection. Tablet and
 * arch progress arrive through the public Found, Load and Activate methods, which recolour the
 * tablet lights and fill CursorAllowed, the per-arch teleport flags. Opening goes through
 * OpenInventory or OpenInventoryFound, which activate the pieces and call GetParts before the
 * fade, because the fade relies on allParts. Both open paths move the mixer to the paused snapshot
 * without recording it, so closing can revert to the snapshot before it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasInventory : SoundBase {

    void Awake() {
        // Static access point; each Awake overwrites it, so _CVI reaches the last instance to
        // wake.
        _CVI = this;
    }
    public static CanvasInventory _CVI;

    /// <summary>
    /// Tablet marks a tablet that has been found but not yet placed; fullWhite and Color.white mark
    /// one that is placed or active.
    /// </summary>
    Color
        noTablet = new Color32(192, 187, 164, 255),
        Tablet = new Color32(54, 54, 52, 255),
        ArchNotFound = new Color(1, 1, 1, 0),
        fullWhite = new Color(1, 1, 1, 1);
    [SerializeField]
    Image[] tabletLightups;

    [SerializeField]
    GameObject[] pieces;
    CanvasRenderer[] allParts;

    float tabletFadeInDuration = 3;
        
    

    /// <summary>
    /// Recolours each light from TabletManager's two flags: found but not placed gives the dark
    /// Tablet colour, found and placed gives white, and a slot not yet found is left as it was.
    /// Both TabletManager arrays need at least tabletLightups.Length entries.
    /// </summary>
    void CheckTablet() {
        for (int i = 0; i < tabletLightups.Length; i++) {
            if (TabletManager._tm.tabletsInPlace[i]) {
                Debug.Log(i);
            }
            if (TabletManager._tm.tabletsByPos[i] && !TabletManager._tm.tabletsInPlace[i]) {
                tabletLightups[i].color = Tablet;
            }
            else if (TabletManager._tm.tabletsByPos[i] && TabletManager._tm.tabletsInPlace[i]) {
                tabletLightups[i].color = Color.white;
            }
        }
    }
    /// <summary>
    /// The casts in this class use one integer for CursorStates, tablet types, tabletLightups,
    /// archways and CursorAllowed, so those arrays must share one order.
    /// </summary>
    CursorStates cursorSelection;

    enum CursorStates
    {
        TopLeft1,
        TopMid2,
        TopRight3,
        BottomLeft4,
        BottomMid5,
        BottomRight6
    };
    enum Directions
    {
        Left,
        Right,
        Up,
        Down
    }

    [SerializeField]
    CanvasRenderer[] TabletPieces;

    public enum MenuStates
    {
        MenuJustActivated,
        MenuActive,
        MenuDeactivated,
        FlyToTarget,
        MenuFoundNew
    }
    MenuStates menuState = MenuStates.MenuDeactivated;

    /// <summary>
    /// One teleport flag per archway, set by FoundArch and read by IsTeleportAllowed and
    /// ActivateFlightCam.
    /// </summary>
    bool[] CursorAllowed = new bool[6];

    [SerializeField]
    Transform[] archways;

    Scene tempScene;
    bool transportedFromScene = false;

    [SerializeField]
    bool inventoryCanbeOpened = true;

    public void SetInvetoryCanBeOpened(bool b) {
        inventoryCanbeOpened = b;
    }

    public MenuStates GetMenuState() {
        return menuState;
    }

    public void DEBUG_AllArches()
    {
        for (int i = 0; i < CursorAllowed.Length; i++)
            CursorAllowed[i] = true;
    }

    /// <summary>
    /// Rebuilds allParts from the child CanvasRenderers and nulls the ones that are also in
    /// TabletPieces, so BulkPieces fades only the rest; its null check depends on this. It runs
    /// after the pieces are activated because inactive children are not returned.
    /// </summary>
    void GetParts()
    {
        allParts = GetComponentsInChildren<CanvasRenderer>();
        for (int i = 0; i < allParts.Length; i++)
        {
            for (int j = 0; j < TabletPieces.Length; j++)
            {
                if (allParts[i] == TabletPieces[j])
                {
                    allParts[i] = null;
                    break;
                }
            }

        }
    }

    public void TabletPlaced(TabletManager.TabletType t) {
        tabletLightups[(int)t].color = fullWhite;
    }
    public void LoadTabletPlaced(TabletManager.TabletType t) {
        DoorMasterControl._DMC.ColourInTablet();
        cursorSelection = (CanvasInventory.CursorStates)t;
        tabletLightups[(int)t].enabled = true;
        tabletLightups[(int)t].color = fullWhite;
    }

    public void LoadTabletCollected(TabletManager.TabletType t)
    {
        tabletLightups[(int)t].enabled = true;
        
        tabletLightups[(int)t].color = Tablet;
    }

    void BulkPieces(float amount)
    {
        foreach (CanvasRenderer c in allParts)
        {
            if (c != null)
            {
                c.SetAlpha(amount);
            }
        }
    }

    void RestPieces(float amount)
    {
        foreach (CanvasRenderer c in TabletPieces)
        {
            c.SetAlpha(amount);
        }
    }
    /// <summary>
    /// Fades in two halves of t. When opening, the tablet pieces start hidden, the first half
    /// raises the other parts from 0 to 1 and the second half raises the tablet pieces; closing
    /// reverses this, tablet pieces first. With t = 0.85 each half lasts 0.425 s and amount = 1 -
    /// (2 / 0.85) * t, so at t = 0.2125 the parts are at alpha 0.5.
    /// </summary>
    IEnumerator FadeOutCanvas(float t, bool FadeIn, MenuStates targetState) {
        float tmax = t;
        t /= 2;
        foreach (CanvasRenderer c in TabletPieces)
        {
            if(FadeIn)
                c.SetAlpha(0);
            else if (!FadeIn)
                c.SetAlpha(1);
        }
        
        while (t > 0) {
            float amount = 0;
            if(FadeIn)
                amount = 1 - (2.0f / tmax * t) ;
            else if (!FadeIn)
                amount = 2 / tmax * t;

            if (FadeIn)
            {
                BulkPieces(amount);
            }
            else if (!FadeIn)
            {
                RestPieces(amount);
            }
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();

        }
        t = tmax / 2;
        while (t > 0) {
            float amount = 0;
            if(FadeIn)
                amount = 1 - (2.0f / tmax * t ) ;
            else if (!FadeIn)
                amount = 2 / tmax * t;

            if(!FadeIn)
                BulkPieces(amount);
            else if(FadeIn)
                RestPieces(amount);

            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();

        }
        
        // The target state is applied only after both halves finish; on a close the pieces are
        // deactivated and physics and the player state are handed back.
        menuState = targetState;
        if (menuState == MenuStates.MenuDeactivated)
        {
            foreach(GameObject g in pieces)
            {
                g.SetActive(false);
            }
           
            rbPhysics._rb.SetMenuInactive();
            PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);
        }
    }

    
    float oldHorz, oldVert;
    bool intialDelay;

    Color locateRed = new Color(195.0f / 255.0f, 0, 0, 255.0f / 255.0f);

    /// <summary>
    /// Y opens the menu when the player is not delayed and opening is allowed. The 0.85 s delay
    /// matches the fade length, and while intialDelay is set InputMaster neither closes nor moves.
    /// </summary>
    void YInput()
    {
        bool openTablet = PlayerInputs._PI.GetButtonYDown();

        if(!PlayerInfo._PI.IsDelayed() && inventoryCanbeOpened && openTablet)
        {
            PlayerInfo._PI.StartDelay(.85f,false);
            intialDelay = true;
            OpenInventory();
        }
    }

    /// <summary>
    /// Unlocking an arch enables teleporting to it, selects it and marks it blue on the map.
    /// </summary>
    public void FoundArch(TabletManager.TabletType t) {
        CursorAllowed[(int)t] = true;
        cursorSelection = (CanvasInventory.CursorStates)t;
        MapControl._MC.SetArchColour((int)t, MapControl.Col.Blue);
       
    }

    public bool IsTeleportAllowed(int archPos)
    {
        return CursorAllowed[archPos];
    }

    public void FoundTablet(TabletManager.TabletType t)
    {
        cursorSelection = (CanvasInventory.CursorStates)t;
        tabletLightups[(int)t].enabled = true;
        tabletLightups[(int)t].color = Tablet;
    }

    /// <summary>
    /// Lerps an image from its current colour to the target over t seconds, with amount rising from
    /// 0 toward 1, then closes the menu.
    /// </summary>
    IEnumerator ColorFade(Image i, Color to, float t) {
        float tmax = t;
        Color from = i.color;
        while (t > 0) {
            float amount = 1 - (1.0f / tmax * t);
            t -= Time.deltaTime;
            i.color = Color.Lerp(from,to,amount);
            yield return new WaitForFixedUpdate();
        }
        CloseInventory();

    }

    public void ActivateTablet( TabletManager.TabletType t)
    {
        cursorSelection = (CanvasInventory.CursorStates)t;
        tabletLightups[(int)t].color = Color.white;
        MapControl._MC.SetArchColour((int)t, MapControl.Col.White);
    }

    /// <summary>
    /// Enters menu mode before the fade, so the player and physics are held while the canvas
    /// appears.
    /// </summary>
    public void OpenInventory()
    {
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Paused_Inventory_Open, 1, false);
        
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Inventory);
        PlayerAnimationController._pac.SetTabletMode(true);
        rbPhysics._rb.SetMenuActive();

        foreach (GameObject g in pieces) g.SetActive(true);

        GetParts();
        StartCoroutine(FadeOutCanvas(.85f, true, MenuStates.MenuJustActivated));
    }

    /// <summary>
    /// Works like OpenInventory but leaves the tablet animation mode alone and finishes in
    /// MenuFoundNew.
    /// </summary>
    public void OpenInventoryFound()
    {

        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Paused_Inventory_Open, 1, false);

        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Inventory);
        rbPhysics._rb.SetMenuActive();

        foreach (GameObject g in pieces) g.SetActive(true);

        GetParts();
        StartCoroutine(FadeOutCanvas(.85f, true, MenuStates.MenuFoundNew));
    }

    /// <summary>
    /// menuState reads MenuDeactivated during the fade-out as well; the coroutine sets it again at
    /// the end and then releases the player.
    /// </summary>
    void CloseInventory()
    {
        SnapShotManager._snap.Revert();

        PlayerAnimationController._pac.SetTabletMode(false);
        menuState = MenuStates.MenuDeactivated;
        StartCoroutine(FadeOutCanvas(.85f, false, MenuStates.MenuDeactivated));
    }

    /// <summary>
    /// A close press returns at once, so an X press in the same frame is ignored.
    /// </summary>
    private void InputMaster()
    {
        float HHor = PlayerInputs._PI.GetLHorizontal();
        float HVer = PlayerInputs._PI.GetLVertical();

        bool closeTablet = PlayerInputs._PI.GetButtonYDown();
        bool closeTablet2 = PlayerInputs._PI.GetButtonBDown();
        bool moveTablet = PlayerInputs._PI.GetButtonXDown();

            if ((closeTablet || closeTablet2) && !intialDelay) {
                PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Back);
                PlayerInfo._PI.StartDelay(1.1f,false);
                CloseInventory();
                return;
            }
     

        if (moveTablet && !intialDelay) {

            PlayerInfo._PI.PlayUI(PlayerInfo.UISound.Select);
            PlayerInfo._PI.StartDelay(.5f,false);
            ActivateFlightCam();
        }
    }

    /// <summary>
    /// inDestList turns true once any CursorAllowed entry is set, and the flight starts only in the
    /// scene named MainLevel.
    /// </summary>
    void ActivateFlightCam() {
        bool inDestList = false;
        foreach(bool b in CursorAllowed)
        if (b) {
            inDestList = b;
            break;
            }
 
        if (inDestList && SceneManager.GetActiveScene() == SceneManager.GetSceneByName("MainLevel")) {

            DoorMasterControl._DMC.tempTab = (int)cursorSelection;
            Play((int)cursorSelection);
           
            menuState = MenuStates.FlyToTarget;

            // Both points are flattened to z = -30 so only x and y count. With 6 as the split,
            // points 10 units apart zoom and points 4 units apart scroll.
            Vector3 destPos = archways[(int)cursorSelection].position;
            destPos.z = -30;

            Vector3 playPos = PlayerInfo._PI.transform.position;
            playPos.z = -30;

            if (Vector3.Distance(playPos, destPos) > 6)
            {
                DoorMasterControl._DMC.ZoomToArchway(PlayerInfo._PI.transform, archways[(int)cursorSelection]);
            }
            else
            {
                DoorMasterControl._DMC.ScrollToArchway(PlayerInfo._PI.transform, archways[(int)cursorSelection]);
            }

            // Hides the menu over 0.75 s while the camera moves; each piece needs a Graphic
            // component.
            UnFadeOut();
        }
    }
    void UnFadeOut()
    {
        foreach(GameObject g in pieces)
        {
            g.GetComponent<Graphic>().CrossFadeAlpha(0, .75f, false);
        }

        foreach (Image i in tabletLightups)
        {
            i.CrossFadeAlpha(0, .75f, false);
        }
    }

    /// <summary>
    /// Waits half of t, then turns off the first camera found, hides the player sprite and starts
    /// the fade canvas. After the second half it moves EnterCanvas to the selected archway, zooming
    /// or scrolling by the same 6-unit rule, measured from the fade canvas.
    /// </summary>
    IEnumerator InShackLocate(float t) {
        float tmax = t;
        t /= 2;
        while (t > 0) {
           
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();

        }
        FindObjectOfType<Camera>().enabled = false;
        Vector3 destPos = archways[(int)cursorSelection].position;
        destPos.z = -30;
        
        Vector3 currentPos = FadeCanvas._FC.transform.position;
        currentPos.z = -30;
        //disable player
        PlayerInfo._PI.GetComponent<SpriteRenderer>().enabled = false;
        FadeCanvas._FC.FadeOutFromMain();


        t = tmax / 2;
        while (t > 0) {
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }

        if (Vector3.Distance(currentPos, destPos) > 6)
        {
            DoorMasterControl._DMC.ZoomToArchway(EnterCanvas._EC.transform, archways[(int)cursorSelection]);
        }
        else
        {
            DoorMasterControl._DMC.ScrollToArchway(EnterCanvas._EC.transform, archways[(int)cursorSelection]);
        }
    }

    public bool IsInShack() {
        return transportedFromScene;
    }

    /// <summary>
    /// Undoes InShackLocate: shows the player, makes tempScene active again, re-enables the first
    /// camera found and clears the flag that IsInShack reports.
    /// </summary>
    public void BackToShack() {
        PlayerInfo._PI.GetComponent<SpriteRenderer>().enabled = true;
        SceneManager.SetActiveScene(tempScene);
        FindObjectOfType<Camera>().enabled = true;
        transportedFromScene = false;
        PlayerAnimationController._pac.SetTabletMode(false);
    }

    public void SetAllActive() {
        foreach (Image i in tabletLightups) {
            i.color = fullWhite;
            i.enabled = true;
        }
    }




    /// <summary>
    /// Closes at once with no fade, reverting the snapshot and hiding the pieces; unlike the
    /// fade-out path, it does not reset the player's state.
    /// </summary>
    public void FadeBackInventory() {
        menuState = MenuStates.MenuDeactivated;
        SnapShotManager._snap.Revert();
        

        foreach(GameObject g in pieces)
        {
            g.SetActive(false);
        }
        rbPhysics._rb.SetMenuInactive();
        PlayerAnimationController._pac.SetTabletMode(false);
    }
}
