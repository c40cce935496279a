/*
 * When Bounds is set, clamps this object's position into the box between minCameraPos and
 * maxCamersPos on every frame, separately for each axis.
 */
using UnityEngine;

public class bounds : MonoBehaviour
{
    public bool Bounds;
    public Vector3 minCameraPos;
    public Vector3 maxCamersPos;

	void Update ()
    {
        if (Bounds)
        {
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, minCameraPos.x, maxCamersPos.x),
            Mathf.Clamp(transform.position.y, minCameraPos.y, maxCamersPos.y),
            Mathf.Clamp(transform.position.z, minCameraPos.z, maxCamersPos.z));
        }
	}
}
