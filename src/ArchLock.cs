/*
 * Interaction point where the player either places a found tablet or opens the map. Entering or
 * leaving the trigger in the Normal state shows or fades a prompt, chosen by whether the tablet of
 * this arch's type is held but not yet placed. Activating in that case fades the prompt, records
 * the placement with TabletManager, and passes this arch and its stand position to Shuffle. The
 * public ReturnFromShuffle then starts the placement sound, animation and the navigator coroutine,
 * and TabletReady shows the tablet sprite and notifies the doors. In every other case, activating
 * in the Normal state opens the map at this arch's index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ArchLock : OnTriggerSoundbase {

	[SerializeField]
	TabletManager.TabletType type;

	[SerializeField]
	Transform msgPos;

	[SerializeField]
	ParticleSystem foundParticle;

	[SerializeField]
	ArchAura aura;

	[SerializeField]
	Transform ArchStandPos;

	[SerializeField]
	SpriteRenderer tablet;

    [SerializeField]
    SpriteRenderer tabletGlow;

    /// <summary>
    /// Set in TabletReady to the arch whose tablet most recently became ready.
    /// </summary>
    public static ArchLock _currentArch;

    /// <summary>
    /// Same tint at zero and at full alpha. TabletGlow fades from one to the other, while
    /// LoadFromSave jumps straight to the opaque one.
    /// </summary>
    Color whiteOut = new Color(0.83921569f, 1f, 1f, 0f);
    Color fullWhite = new Color (0.83921569f, 1f, 1f, 1f);

    public TabletManager.TabletType GetTabletType()
    {
        return type;
    }

    protected override void OnTriggerEnter2DExtra (Collider2D c)
	{
        // Held but not placed, with the player in Normal: offer placement.
        if (TabletManager._tm.tabletsByPos[(int)type] == true && TabletManager._tm.tabletsInPlace[(int)type] == false && (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal))
        {
            DOCanvas._DO.teleport(msgPos.position);
            DOCanvas._DO.FadeIn("PLACE TABLET");
        }
        else if (TabletManager._tm.tabletsByPos[(int)type] == false || TabletManager._tm.tabletsInPlace[(int)type] == true)
        {
            // Reached when the tablet is not held or is already placed. A held, unplaced tablet
            // with the player in a non-Normal state falls through both branches, so no prompt
            // appears.
            if ((PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal))
            {
                DOCanvas._DO.teleport(msgPos.position);
                DOCanvas._DO.FadeIn("VIEW MAP");
            }
        }
	}

	protected override void OnTriggerExit2DExtra (Collider2D c)
	{
		
        // Uses the same conditions as the enter handler, so the prompt shown there is the one
        // faded out here.
        if (TabletManager._tm.tabletsByPos[(int)type] == true && TabletManager._tm.tabletsInPlace[(int)type] == false && (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal))
        {
            DOCanvas._DO.FadeOut();
        } else if(TabletManager._tm.tabletsByPos[(int)type] == false || TabletManager._tm.tabletsInPlace[(int)type] == true)
        {

            if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
            {
                DOCanvas._DO.FadeOut();

            }

        }

	}

	protected override void Activateable ()
	{
		base.Activateable ();

        if (TabletManager._tm.tabletsByPos[(int)type] == true && TabletManager._tm.tabletsInPlace[(int)type] == false && (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal))
		{
			
            
            
            
            
            
            
            
            
            
            
            // The state is set first. Every branch of this class's handlers requires the Normal
            // state, so further trigger or activation calls on this arch do nothing while the
            // player is shuffling.
            PlayerInfo._PI.SetState (PlayerInfo.playerStates.Shuffle);
			DOCanvas._DO.FadeOut ();
			TabletManager._tm.PlaceTabletInArch (type);
			Shuffle._shuffle.ShuffleTowards (ArchStandPos.position, this);
			return;
		}
        else if (TabletManager._tm.tabletsByPos[(int)type] == false || TabletManager._tm.tabletsInPlace[(int)type] == true)
		{
            if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
            {
                // The map opens at the tablet type's integer index.
                MapControl._MC.OpenMap((int)type);
            }
		}
	}

	public void ReturnFromShuffle()
	{
		PlaceTablet ();

        aura.StopTabletCollected();
		// The snapshot moves first and is locked afterwards. ArchAura.StopTabletSounds, reached
		// through PlaceSound, is where LockChanges is set false again.
		SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Placing_Tablets_Teleporting, 2f);


        SnapShotManager._snap.LockChanges = true;


    }

    public void PlaceSound()
    {
        // Releases the snapshot lock and returns it to Outside before playing the placement clip.
        aura.StopTabletSounds();
        Play(1);
        
    }

    public void TabletGlow()
    {
        tabletGlow.color = whiteOut;
        tabletGlow.enabled = true;
        // The glow fades in over half a second while the found particles play.
        StartCoroutine(Timer(.5f));
        foundParticle.Play();
    }

    public void LoadFromSave()
    {
        tabletGlow.color = fullWhite;
        tabletGlow.enabled = true;
    }

    IEnumerator Timer (float t)
	{
		float tmax = t;
		while (t > 0){
			// amount rises from 0 toward 1 as t counts down. For example, with tmax 0.5 and t
			// 0.25, amount is 1 - 2 × 0.25 = 0.5, giving a half-way tint.
			float amount = 1 - ((1 / tmax) * t);
			tabletGlow.color = Color.Lerp (whiteOut, fullWhite, amount);
			t -= Time.deltaTime;
			yield return new WaitForFixedUpdate ();
		}
	}

	void PlaceTablet()
	{
        // Input is cut and the body made kinematic, so navigator can set the player's transform
        // directly without physics moving it.
        PlayerInputs._PI.SetControl(false);
        MapControl._MC.TabletPlaced(type);






        Play(0);
		PlayerInfo._PI.SetState (PlayerInfo.playerStates.PlaceTab);
		PlayerAnimationController._pac.SetTabletMode (true);
		PlayerAnimationController._pac.TabletPlace ();
        rbPhysics._rb.SetKinematic(true);


        
        StartCoroutine(navigator (2f));
		
	}

    IEnumerator navigator(float t)
    {
        float tmax = t;

        Vector3 startpos = rbPhysics._rb.transform.position;
        Vector3 endpos = startpos;

        // The target sits under the glow sprite: same x, 0.4 units lower in y, with z kept from
        // the start position.
        endpos.y = tabletGlow.transform.position.y - (.4f);
        endpos.x = tabletGlow.transform.position.x;

        while (t > 0)
        {
            float amount = 1 - ((1 / tmax) * t);
            rbPhysics._rb.transform.position = Vector3.Lerp(startpos, endpos, amount);
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }

        // A second pass of another tmax seconds (2 s from PlaceTablet) holds the player still
        // before the max place height is set.
        t = tmax;
        while (t > 0)
        {
            float amount = 1 - ((1 / tmax) * t);
            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }

        PlayerAnimationController._pac.MaxPlaceHeight();

        // The tablet is created from the type's index, this arch and the placed sprite's position.
        PlayerInfo._PI.CreateTablet((int)type, this, tablet.transform.position);
    }




    //call from animator.
    public void TabletReady()
    {
        // Shows the placed sprite and records this arch as current before the door control
        // receives the main camera's transform.
        CanvasInventory._CVI.TabletPlaced(type);

        
        tablet.enabled = true;

        _currentArch = this;

        DoorMasterControl._DMC.TabletPlaced(Camera.main.transform);

        
    }

	public void LoadFromSavePlaceTablet(TabletManager.TabletType t)
	{
		// Arches of any other type ignore the call.
		if (type == t)
		{
            tablet.enabled = true;
		}
	}
}
