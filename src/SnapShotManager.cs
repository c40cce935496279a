/*
 * Switches the audio mixer between snapshots picked by SnapShotNames, whose order must match the
 * snapshots array. The two-argument Trans also records the snapshot and time that Revert returns
 * to, while the three-argument form does not, so a temporary snapshot can be undone. LockChanges
 * blocks the transitions but not this bookkeeping.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SnapShotManager : MonoBehaviour {
    [SerializeField]
    AudioMixerSnapshot[] snapshots;
   public static SnapShotManager _snap;


    public enum SnapShotNames {
        Big_Door_Open, //0
        Default, //1
        End_Of_Game, //2
        Inside, //3
        Inside_Reading_Text_Box, //4
        Outside, //5
        Outside_Reading_Text_Box, //6
        Paused_Inventory_Open,  //7
        Placing_Tablets_Teleporting, //8
        Underwater, // 9
        Outro_Level, // 10
        Outro_Level_Deity_Talking,  //11
        Outro_Level_Reading_Textbox, //12
        Intro // 13
    }

    void Awake() {
        _snap = this;
    }

    public bool LockChanges;
    public bool finalScene;
    public bool Outside = true;

    /// <summary>
    /// Starts in the outdoor mix, which also seeds what Revert returns to.
    /// </summary>
    void Start() {
        Trans(SnapShotNames.Outside, 1.0f);
    }

    SnapShotNames SavedSnapShot;
    public SnapShotNames GetSavedSnapShot()
    {
        return SavedSnapShot;
    }

    SnapShotNames lastSnap;
    float lastTime;

    public SnapShotNames GetSnapShot() {
        return SavedSnapShot;
    }

    public void Trans(SnapShotNames s, float time)
    {
        SavedSnapShot = s;
        lastSnap = s;
        lastTime = time;
        if (!LockChanges)
            snapshots[(int)s].TransitionTo(time);
    }

    /// <summary>
    /// Leaves lastSnap and lastTime as they were, so a later Revert goes back past this snapshot.
    /// </summary>
    public void Trans(SnapShotNames s, float time, bool ignoreSave)
    {
        SavedSnapShot = s;
        if (!LockChanges)
            snapshots[(int)s].TransitionTo(time);
    }

    void ChangeSnapShot(SnapShotNames s) {
        
    }

    public void Revert() {
        if (!LockChanges)
            snapshots[(int)lastSnap].TransitionTo(lastTime);
    }
}
