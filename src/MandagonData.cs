using System;

/// <summary>
/// Field names and types form the binary save format. Renaming or retyping a field breaks existing
/// saves.
/// </summary>
[Serializable]
//Target data structures, this is where all of the information is stored inside the binary program, 
//this is very basic, booleans, ints, floats and  SPAEGETHI CODE strings for saving this is the optimal way
//to be compressed and taken up the least amount of RAM possibly as we still have more levels to make and we must be 
//nice and low level on the optimiser
class MandagonData
{
    public enum LiftPos
    {
        /// <summary>
        /// DEFAULT must stay first, since new arrays fill with it.
        /// </summary>
        DEFAULT, TOP, BOTTOM
    };

    /// <summary>
    /// The values must stay in the same order as SnapShotManager.SnapShotNames because of the cast
    /// in SaveLoad.
    /// </summary>
    public enum SnapShotNames { Big_Door_Open, Default, End_Of_Game, Inside,Inside_Reading_Text_Box, Outside, Outside_Reading_Text_Box, Paused_Inventory_Open, Placing_Tablets_Teleporting, Underwater, Outro_Level, Outro_Level_Deity_Talking, Outro_Level_Reading_Textbox, Intro };
    
    public bool[] vacLifts;
    
    //array bools for archwats, tablets held and placed and NPCs
    public bool[] TabletsHeld;
    public bool[] TabletsPlaced;
    public bool[] ArchwatsDiscovered;
    public bool[] NPCsVisted;

    //booleans for buddas and main door open
    public bool[] BuddaStatues;
    public bool MainDoorOpen;

    //Float for player position
    public float[] playerPosition;

    //enum SnapShot which state the game is in
    public SnapShotNames SavedShot;

    //get lift state of which lift # holds which current lift state
    public LiftPos[] lifts;

}
