/*
 * Copies a given camera's position and orthographic size onto the serialized roomCam.
 */
using UnityEngine;

public class CamTransFade : MonoBehaviour {
    [SerializeField]
    private Camera roomCam;
    private void CamSettings(Camera c) {
        roomCam.transform.position = c.transform.position;
        roomCam.orthographicSize = c.orthographicSize;
    }

    private void OnEnable() {

    }

}
