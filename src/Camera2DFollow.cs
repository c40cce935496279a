using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Moves the camera after a target with smoothing and horizontal look-ahead, kept inside
/// minCamPos..maxCamPos while clampIt is set. Follow and FinalFollow run each frame; Free leaves
/// the position alone.
/// </summary>
public class Camera2DFollow : MonoBehaviour {
    public Transform target;
    
    private float m_OffsetZ;
    							
    private Vector3 m_LastTargetPosition;					// The position the target was in the last frame.
    private Vector3 m_CurrentVelocity;                      // The current velocity, this is set entirely by the smoothing time.
    private Vector3 m_LookAheadPos;							// The current look ahead position.
    [SerializeField]
    private Vector3 minCamPos;                              // The minimum position of the camera
    [SerializeField]
    private Vector3 maxCamPos;                              // The maximum position of the camera
	
	
    public float damping = 1;							    // The amount of smoothing applied while the camera is following
    public float lookAheadFactor = 3;                       // Amount the camera look ahead is influenced by the player
    public float lookAheadReturnSpeed = 0.5f;				// How quickly the look ahead returns back to centre
    public float lookAheadMoveThreshold = 0.1f;				// Minimum movement to adjust the camera
    [SerializeField]
    private bool clampIt = true;                            // Should we clamp?
    private enum CameraModes {
        Follow,
        FinalFollow,
        Free            //Normal positioning tweaks
    }
    private CameraModes currentMode;

    /// <summary>
    /// Only the minimum y is taken from the argument; z is forced to -30 and x keeps the current
    /// minimum, so a new clamp can raise the floor without shifting the left edge.
    /// </summary>
    public void SetNewClamp(Vector3 min) {
        min.z = -30;
        min.x = minCamPos.x;
        minCamPos = min;
    }

    public void FreeMode() {
        currentMode = CameraModes.Free;
    }

    public void Clamp(bool b) {
        clampIt = b;

    }

    /// <summary>
    /// Resetting the last position first stops the jump since the previous follow from reading as a
    /// large move and snapping the look-ahead.
    /// </summary>
    public void FollowMode() {
        
        m_LastTargetPosition = target.position;
        currentMode = CameraModes.Follow;
    }
    public void FinalFollowMode() {
        // The baseline is the camera position, not the target's, so the first frame's x delta is
        // measured from where the camera sits.
        m_LastTargetPosition = Camera.main.transform.position;
        currentMode = CameraModes.FinalFollow;
    }

    private void Start(){
        // With save data, the camera is placed at the saved player x,y at z -30 and held in Free
        // until LateUpdate, so the first frame does not smooth in from the scene position.
        if (SaveLoad.dataLoaded) {
            transform.position = new Vector3(SaveLoad.playerPosition.x, SaveLoad.playerPosition.y, -30);
            currentMode = CameraModes.Free;
            loading = true;
        }
        
        // target must be set here or in the inspector; the next line reads target.position and
        // throws if neither gives one.
        if (PlayerInfo._PI != null) {
            target = PlayerInfo._PI.transform;
        }

        m_LastTargetPosition = target.position;
        // The z gap is kept separately and re-added each frame, so look-ahead and clamping work in
        // x,y only. Example: camera z -30, target z 0 gives -30.
        m_OffsetZ = (transform.position - target.position).z;

        // Unparent the camera.
        transform.parent = null;
       
    }
    bool loading;
    private void LateUpdate() {
        // Runs once after a load: it rebases on the target's now-settled position and offset, then
        // switches to Follow.
        if (loading && currentMode == CameraModes.Free) {
            m_LastTargetPosition = target.position;
            m_OffsetZ = (transform.position - target.position).z;
            
            loading = false;
            currentMode = CameraModes.Follow;
        }
    }
    private void FinalFollow() {
        // We only update the look ahead value depending on if the target has moved a certain threshold, this is to remove camera shake
        float xMoveDelta = (target.position - m_LastTargetPosition).x;

        // Moves of lookAheadMoveThreshold or less keep the look-ahead easing back to zero instead
        // of flipping it.
        bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

        if (updateLookAheadTarget) {
            //https://docs.unity3d.com/ScriptReference/Mathf.Sign.html
            m_LookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);

        } else {
            //https://docs.unity3d.com/ScriptReference/Vector3.MoveTowards.html
            m_LookAheadPos = Vector3.MoveTowards(m_LookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
        }

        //this value decides where the Camera will Move to, with the offset of a direction the player is facing for the your directional
        //view point. (now-times player is moving, is where he wants to go to)
        Vector3 aheadTargetPos = target.position + m_LookAheadPos + Vector3.forward * m_OffsetZ;

        //This value is for smooth damping between the look ahead position and the target position i.e. smooth shifting
        //https://docs.unity3d.com/ScriptReference/Vector3.SmoothDamp.html
        Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);
       
        if (clampIt) {
            newPos.x = Mathf.Clamp(newPos.x, minCamPos.x, maxCamPos.x);
            // Unlike follow, y is pinned to the minimum bound, so the camera tracks x only in this
            // mode.
            newPos.y = minCamPos.y;
            newPos.z = Mathf.Clamp(newPos.z, minCamPos.z, maxCamPos.z);
        }
        //Set the new position.
        transform.position = newPos;

        // Must be stored after moving; the next frame's delta is taken against it.
        m_LastTargetPosition = target.position;
    }
    private void follow() {
        // We only update the look ahead value depending on if the target has moved a certain threshold, this is to remove camera shake
        float xMoveDelta = (target.position - m_LastTargetPosition).x;

        bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;
        
        if (updateLookAheadTarget) {
            //https://docs.unity3d.com/ScriptReference/Mathf.Sign.html
            m_LookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
            
        } else {
            //https://docs.unity3d.com/ScriptReference/Vector3.MoveTowards.html
            m_LookAheadPos = Vector3.MoveTowards(m_LookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
        }

        //this value decides where the Camera will Move to, with the offset of a direction the player is facing for the your directional
        //view point. (now-times player is moving, is where he wants to go to)
        Vector3 aheadTargetPos = target.position + m_LookAheadPos + Vector3.forward * m_OffsetZ;

        //This value is for smooth damping between the look ahead position and the target position i.e. smooth shifting
        //https://docs.unity3d.com/ScriptReference/Vector3.SmoothDamp.html
        Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);
        // Clamping comes after SmoothDamp, so the stored velocity can keep pushing against a bound
        // that the position never passes.
        if (clampIt) {
            newPos.x = Mathf.Clamp(newPos.x, minCamPos.x, maxCamPos.x);
            newPos.y = Mathf.Clamp(newPos.y, minCamPos.y, maxCamPos.y);
            newPos.z = Mathf.Clamp(newPos.z, minCamPos.z, maxCamPos.z);
        }
        //Set the new position.
        transform.position = newPos;

        m_LastTargetPosition = target.position;
    }

    private void Update(){
        //Check for Current Camera Mode
        switch (currentMode){
            case CameraModes.Follow:
                    follow();
                break;
            case CameraModes.Free:
                    break;
            case CameraModes.FinalFollow:
                    FinalFollow();
                break;
        }
    }
}
