/*
 * Drives the player Animator's bool parameters and sprite facing, shared through the static _pac
 * instance. Each frame, unless custom animation is on, it reads horizontal input and the
 * rigidbody's jump and fall state and sets the Running, Jumping and Falling bools. Other code can
 * take over with UseCustomAnimation, toggle tablet mode or turn-around, swap in an end-game
 * controller and trigger the light effects. Parameter hashes are computed in Awake, so calls must
 * come after it.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{

    private int anim_Falling, anim_Jumping, anim_Running, anim_TabMode, anim_CallPillar, anim_TurnAround;
    [SerializeField] private Animator anim;
    [SerializeField] private PlayerInputs pi;
    [SerializeField] private rbPhysics rbp;
    [SerializeField] private SpriteRenderer sr;
    [SerializeField] private ParticleSystem LightSphere;
    [SerializeField] private Animator LightController;
    [SerializeField] private RuntimeAnimatorController racEndGame;

    public enum playerAnimations { Running, Falling, Jumping, Tableting }
    public static PlayerAnimationController _pac;
    private bool customAnimation;

    public void SetEndGame()
    {
        anim.runtimeAnimatorController = racEndGame;
    }

    public void TabletPlace()
    {
        LightController.SetTrigger(anim_CallPillar);
    }

    public void MaxPlaceHeight()
    {
        LightSphere.Play();
    }

    private void Awake()
    {
        _pac = this;
        anim_Falling = Animator.StringToHash("Falling");
        anim_Jumping = Animator.StringToHash("Jumping");
        anim_Running = Animator.StringToHash("Running");
        anim_TabMode = Animator.StringToHash("TabletMode");
        anim_CallPillar = Animator.StringToHash("CallPillar");
        anim_TurnAround = Animator.StringToHash("TurnAround");

    }

    private void Start()
    {
        // Replaces the serialized reference with the shared input instance.
        pi = PlayerInputs._PI;
    }

    private void Update()
    {
        if (!customAnimation)
        {
            CheckAnimationStatus();
        }
    }

    public void UseCustomAnimation(bool b)
    {
        customAnimation = b;
    }

    /// <summary>
    /// Clearing turn-around also clears the movement bools, so the animator does not resume a stale
    /// run, jump or fall.
    /// </summary>
    public void SetTurnAround(bool b)
    {
        anim.SetBool(anim_TurnAround, b);
        if(!b)
        {
            anim.SetBool(anim_Running, false);
            anim.SetBool(anim_Falling, false);
            anim.SetBool(anim_Jumping, false);
        }
    }

    /// <summary>
    /// The chosen animation's bool is set true even when b is false; faceRight false flips the
    /// sprite to face left.
    /// </summary>
    public void UseCustomAnimation(bool b, playerAnimations pa, bool faceRight)
    {
        customAnimation = b;
        SetAnimation(pa, true);
        if (faceRight)
        {
            sr.flipX = false;
        }
        else if (!faceRight)
        {
            sr.flipX = true;
        }
    }

    private void CheckAnimationStatus()
    {
        bool Running = false, Falling, Jumping;
        // A 0.2 dead zone: a stick value of 0.15 leaves Running false and keeps the last facing.
        if (pi.GetLHorizontal() > 0.2f)
        {
            Running = true;
            sr.flipX = false;
        }
        else if (pi.GetLHorizontal() < -0.2f)
        {
            Running = true;
            sr.flipX = true;
        }

        Falling = rbp.IsFalling();
        Jumping = rbp.IsJumping();

        // Set every frame, so each bool follows current input and physics rather than latching.
        SetAnimation(playerAnimations.Jumping, Jumping);
        SetAnimation(playerAnimations.Falling, Falling);
        SetAnimation(playerAnimations.Running, Running);
    }

    public void SetTabletMode(bool b)
    {
        SetAnimation(playerAnimations.Tableting, b);
    }

    private void SetAnimation(playerAnimations pa, bool b)
    {
        int x = 0;
        switch (pa)
        {
            case playerAnimations.Running:
                x = anim_Running;
                break;
            case playerAnimations.Falling:
                x = anim_Falling;
                break;
            case playerAnimations.Jumping:
                x = anim_Jumping;
                break;
            case playerAnimations.Tableting:
                x = anim_TabMode;
                break;
        }
        anim.SetBool(x, b);
    }
}
