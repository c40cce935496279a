/*
 * Singleton that holds the arch trigger colliders so that other code can enable or disable one by
 * index.
 */
using UnityEngine;

public class ArchZoneManager : MonoBehaviour {

    [SerializeField]
    Collider2D[] archColliders;
    // Use this for initialization
    void Awake () {
        instance = this;    
	}

    public static ArchZoneManager instance;

    public void SetZone(int Arch, bool b)
    {
        // Arch indexes the array directly, so a value outside its range throws.
        archColliders[Arch].enabled = b;
    }
}
