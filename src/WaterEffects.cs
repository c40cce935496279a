/*
 * Tells rbPhysics when the player enters or leaves this water trigger. It passes this collider
 * and, for the special type, the serialized y value.
 */
using UnityEngine;

public class WaterEffects : MonoBehaviour {
	private enum polyType
	{
		normal,
		special
	}


	Collider2D col;

	Color full;
	Color noAlpha;

	float startY;
	float maxDistance;
	float bottom;
	bool reflectCheck = false;
	float differenceVal;
	float val;

	[SerializeField]
	polyType ptype;

	[SerializeField]
	float y;


	WaitForFixedUpdate wfu = new WaitForFixedUpdate ();






	void Start(){
		col = GetComponent<Collider2D> ();
		noAlpha = full;
		noAlpha.a = 0;
		maxDistance = col.bounds.size.y;
	}

	void OnTriggerEnter2D(Collider2D c){
		// reflectCheck counts only the first enter until an exit clears it; an exit always calls
		// SplashExit.
		if (c.tag == "Player" && !reflectCheck) {
			SplashEnter (col);
			startY = c.transform.position.y;
			// Example: the player enters at y 4 and the collider is 3 tall, so bottom is 1 and
			// differenceVal is 3.
			bottom = startY - maxDistance;
			differenceVal = startY - bottom;
			reflectCheck = true;
		}
	}
	void OnTriggerExit2D(Collider2D c){
		if (c.tag == "Player") {
			SplashExit (col);
			reflectCheck = false;
		}
	}

	void SplashEnter(Collider2D c){
		switch (ptype) {
		case polyType.normal:
			rbPhysics._rb.EnterWater (c);

			break;

		case polyType.special:
			rbPhysics._rb.EnterWater (c, y);
			break;
		}

	}
	void SplashExit(Collider2D c){


		switch (ptype) {
		case polyType.normal:
			rbPhysics._rb.LeaveWater (c);

			break;

		case polyType.special:
			rbPhysics._rb.LeaveWater (c,y);

			break;
		}

	}


}
