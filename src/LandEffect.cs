/*
 * Plays landing dust and drives rbPhysics walk states while a Player-tagged object is inside this
 * trigger. On entry, a fall faster than 1 unit/s plays the Land particle at the player and a
 * landing sound. Stay and Exit switch LandWalk from the player's speed.
 */
using UnityEngine;

public class LandEffect : MonoBehaviour {
	[SerializeField]
	ParticleSystem Land;
	Collider2D col;
	bool onLand = false;
	Rigidbody2D rb;


	public static LandEffect _LE;

	bool moving;

	void Awake(){
		_LE = this;
	}

	void Start() {
		col = GetComponent<Collider2D> ();
		rb = rbPhysics._rb.GetComponent<Rigidbody2D> ();
	}
	private void OnTriggerEnter2D(Collider2D c){
		if(c.gameObject.tag == "Player"){
			onLand = true;
			if (rb.velocity.y < -1) {
				moving = false;
				Vector3 j = c.transform.position;
				Landing (j);
				rbPhysics._rb.PlayLandingSound ();
			}
		}
	}
	private void OnTriggerStay2D(Collider2D c){
		if(c.gameObject.tag == "Player"){
			// Horizontal speeds between 0 and 1 match neither branch and leave the walk state
			// unchanged. A stop to exactly 0 after moving plays the stop tail sound once.
			if (Mathf.Abs (rb.velocity.x) > 1f) {
				moving = true;
				rbPhysics._rb.LandWalk (false);
			} else if (Mathf.Abs (rb.velocity.x) == 0) {
				if (Mathf.Abs (rb.velocity.y) == 0 && moving) {
					moving = false;
					rbPhysics._rb.PlayStopTail ();
				}
				rbPhysics._rb.LandWalk (true);
			}

		}
	}
	private void OnTriggerExit2D(Collider2D c){
		if(c.gameObject.tag == "Player"){
			if (Mathf.Abs (rb.velocity.y) == 0) {
				rbPhysics._rb.PlayStopTail ();
			}
			rbPhysics._rb.LandWalk (true);
		}
	}




	void Landing(Vector3 pos){

		Land.transform.position = rbPhysics._rb.transform.position;
		Land.Play ();

	}

	public ParticleSystem GetEffect(){
		return Land;
	}



}
