/*
 * Moves each background layer by the camera's movement since the last frame, scaled by that
 * layer's negated z, easing toward the target. It runs in LateUpdate so the camera has already
 * moved this frame.
 */
using UnityEngine;

public class Parallaxing : MonoBehaviour {

    public Transform[] backgrounds;
    private float [] parallaxScales;
    public float smoothing = 1.0f;
    private Transform cam;
    private Vector3 previousCamPos;
	// Use this for initialization
	void Awake () {
        // The camera is cached in Awake so Start can read its position for the first
        // previousCamPos.
        cam = Camera.main.transform;
	}
	
    void Start()
    {
        previousCamPos = cam.position;

        parallaxScales = new float[backgrounds.Length];

        for(int a = 0; a < backgrounds.Length; a++)
        {
            // Layers at positive z get a negative scale. For z = 5 the scale is -5, so a camera
            // step of +1 in x sets a target 5 units ahead in x. A layer at z = 0 never moves.
            parallaxScales[a] = backgrounds[a].position.z * -1 ;
        }


    }


	// Update is called once per frame
	void LateUpdate () {
        for (int a = 0; a < backgrounds.Length; a++)
        {

        float parallax =  (previousCamPos.x - cam.position.x)* parallaxScales[a];

        float paralax2 = (previousCamPos.y - cam.position.y) * parallaxScales[a];

        float backgroundTargetPointX = backgrounds[a].position.x + parallax;

        float backgroundTargetPointY = backgrounds[a].position.y + paralax2;

            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPointX,backgroundTargetPointY,backgrounds[a].position.z);

            // Each frame covers only smoothing × deltaTime of the distance. The rest is not
            // carried over, because the next target is built from the layer's current position and
            // the newest camera step.
            backgrounds[a].position = Vector3.Lerp(backgrounds[a].position,backgroundTargetPos,smoothing * Time.deltaTime);
        }

        previousCamPos = cam.position;

	}
}
