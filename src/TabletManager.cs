/*
 * Single shared store of tablet progress. It keeps three six-slot flag arrays, indexed in
 * TabletType order, for collected tablets, placed tablets and discovered arches. Every change
 * saves all three through SaveLoad.SaveTablets. At Start it rebuilds the inventory canvas, arch
 * auras, arch locks and statues from saved data when SaveLoad reports that data is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TabletManager : SoundBase
{
    public enum TabletType { One, Two, Three, Four, Five, Six };
    /// <summary>
    /// Set in Awake to the first instance only. Later instances leave it as it is.
    /// </summary>
    public static TabletManager _tm;
    [SerializeField]
    private GameObject Canvas;
    [SerializeField]
    private ArchLock[] aLock;
    [SerializeField]
    private ArchAura[] aAura;

    [HideInInspector]
    public bool[] tabletsInPlace = new bool[6];
    [HideInInspector]
    public bool[] tabletsByPos = new bool[6];
    [HideInInspector]
    public bool[] archDiscoveredByPos = new bool[6];


    private void Awake()
    {
        if (_tm == null)
        {
            _tm = this;
        }
    }


    /// <summary>
    /// Start runs after every Awake, so the other singletons used while loading are expected to be
    /// set by then.
    /// </summary>
    private void Start()
    {
        if (SaveLoad.dataLoaded == true)
        {
            LoadFromSave(SaveLoad.TabletsHeld, SaveLoad.TabletsPlaced, SaveLoad.ArchwatsDiscovered);
        }
    }

    /// <summary>
    /// Counts collected tablets, from 0 to 6. Placed tablets still count, because placing never
    /// clears tabletsByPos.
    /// </summary>
    public int GetTotalTablets()
    {
        int value = 0;
        for (int i = 0; i < tabletsByPos.Length; i++)
        {
            if (tabletsByPos[i])
            {
                value++;
            }
        }
        return value;
    }

    /// <summary>
    /// Marks the tablet as collected and plays the sound with the same index. An unknown value
    /// changes nothing but still saves.
    /// </summary>
    public void AddToInventory(TabletType t)
    {
        switch (t)
        {
            case TabletType.One:
                tabletsByPos[0] = true;
                Play(0);
                break;
            case TabletType.Two:
                tabletsByPos[1] = true;
                Play(1);
                break;
            case TabletType.Three:
                tabletsByPos[2] = true;
                Play(2);
                break;
            case TabletType.Four:
                tabletsByPos[3] = true;
                Play(3);
                break;
            case TabletType.Five:
                tabletsByPos[4] = true;
                Play(4);
                break;
            case TabletType.Six:
                tabletsByPos[5] = true;
                Play(5);
                break;
            default:
                
                break;
        }
        SaveLoad.SaveTablets(tabletsByPos, tabletsInPlace, archDiscoveredByPos);
    }

    /// <summary>
    /// Uses the passed arrays as the live state, so later changes go straight into whatever arrays
    /// SaveLoad handed over.
    /// </summary>
    private void LoadFromSave(bool[] tabPos, bool[] tabPlace, bool[] ArchDiscovered)
    {
        tabletsByPos = tabPos;
        tabletsInPlace = tabPlace;
        archDiscoveredByPos = ArchDiscovered;
        int tabCounter = 0;

        //Load Arch Discoveries
        for (int i = 0; i < archDiscoveredByPos.Length; i++)
        {
            if (archDiscoveredByPos[i])
            {
                CanvasInventory._CVI.FoundArch((TabletType)i);
                // Tells each of the first six auras which arch was discovered, so aAura must hold
                // at least six entries.
                for (int j = 0; j < 6; j++)
                {
                    aAura[j].LoadFromSave((TabletType)i);
                }
            }
        }

        //Load Tablets in Inventory
        for (int i = 0; i < tabletsByPos.Length; i++)
        {
            if (tabletsByPos[i])
            {
                CanvasInventory._CVI.LoadTabletCollected((TabletType)i);
            }
        }

        //Load tablets that are placed
        for (int i = 0; i < tabletsInPlace.Length; i++)
        {
            if (tabletsInPlace[i])
            {
                CanvasInventory._CVI.ActivateTablet((TabletType)i);
                CanvasInventory._CVI.LoadTabletPlaced((TabletType)i);
                tabCounter++;
            }

            // Every lock is told about each placed tablet and does its own matching by TabletType.
            for (int j = 0; j < aLock.Length; j++)
            {
                if (tabletsInPlace[i])
                {
                    aLock[j].LoadFromSavePlaceTablet((TabletType)i);
                }
            }
        }

        // Sound 0 plays once on every load, whatever has been restored.
        Play(0);
        // Six placed powers all statues. Fewer than six replays each placed arch's sound.
        if (tabCounter == 6)
        {
            foreach (BuddaStatues buds in DoorMasterControl._DMC.Statues)
            {
                buds.PowerUpStatue();
            }
        }
        else if (tabCounter <6)
        {
            // This indexes aLock by tablet slot, so lock i must belong to tablet i.
            for (int i = 0; i <tabletsInPlace.Length; i++)
            {
                if (tabletsInPlace[i])
                {
                    aLock[i].PlaceSound();
                }
            }
        }
        archDiscoveredByPos = ArchDiscovered;

    }

    /// <summary>
    /// Records the placement and saves. The tablet stays flagged as collected.
    /// </summary>
    public void PlaceTabletInArch(TabletType t)
    {
        switch (t)
        {
            case TabletType.One:
                tabletsInPlace[0] = true;
                break;
            case TabletType.Two:
                tabletsInPlace[1] = true;
                break;
            case TabletType.Three:
                tabletsInPlace[2] = true;
                break;
            case TabletType.Four:
                tabletsInPlace[3] = true;
                break;
            case TabletType.Five:
                tabletsInPlace[4] = true;
                break;
            case TabletType.Six:
                tabletsInPlace[5] = true;
                break;
            default:
                break;
        }
        SaveLoad.SaveTablets(tabletsByPos, tabletsInPlace, archDiscoveredByPos);
    }

    /// <summary>
    /// Saves after each discovery, so a repeated call only rewrites the same flags.
    /// </summary>
    public void DiscoverArch(TabletType t)
    {
        switch (t)
        {
            case TabletType.One:
                archDiscoveredByPos[0] = true;
                break;
            case TabletType.Two:
                archDiscoveredByPos[1] = true;
                break;
            case TabletType.Three:
                archDiscoveredByPos[2] = true;
                break;
            case TabletType.Four:
                archDiscoveredByPos[3] = true;
                break;
            case TabletType.Five:
                archDiscoveredByPos[4] = true;
                break;
            case TabletType.Six:
                archDiscoveredByPos[5] = true;
                break;
            default:
                break;
        }
        SaveLoad.SaveTablets(tabletsByPos, tabletsInPlace, archDiscoveredByPos);
    }
}
