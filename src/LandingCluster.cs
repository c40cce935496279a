/*
 * Holds a bird group's landing transforms and returns one by index; an out-of-range index throws.
 */
using UnityEngine;

public class LandingCluster : MonoBehaviour {

    [SerializeField]
    Transform[] landingPositions;

    public int GetTotalLandingPoints() {
        return landingPositions.Length;
    }//GetTotalLandingPoints

    public Transform GetTransform(int pos) {
        return landingPositions[pos];
    }//GetTransform


}
