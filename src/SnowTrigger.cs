/*
 * Has empty Start and Update methods and adds no behavior of its own.
 */
using UnityEngine;

public class SnowTrigger : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
