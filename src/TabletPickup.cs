/*
 * Collectible tablet in the level. At Start it hides itself if TabletManager already lists its
 * type as collected, and otherwise starts its audio. When the player enters while in the Normal
 * state, it hides and silences itself, then reports the tablet to TabletManager (which saves) and
 * to CanvasInventory.
 */
using UnityEngine;


public class TabletPickup : MonoBehaviour
{

    [SerializeField]
    private TabletManager.TabletType type;
    AudioSource myaudio;

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Pickup();
        }
    }

    /// <summary>
    /// Hiding comes first and disables the collider, so a second trigger cannot add the same tablet
    /// again.
    /// </summary>
    private void Pickup()
    {
        QuickDissapear();
        TabletManager._tm.AddToInventory(type);
        CanvasInventory._CVI.FoundTablet(type);
    }

    /// <summary>
    /// Nothing is destroyed, because the collider, mesh and audio are only switched off.
    /// </summary>
    private void QuickDissapear()
    {
        myaudio.Stop();
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<MeshRenderer>().enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        // Must be fetched before QuickDissapear, which stops this source.
        myaudio = GetComponent<AudioSource>();
        if (CheckItem() == true)
        {
            QuickDissapear();
        }
        else if (CheckItem() == false)
        {
            myaudio.Play();
        }

    }

    /// <summary>
    /// Reads the collected flag for this type. It relies on TabletManager._tm having been set in
    /// Awake.
    /// </summary>
    private bool CheckItem()
    {
        switch (type)
        {
            case TabletManager.TabletType.One:
                return TabletManager._tm.tabletsByPos[0];

            case TabletManager.TabletType.Two:
                return TabletManager._tm.tabletsByPos[1];

            case TabletManager.TabletType.Three:
                return TabletManager._tm.tabletsByPos[2];

            case TabletManager.TabletType.Four:
                return TabletManager._tm.tabletsByPos[3];

            case TabletManager.TabletType.Five:
                return TabletManager._tm.tabletsByPos[4];

            case TabletManager.TabletType.Six:
                return TabletManager._tm.tabletsByPos[5];

            default:
                return false;
        }
    }
}
