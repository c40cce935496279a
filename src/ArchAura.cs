/*
 * Trigger zone around one arch. The first time the player enters it in the Normal state, it
 * records the arch as discovered with TabletManager and the inventory, makes the arch glow, plays
 * clip 0 and marks itself discovered. If the player enters while holding that arch's tablet and
 * the tablet is not yet placed, clip 1 plays. Leaving in the Normal state releases the audio
 * snapshot lock and moves back to the Outside snapshot.
 */
using UnityEngine;

public class ArchAura : OnTriggerSoundbase {

	[SerializeField]
	ArchLock ar;

	bool discovered;

	void Start () {

		// Arches already marked discovered, looked up by their tablet type's index, skip the
		// discovery path from the start.
		if (TabletManager._tm.archDiscoveredByPos [(int)ar.GetTabletType ()]) {
			DisableAura ();
		}
	}

	void DisableAura()
	{
		discovered = true;
	}

	protected override void OnTriggerEnter2DExtra (Collider2D c)
	{
		if (PlayerInfo._PI.GetState () == PlayerInfo.playerStates.Normal) {
            if (discovered == false)
            {
                TabletManager._tm.DiscoverArch(ar.GetTabletType());
                CanvasInventory._CVI.FoundArch(ar.GetTabletType());
                ar.TabletGlow();
                Play(0);
                DisableAura();
            }
		}

        // This check runs even on the entry that just discovered the arch, so clips 0 and 1 can
        // both start together.
        if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal && TabletManager._tm.tabletsByPos[(int)ar.GetTabletType()] && (TabletManager._tm.tabletsInPlace[(int)ar.GetTabletType()] == false))
        {
            Play(1);
        }
	}

	protected override void OnTriggerExit2DExtra (Collider2D c)
	{
        if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {

            StopTabletSounds();
        }
	}

	public void LoadFromSave(TabletManager.TabletType t)
	{
        if (t == ar.GetTabletType())
        {
            DisableAura();
            	ar.LoadFromSave();
        }
	}

    public void StopTabletCollected()
    {
        Stop(1);
    }

    public void StopTabletSounds()
    {
		SnapShotManager._snap.LockChanges = false;
		SnapShotManager._snap.Trans (SnapShotManager.SnapShotNames.Outside, 2f);

	}
}
