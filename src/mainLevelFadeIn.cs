/*
 * Restores collisions between the Player layer and the Ground and Default layers. It then starts a
 * fully opaque image and fades its alpha to 0 over 2 s. For the Intro type, it also moves to the
 * Intro audio snapshot over 2 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainLevelFadeIn : MonoBehaviour {

    enum fadeTypes { None, Intro};
    [SerializeField]
    Image img;
    [SerializeField]
    fadeTypes ftype;
    Color full = new Color(1, 1, 1, 1.0f);

    private void Start()
    {
        // Passing false turns collision back on between these layers.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Ground"), false);
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Default"), false);
        img.color = full;
        // With ignoreTimeScale false, the fade uses scaled time and stalls while timeScale is 0.
        img.CrossFadeAlpha(0, 2, false);
		if (ftype == fadeTypes.Intro)
		{
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Intro, 2.0f);
        }
    }
}
