using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using System.IO;
/// <summary>
/// Saves and loads the game data.
/// </summary>
public class SaveLoad : MonoBehaviour
{

    //datafile
    static string fileName = "/Mandagon.DAT";
    /// <summary>
    /// This name is declared but not used by the shown code.
    /// </summary>
    static string endGameFileName = "/Mandagon.END";

    //bools for the tablets and archwats
    public static bool[] TabletsHeld = new bool[6];
    public static bool[] TabletsPlaced = new bool[6];
    public static bool[] ArchwatsDiscovered = new bool[6];

    //buddas
    public static bool[] BuddaStatues = new bool[3];

    //door
    public static bool MainDoorOpen = false;

    //shapshot for position/states/ enviroment
    static SnapShotManager.SnapShotNames tempSnap;

    //NPC's visated
    public static bool[] NPCVisted = new bool[15];
    /// <summary>
    /// maxTablets is counted in SaveTablets, but it is neither saved nor read anywhere in this
    /// class.
    /// </summary>
    static int maxTablets = 0;
    static int maxNPCSpoken = 0;
    //vac lifts
    static bool[] vacLifts = new bool[6];

    //lift positions
    static MandagonData.LiftPos[] lifts = new MandagonData.LiftPos[14];

    //scenename for loads
    static int sceneForLoads = -1;

    //Player Position
    public static Vector3 playerPosition = Vector3.zero;

    
    /// <summary>
    /// When set before a scene loads, the next SaveLoad Awake reads the save file once and then
    /// clears the flag.
    /// </summary>
    public static bool dataLoadRequest = false; //bool for knowing when to load all extra data
    public static bool dataLoaded = false;

    /// <summary>
    /// Only lets the save data types through when reading the save file.
    /// </summary>
    sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Only these types may be rebuilt from the save file. Any other type name in the stream
        /// aborts the deserialization.
        /// </summary>
        static readonly Type[] allowedTypes = { typeof(MandagonData), typeof(MandagonData.LiftPos), typeof(MandagonData.LiftPos[]), typeof(MandagonData.SnapShotNames), typeof(bool[]), typeof(float[]), typeof(bool), typeof(float) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            // An unresolvable name gives null, which is not in the list, so it is rejected too.
            if (Array.IndexOf(allowedTypes, type) < 0)
            {
                throw new SerializationException("Unexpected type in save file: " + typeName);
            }
            return type;
        }
    }

    /// <summary>
    /// Run at the Start of game.
    /// </summary>
    void Awake()
    {
        
        //Load from disk is a request is made.
        if (dataLoadRequest)
        {
            LoadFromDisk();
            
        }   
    }


    public static void NPCCheck()
    {
        maxNPCSpoken = 0;
        for (int i = 0; i < NPCVisted.Length; i++)
        {
            if (NPCVisted[i])
            {
                maxNPCSpoken++;
            }
        }
    }

    public static void RESET()
    {
        tempSnap = SnapShotManager.SnapShotNames.Default;
        dataLoadRequest = false;
        dataLoaded = false;

        //bools for the tablets and archwats
        TabletsHeld = new bool[6];
        TabletsPlaced = new bool[6];
        ArchwatsDiscovered = new bool[6];

        //buddas
        BuddaStatues = new bool[3];

        //door
        MainDoorOpen = false;

        //NPC's visated
        NPCVisted = new bool[16];
        vacLifts = new bool[6];
        lifts = new MandagonData.LiftPos[14];

        sceneForLoads = -1;
        playerPosition = Vector3.zero;
        maxTablets = 0;
        maxNPCSpoken = 0;
    }


    #region lifts

    public static void SaveLiftPosition(int liftNumber, LiftController.liftStates lp)
    {
        // Only the two idle states are stored. Moving states leave the last stored position
        // unchanged.
        switch(lp)
        {
            case LiftController.liftStates.idleUp:
                lifts[liftNumber] = MandagonData.LiftPos.TOP;
                break;

            case LiftController.liftStates.idleDown:
                lifts[liftNumber] = MandagonData.LiftPos.BOTTOM;
                break;
        }

    }

    #endregion

    public static void UpdatePlayerPos()
    {
        if (sceneForLoads == -1)
        {
            // The build index of the scene named MainLevel is cached on the first call.
            sceneForLoads = UnityEngine.SceneManagement.SceneManager.GetSceneByName("MainLevel").buildIndex;
        }

        // The position and snapshot are only captured while that scene is active.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex ==  sceneForLoads)
        {
            playerPosition = PlayerInfo._PI.gameObject.transform.position;
            tempSnap = SnapShotManager._snap.GetSnapShot();
        }
    }


    public static void SaveVACLift(int liftno)
    {
        // Each call writes the whole save file at once.
        vacLifts[liftno] = true;
        SaveToDisk();
    }

    //Saves the tablet states to disk
    public static void SaveTablets(bool[] tabH, bool[] tabP, bool[] arch)
    {
        maxTablets = 0;
        //Count the tablets held
        for (int i = 0; i < tabH.Length; i++)
        {
            if (tabH[i])
            {
                maxTablets++;
            }
        }
        //Save the game.
            TabletsPlaced = tabP;
            TabletsHeld = tabH;
            ArchwatsDiscovered = arch;
            SaveToDisk();
    }

	/// <summary>
	/// This function saves the game and compiles all the data to the binary save file:
	/// </summary>
    static public void SaveToDisk()
    {
        BinaryFormatter bf = new BinaryFormatter(); //binary formatter
        // File.Create truncates any existing save. If Serialize throws, the stream is not closed.
        FileStream saveStream = File.Create(Application.persistentDataPath + fileName);    //create a new file

        //we alter this by changing our new structures class with the variables we have here;
        MandagonData mData = new MandagonData();

        mData.vacLifts = vacLifts;
        mData.lifts = lifts;
        mData.ArchwatsDiscovered = ArchwatsDiscovered;  //archwats
        mData.TabletsHeld = TabletsHeld;    //tablets
        mData.TabletsPlaced = TabletsPlaced;
        mData.NPCsVisted = NPCVisted;   //NPCs talked to
        mData.BuddaStatues = BuddaStatues;  //buddas
        mData.MainDoorOpen = MainDoorOpen;  //door
        mData.SavedShot = (MandagonData.SnapShotNames)tempSnap;
        // GetXYZ converts the position to a float array for serialization, and GetVector3 reverses
        // it on load.
        mData.playerPosition = playerPosition.GetXYZ();
        bf.Serialize(saveStream, mData);    //Form zero and negative ones and fucking serialize everything to fit our structure above.
        saveStream.Close(); //close the stream otherwise we die.
    }

    public static void DeleteGame()
    {
        if (File.Exists(Application.persistentDataPath + fileName)) //if there is a file,
        {
            File.Delete(Application.persistentDataPath + fileName); //Delete our binary save.
        }
    }

    public static Vector3 GetPlayerPosition()
    {
        return playerPosition;
    }


	/// <summary>
	/// This function loads the games from disk and then assigns all the values to the correct places.
	/// </summary>
    void LoadFromDisk()
    {
        // The flag is cleared first, so a load that fails is not retried on the next Awake.
        dataLoadRequest = false;//switch this to false otherwise it plays through everytime you start the level

        if (File.Exists(Application.persistentDataPath + fileName)) //When we got data
        {
            // dataLoaded is set before reading and cleared again if the file can't be read.
            dataLoaded = true;
            //Same process as loading 
            BinaryFormatter bf = new BinaryFormatter();
            // The same type whitelist as CheckLoadFile, so an unexpected type throws here instead
            // of being rebuilt.
            bf.Binder = new SaveDataBinder();

            FileStream loadStream = File.Open(Application.persistentDataPath + fileName, FileMode.Open);

            MandagonData mData;
            try
            {
                mData = (MandagonData)bf.Deserialize(loadStream);  //de-deserialize (destroy every GB) it and stick it in the structure
            }
            catch
            {
                // A broken or foreign file loads nothing: the stream is closed and the scene keeps
                // its own start.
                loadStream.Close();
                dataLoaded = false;
                return;
            }
            
            //Vaclifts:
            vacLifts = mData.vacLifts;
            lifts = mData.lifts;    //lifts

            //tablets and arch locks:
            TabletsHeld = mData.TabletsHeld;
            TabletsPlaced = mData.TabletsPlaced;
            ArchwatsDiscovered = mData.ArchwatsDiscovered;
            //buddas and mainDoor
            BuddaStatues = mData.BuddaStatues;
            MainDoorOpen = mData.MainDoorOpen;

            // The saved snapshot is cast to the audio enum by its underlying value, so both enums
            // must keep the same order.
            SnapShotManager._snap.Trans((SnapShotManager.SnapShotNames)mData.SavedShot, 0f);

            playerPosition = playerPosition.GetVector3(mData.playerPosition);

            // maxNPCSpoken is not recounted on load. Call NPCCheck afterwards to refresh it.
            NPCVisted = mData.NPCsVisted;   //NPCs visted on the extro level
            
            loadStream.Close(); //close stream becuase i said so.
        }
    }
	
	/// <summary>
	/// This function checks the save file to see if it's corrupted because sometimes it does :)
	/// </summary>
	public static bool CheckLoadFile()
	{
		 if (File.Exists(Application.persistentDataPath + fileName)) //if its loadable
            {
                // Any exception, including a rejected type, marks the file as unusable instead of
                // propagating.
                try  //Try to assess the data as an old save file has been used (dev purposes);
                {
                    BinaryFormatter bf = new BinaryFormatter(); //decodes it
                    bf.Binder = new SaveDataBinder();
                
                    using (FileStream loadStream = File.Open(Application.persistentDataPath + fileName, FileMode.Open))
                    {
                        //Really simple process to load his shit
                        MandagonData mData = (MandagonData)bf.Deserialize(loadStream);
                    }
                
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else //file dont exist
            {
                return false;
            }
	}


    /// <summary>
    /// loads the boolean data
    /// </summary>
    /// <param name="liftNo"></param>
    /// <returns></returns>
    public static bool LoadVacLifts(int liftNo)
    {
        // -1 means no lift, and always reads as not placed. Other out-of-range numbers throw.
        if (liftNo == -1)
        {
            return false;
        }
        //Yes/No answer for knowing if the lift has been placed
        return vacLifts[liftNo];
    }
	
	/// <summary>
	/// Loads the data and deserialized it to the right code.
	/// </summary>
    public static LiftController.liftStates LoadLiftState(int liftNo)   //load the last lift state
    {
        // Slots that were never saved hold DEFAULT and map to the DEFAULT lift state.
        //once we deserialize we can return the proper value
        switch (lifts[liftNo])
        {
            case MandagonData.LiftPos.TOP:
                return LiftController.liftStates.idleUp;

            case MandagonData.LiftPos.BOTTOM:
                return LiftController.liftStates.idleDown;

            default:
                return LiftController.liftStates.DEFAULT;
        }
        
    }


}//---- END CLASS
