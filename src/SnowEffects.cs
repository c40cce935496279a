/*
 * Tracks whether the player is on snow and plays matching effects. The triggers set onSnow, only
 * in the Normal state, and switch rbPhysics SnowWalk and LandWalk from the player's speed. Jump
 * picks snow or land dust by onSnow. A landing faster than 1 unit/s downward plays snow dust and
 * two landing sounds.
 */
using UnityEngine;

public class SnowEffects : MonoBehaviour {

	public static SnowEffects _Snow;


	Rigidbody2D rb;

	[SerializeField]
	ParticleSystem snowJump;

	[SerializeField]
	ParticleSystem snowLand;

	[SerializeField]
	ParticleSystem Land;

	Collider2D col;

	bool onSnow = false;

	bool moving = false;

	[SerializeField]
	Collider2D snowcols;


	void Awake(){
		_Snow = this;
	}

	void Start(){

		rb = rbPhysics._rb.GetComponent<Rigidbody2D> ();
		col = GetComponent<Collider2D> ();
	}

	void OnTriggerEnter2D(Collider2D c){
		// Normal state is required here, so snow is not marked while the player is in any other state.
		if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal ) {
			onSnow = true;


			if (rbPhysics._rb.GetComponent<Rigidbody2D> ().velocity.y < -1) {

				SnowLand ();


			}
		}
	}

	void OnTriggerExit2D(Collider2D c){
		// If the player leaves in a non-Normal state, onSnow stays true until a later exit in
		// Normal.
		if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {
			onSnow = false;
		}
		if(c.gameObject.tag == "Player"){
			if(Mathf.Abs(rb.velocity.y) == 0f){
				rbPhysics._rb.PlayStopTail ();
			}
			rbPhysics._rb.SnowWalk (true);
			rbPhysics._rb.LandWalk (true);
		}
	}
	void OnTriggerStay2D(Collider2D c){

			if (c.tag == "Player"  && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {

				onSnow = true;

			}



		if(c.gameObject.tag == "Player"){
			// Speeds between 0 and 1 leave the walk state unchanged. Stopping to exactly 0 after
			// moving plays the stop tail sound once.
			if (Mathf.Abs(rb.velocity.x) > 1f) {
				moving = true;
				rbPhysics._rb.SnowWalk (false);
				rbPhysics._rb.LandWalk (false);
			} else if (Mathf.Abs (rb.velocity.x) == 0) {
				if (Mathf.Abs (rb.velocity.y) == 0 && moving) {
					moving = false;
					rbPhysics._rb.PlayStopTail ();
				}
				rbPhysics._rb.SnowWalk(true);
				rbPhysics._rb.LandWalk(true);
			}

		}
	}

	public void Jump(){
		if (onSnow) {

			// ClosestPoint on the bounds puts the dust on this collider's edge nearest the player,
			// not at the player's center.
			snowJump.transform.position = col.bounds.ClosestPoint(rbPhysics._rb.transform.position);
			snowJump.Play ();
		} else if(!onSnow){
			Land.transform.position = rbPhysics._rb.transform.position;
			Land.Play ();
		}
	}
	void SnowLand(){
		snowLand.transform.position = col.bounds.ClosestPoint(rbPhysics._rb.transform.position);
		snowLand.Play ();
		rbPhysics._rb.SnowLandingSound ();
		rbPhysics._rb.PlayLandingSound ();
	}


	/// <summary>
	/// Toggles snowcols, a separate collider, not this object's own trigger.
	/// </summary>
	public void SetSnowTrigger(bool b){
		snowcols.enabled = b;
	}




}
