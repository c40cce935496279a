/*
 * Keeps a prompt button's sprite matched to the input device through three static PlayerInfo
 * events while enabled. With FourAnimation on, controller frames cycle buttonSprites 0 and 1 and
 * keyboard frames cycle 2 and 3. With it off, any controller frame shows sprite 0 and any keyboard
 * frame shows sprite 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterButtonController : MonoBehaviour {

    [SerializeField] Sprite[] buttonSprites;

    [SerializeField] Image button;

    SpriteAnimation ani_x;
    SpriteAnimation ani_key;

    Sprite[] xboxX = new Sprite[2];
    Sprite[] keyboard = new Sprite[2];



    [SerializeField]
    bool FourAnimation = true;

    void Start()
    {
        if (FourAnimation)//animation for doors use
        {
            // Needs at least four entries in buttonSprites.
            xboxX[0] = buttonSprites[0];
            xboxX[1] = buttonSprites[1];

            keyboard[0] = buttonSprites[2];
            keyboard[1] = buttonSprites[3];
        }
    }

    private void OnDisable()
    {
        // The events are static, so without this a disabled or destroyed button would still be
        // called.
        PlayerInfo.OnControllerSwitch -= ChangeController;
        PlayerInfo.OnControllerFrames -= AnimateController;
        PlayerInfo.OnKeyboardFrames -= AnimateKeyboard;
    }

    private void OnEnable()
    {
        PlayerInfo.OnControllerSwitch += ChangeController;
        PlayerInfo.OnControllerFrames += AnimateController;
        PlayerInfo.OnKeyboardFrames += AnimateKeyboard;
    }

    /// <summary>
    /// frame indexes two-entry arrays, so only 0 and 1 are valid.
    /// </summary>
    void AnimateController(int frame)
    {
        if (FourAnimation)
        {
            button.sprite = xboxX[frame];
            
        }
        else if (!FourAnimation)
        {
            button.sprite = buttonSprites[0];
        }
        
    }

    void AnimateKeyboard(int frame)
    {

        if (FourAnimation)
        {
            button.sprite = keyboard[frame];
            
        }

        else if (!FourAnimation)
        {
            button.sprite = buttonSprites[1];
        }
    }

    void ChangeController()
    {
        if (PlayerInfo._PI.isUsingController())
        {
        }
        else if (!PlayerInfo._PI.isUsingController())
        {
        }
    }
}
