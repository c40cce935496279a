/*
 * On Awake, destroys the DOCanvas and rbPhysics objects, resets SaveLoad and switches audio to the
 * End_Of_Game snapshot. Input is ignored until AllowInput is called. After that, the first X
 * button or any key fades audio to Outside over 3 s and sets the CreditsOver animator flag.
 */
using UnityEngine;

public class CreditInputReader : MonoBehaviour {
    public static CreditInputReader _cred;
    private bool allowinput;
    private void Awake() {
        DestroyObject(DOCanvas._DO.gameObject);
        _cred = this;
        SaveLoad.RESET();
        Destroy(rbPhysics._rb.gameObject);
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.End_Of_Game, 0f);
    }
    [SerializeField]
    private Animator anim;
    int credCode = Animator.StringToHash("CreditsOver");
    public void AllowInput() {
        allowinput = true;
    }
    // Update is called once per frame
    void Update () {
		if(allowinput) {
            if (PlayerInputs._PI.GetButtonXDown()|| Input.anyKeyDown) {
                // Cleared first, so one press triggers the ending only once.
                allowinput = false;
                
                SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside, 3f);
                anim.SetBool(credCode, true);
                PlayerInputs._PI.SetForDestruction();
            }
        }
	}
}
