using System;
using UnityEngine;

/// <summary>
/// Player controller singleton. It routes physics each fixed step by environment status and plays
/// movement sounds through the inherited sound slots.
/// </summary>
public class rbPhysics : SoundMultiChoice
{
    //The enviromental status
    public enum playerEnviromentalStatus { None, InLift, TotemStart, FlyTotem, VacuumLift, InMenu, InWater, FinalLifts }

    [SerializeField] SpriteRenderer srLay;  //So we can change the player's sprites depending on if they are in a lift
    [SerializeField] Rigidbody2D rb;    //References the rigidbody2d so we can affect it
    [SerializeField] PlayerInputs pi;   //Get the players input for player controlles

    [SerializeField] float speed;   //how fast the player moves
    [SerializeField] float gravity; //The gravity, seeing as I want to make it stronger than usual for at least one level
    [SerializeField] float maxVelocityChange;   //The max change in a velocity, stops the player slowly increaasing in speed every frame cos of adding force
    [SerializeField] float jumpHeight;  //How big is the jump?
    
    [SerializeField] GroundCheck gCheck;    //ref to the ground check class which returns if the plyer is grounded or not
    bool grounded = true;   //if grounded, we can move.
    bool canJump = true;    //The more aggressive way to stop them from jumping in the air
    bool IsAbleToJump = true;   //abl;e to jump, can turn jumping off wholemesale

    bool canMove = true;    //if we can input

    bool normalGravity = true;  //should we have normal gravity (in the case of not flyninf)

    [SerializeField] ParticleSystem waterSplashEnter, bubbles;   //The paritlcesystems
    
    float flyMaxRadius; //The radius where it the plauer is flying willall fall
    Vector3 flyCentre;  //the centre of the flying area
    float distanceFromCentre;   //Distance from the centre
    float maxFlownDistance;     //max flying distance (unused atm)
    float lastMag;      //last magnitude
    FlyTotemZone ftz;   //the flying gate scippt in order to stop it

    Transform finalLiftPos; //use for the final lift and teleporting

    playerEnviromentalStatus currentEnviroStatus;   //What environment is he player currently in?
    playerEnviromentalStatus prevEnviroStatus;  //So we can assign whatever it was before

    /// <summary>
    /// Only the first instance to wake is assigned. Later copies keep running but are not reachable
    /// through this field.
    /// </summary>
    public static rbPhysics _rb;    //Singleton

    [SerializeField] bool introMandagon;    //the intro level can't be paused
    public Vector3 targetPos;

    /// <summary>
    /// Sets the jump enabled or disabled state
    /// </summary>
    /// <param name="j"></param>
    public void SetJump(bool j)
    {
        //set the bool
        IsAbleToJump = j;

    }

    #region SoundStuff


    /// <summary>
    /// This is used as part of the event scripts
    /// </summary>
    public void PlayLandingSound()
    {
        // The first argument is the sound source slot. The other two are the inclusive range of
        // clip indices to pick from at random.
        PlayRandomClip(2, 0, 5);
    }

    public void SnowLandingSound()
    {
        PlayRandomClip(3, 6, 11);
    }

    private void Jump()
    {
        // Jump plays two random clips at once, from separate slots and separate clip ranges.
        PlayRandomClip(4, 12, 17);
        PlayRandomClip(5, 18, 23);
    }

    #endregion


    #region WaterStuff

    /// <summary>
    /// Enables and disables the walk through snow
    /// </summary>
    /// <param name="b"></param>
    public void SnowWalk(bool b)
    {
        // The flag goes straight through to Mute on slot 1, so true mutes the snow walk sound.
        Mute(1, b);
    }

    /// <summary>
    /// Plays the tail-stopping sound
    /// </summary>
    public void PlayStopTail() { Play(11); }

    /// <summary>
    /// Enables and disables the walk on wall sound.
    /// </summary>
    /// <param name="b"></param>
    public void LandWalk(bool b)
    {
        // The flag goes straight through to Mute on slot 0, so true mutes the land walk sound.
        Mute(0, b);
    }

    private void WaterEnter()
    {
        Play(6);
        // The zero transition time switches the audio snapshot instantly.
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Underwater, 0f);
    }

    private void WaterLeave()
    {
        Play(7);
        SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside, 0f);
    }

    public void WaterWoosh()
    {
        Play(8);
    }

    #endregion

    /// <summary>
    /// Takes the final lift position for placing the player.
    /// </summary>
    /// <param name="t"></param>
    public void SetFinalLift(Transform t)
    {
        finalLiftPos = t;
        // Velocity is cleared before going kinematic, otherwise the body keeps drifting at its old
        // speed.
        rb.velocity = Vector2.zero;
        rb.isKinematic = true;
        // FixedUpdate reads this status and pins the player to finalLiftPos every step.
        // finalLiftPos must be set before the status, because that method dereferences it.
        currentEnviroStatus = playerEnviromentalStatus.FinalLifts;
    }

    /// <summary>
    /// leaves the final lift and restores normal movement
    /// </summary>
    public void LeaveFinalLift()
    {
        rb.isKinematic = false;
        currentEnviroStatus = playerEnviromentalStatus.None;
    }

    /// <summary>
    /// Specifically Moves the player at the final lift shuffle part
    /// </summary>
	void LiftTeleportFinals()
    {
        //Don't move them to the exact position of the lift, it's messy
        Vector3 finalLiftPlacementPosition = finalLiftPos.position;
        // A fixed z of -1.5 keeps the player at the same depth as the other movers, whatever the
        // lift's own z is.
        finalLiftPlacementPosition.z = -1.5f;
        transform.position = finalLiftPlacementPosition;
    }

    /// <summary>
    /// Moves the player at the normal lift refs
    /// </summary>
    void LiftTeleport()
    {
        //Same as final lifts but dfferent, use of it dfefers there.
        Vector3 liftPlacementPosition = LiftController._lc.PlayerSeatedPos.transform.position;
        // The lift seat is re-read every fixed step, so the player follows a moving seat.
        liftPlacementPosition.z = -1.5f;
        transform.position = liftPlacementPosition;
    }

    //Flythings:

    /// <summary>
    /// Sets the flying area zone so we know what to do and where to go.
    /// </summary>
    /// <param name="c"></param>
    public void SetFlyZone(CircleCollider2D c)
    {
        Play(10);
        ftz = c.GetComponent<FlyTotemZone>();
        // Flight moves by transform, so the body is stopped and made kinematic to keep its entry
        // speed, gravity and forces from fighting it.
        rb.velocity = Vector3.zero;
        rb.isKinematic = true;
        lastMag = 0;
        currentEnviroStatus = playerEnviromentalStatus.FlyTotem;
        maxFlownDistance = 0;
        distanceFromCentre = 0;
        flyCentre.z = 0;
        // flyCentre is replaced whole here, so the z reset on the line before has no effect. Its z
        // comes from the collider bounds.
        flyCentre = c.bounds.center;
        // This is the collider's local radius, with no scale applied. A scaled zone gives a
        // boundary that doesn't match its visual size.
        flyMaxRadius = c.radius;
    }

    public void LeaveFlyZone()
    {
        Stop(10);
        rb.isKinematic = false;
        currentEnviroStatus = playerEnviromentalStatus.None;
    }
    #region startups

    void Awake()    //Singleton
    {
        if (_rb == null)
        {
            _rb = this;
        }
        // Both settings rely on rb being assigned in the inspector before Awake runs.
        rb.freezeRotation = true;   //Never use the RB rotations...
        // Built-in gravity is zeroed because RBMover and RBWaterMover add their own downward force
        // every fixed step.
        rb.gravityScale = 0f;   //gravity will be affected by code thusly we need 0


    }

    void OnLevelWasLoaded(int level)    //So we find the fuckin particlesystem for the water    REEEEEEEEEEEEEEEEEEEEEEEEEE TILL I EXPLODE!!!!!!!!!!!!!
    {
        // The splash system is only refetched after loading scene 0, and only if the reference was
        // lost.
        if (level == 0)
        {
            if (waterSplashEnter == null)
            {
                waterSplashEnter = PartManager._Part.Splash;
            }
        }
    }




    #endregion

    public void SetVacuumLiftMode()
    {
        Play(9);
        // The player draws at sorting order 14 inside a vacuum lift and goes back to 16 in
        // LeaveLiftMode.
        srLay.sortingOrder = 14;
        rb.velocity = Vector3.zero;
        rb.isKinematic = true;
        currentEnviroStatus = playerEnviromentalStatus.VacuumLift;
    }

    /// <summary>
    /// Self Explanatory, Sets the player to be uninfluenced and Kinematic
    /// </summary>
    public void SetLiftMode()
    {
        rb.velocity = Vector3.zero;
        rb.isKinematic = true;  //cancels all forces, otherwise this will try to make the player float away.
        currentEnviroStatus = playerEnviromentalStatus.InLift;

    }
    /// <summary>
    /// restores all influences on the player.
    /// </summary>
    public void LeaveLiftMode()
    {
        // Sound slot 9 is the vacuum lift sound started in SetVacuumLiftMode. Stopping it here is
        // harmless for normal lifts.
        Stop(9);
        srLay.sortingOrder = 16;
        currentEnviroStatus = playerEnviromentalStatus.None;
        rb.isKinematic = false; //restore gravity
    }
    /// <summary>
    /// Enters Water script. uses the colider to determin the teleport height
    /// </summary>
    /// <param name="c"></param>
    public void EnterWater(Collider2D c)
    {
        WaterEnter();
        Vector3 split = Vector3.zero;
        split = c.bounds.center;
        // This is the top edge of the water collider, which is where the splash goes. For example,
        // a center y of 2 with extents y of 0.5 puts it at 2.5.
        split.y = split.y + c.bounds.extents.y;
        // The x follows the player so the splash appears where they crossed.
        split.x = transform.position.x;
        waterSplashEnter.transform.position = split;
        waterSplashEnter.Play();
        bubbles.SetEmission(true);
        currentEnviroStatus = playerEnviromentalStatus.InWater;

    }

    /// <summary>
    /// Leaves water script
    /// </summary>
    /// <param name="c"></param>
    public void LeaveWater(Collider2D c)
    {
        WaterLeave();
        bubbles.SetEmission(false);
        Vector3 split = Vector3.zero;
        split = c.bounds.center;
        split.y = split.y + c.bounds.extents.y;
        split.x = transform.position.x;
        waterSplashEnter.transform.position = split;
        waterSplashEnter.Play();
        currentEnviroStatus = playerEnviromentalStatus.None;
    }

    /// <summary>
    /// Same as before but takes a float for the Y split
    /// </summary>
    /// <param name="c"></param>
    /// <param name="y"></param>
    public void EnterWater(Collider2D c, float y)
    {
        //None of this should be here - should be enviro specific controllers.
        //Constant vigilence lonely. 
        WaterEnter();
        Vector3 split = Vector3.zero;
        // The split starts at zero, so the splash z is 0 whatever the collider's depth.
        split.y = y;
        split.x = transform.position.x;
        waterSplashEnter.transform.position = split;
        waterSplashEnter.Play();
        bubbles.SetEmission(true);
        currentEnviroStatus = playerEnviromentalStatus.InWater;

    }

    /// <summary>
    /// Same as above but with float
    /// </summary>
    /// <param name="c"></param>
    /// <param name="y"></param>
    public void LeaveWater(Collider2D c, float y)
    {
        //As it above.
        WaterLeave();
        bubbles.SetEmission(false);
        Vector3 split = Vector3.zero;
        split.y = y;
        split.x = transform.position.x;
        waterSplashEnter.transform.position = split;
        waterSplashEnter.Play();
        currentEnviroStatus = playerEnviromentalStatus.None;
    }

    public playerEnviromentalStatus GetEnviromentalStatus()
    {
        return currentEnviroStatus;
    }


    void FixedUpdate()
    {
        // InMenu, VacuumLift and TotemStart have no case, so nothing moves and no gravity is
        // applied in those states.
        switch (currentEnviroStatus)
        {

            case playerEnviromentalStatus.None:
                RBMover();
                break;

            case playerEnviromentalStatus.InLift:
                LiftTeleport();
                break;

            case playerEnviromentalStatus.FlyTotem:
                TransformMover();
                break;
            case playerEnviromentalStatus.InWater:
                RBWaterMover();
                break;
            case playerEnviromentalStatus.FinalLifts:
                LiftTeleportFinals();
                break;

        }
    }



    /// <summary>
    /// This mirrors FixedUpdate but takes its input from the arguments. Nothing in this file calls
    /// it.
    /// </summary>
    void Move(float horz, float vert)
    {
        switch (currentEnviroStatus)
        {

            case playerEnviromentalStatus.None:
                RBMover(horz, vert);
                break;

            case playerEnviromentalStatus.InLift:
                LiftTeleport();
                break;

            case playerEnviromentalStatus.FlyTotem:
                TransformMover();
                break;

            case playerEnviromentalStatus.InWater:
                RBWaterMover();
                break;
            case playerEnviromentalStatus.FinalLifts:
                LiftTeleportFinals();
                break;

        }
    }

    void Update()
    {
        // The single & here still evaluates both sides, so GetStartButtonDown is called every
        // frame whenever the earlier conditions pass.
        if (FadeCanvas._FC.CanPause() && !introMandagon && PlayerInputs._PI.GetStartButtonDown() & (PauseMenu._PM.GetGameState() == PauseMenu.GameStates.Running))
        {
            PauseMenu._PM.PauseGame();
        }
    }

    /// <summary>
    /// Sets player to be unable to move (flutter)
    /// </summary>
    /// <param name="b"></param>
    public void SetCanMove(bool b) { canMove = b; }
    public void SetKinematic(bool b) { rb.isKinematic = b; }
    public void SetKinematic(bool b, PlayerInputs.GameStates g)
    {
        PlayerInputs._PI.currentState = g;
        rb.isKinematic = b;
    }

    /// <summary>
    /// Sets player to Menu environment
    /// </summary>
    public void SetMenuActive()
    {
        //We set to InMenu state, save the old state, and stop all movement

        if (currentEnviroStatus != playerEnviromentalStatus.InMenu)
        {
            // The saved state is only overwritten on the first entry, so calling this twice
            // doesn't lose the state to return to.
            prevEnviroStatus = currentEnviroStatus;
        }
        currentEnviroStatus = playerEnviromentalStatus.InMenu;
        rb.isKinematic = true;
    }


    /// <summary>
    /// Sets player to it's previous state when inactive
    /// </summary>
    public void SetMenuInactive()
    {
        //We restore the player to the previous condition, sometimes it's none, sometimes it's in lift, etc
        currentEnviroStatus = prevEnviroStatus;
        // Only walking and swimming are dynamic; a restored lift or flight mode stays kinematic.
        rb.isKinematic = currentEnviroStatus != playerEnviromentalStatus.None && currentEnviroStatus != playerEnviromentalStatus.InWater;
    }

    /// <summary>
    /// Moves the player via transform - This layer is not used really. but on other who knows?
    /// </summary>
    void TransformMover()
    {
        //Slow the velocity down to prevent overshooting on the player reaching the edge

        Vector3 zCheck = transform.position;    //get the player position, some scripts don't fix the z level (shame on you) so we set it as such
        // Distance is measured at flyCentre's z, so only x and y count toward the radius.
        zCheck.z = flyCentre.z;
        distanceFromCentre = Vector3.Distance(zCheck, flyCentre);   //Get the diustance from the centre


        // A 0.1 margin inside the radius, so with a radius of 3 free flight ends at a distance of
        // 2.9.
        if ((distanceFromCentre < flyMaxRadius - 0.1f))
        {
            //This is our flight zone; as long as we're within this area and we are pressing buttons, we can keep flying
            if (Mathf.Abs(pi.GetLHorizontal()) > 0.2f || Mathf.Abs(pi.GetLVertical()) > 0.2f)
            {
                // Vertical input is negated to fit this input axis. The speed is fixed at 0.01 per
                // fixed step and doesn't use the speed field.
                Vector3 DirMove = new Vector3(pi.GetLHorizontal(), -pi.GetLVertical(), 0f) * 0.010f;    //create a nice x,y,z where z is static 0 due to paralax
                transform.Translate(DirMove);   //Move using transform because again this isn't the dynamic controller. just a controller.
            }

        }
        else if ((distanceFromCentre) >= flyMaxRadius - 0.1f)
        {
            //if we do end up outside the flight zone, auto steer back into it.
            if (Mathf.Abs(pi.GetLHorizontal()) > 0.2f || Mathf.Abs(pi.GetLVertical()) > 0.2f) //will only auto-fix this if we are still holdign down buttons
            {
                // Pulling back is in x and y only, and the step scales with distance. At 3 units
                // out, each step moves 0.003.
                Vector3 AntiMove = flyCentre - zCheck;  //Reverse direction
                transform.Translate(AntiMove * 0.001f);
            }

        }
    }

    public bool IsPlayerAbleToJump()
    {
        return IsAbleToJump;
    }

    /// <summary>
    /// our main horizontal and vertical rbMover, We mdidle some stuff around here hopefully, should be fairly self-explanatory.
    /// </summary>
    /// <param name="horz"></param>
    /// <param name="vert"></param>
    void RBMover(float horz, float vert)
    {
        //If we are on the ground and able to move:
        if (grounded && canMove)
        {
            //get the direction we need to move:
            Vector3 DirMove = new Vector3(horz, 0, 0);
            DirMove = transform.TransformDirection(DirMove);   //Sort of change our Vector into a RigidBody friendly one
            DirMove *= speed;   //We then multiple by speed to get our force

            Vector3 vChange = rb.velocity;  //We get our current velocity

            // This is the velocity error toward the target speed. Applying it as an impulse,
            // clamped, brings the body toward the target within a few steps instead of building
            // speed forever.
            Vector3 velocityChange = (DirMove - vChange);  //We just remove our own velocity from the movement to get the correct forward/back, left/right and reduce our sliding
            velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
            // Clamping the velocity change limits acceleration per step. Z clamping has no effect
            // on a 2D body, because AddForce drops z.
            velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);   //We then clamp our veolocity where we need it, otherwise the player would 'slide' on easing their velocity
            // Vertical is zeroed so walking never cancels falling or jump velocity.
            velocityChange.y = 0f;  //forgot
            rb.AddForce(velocityChange, ForceMode2D.Impulse);   //Add that there force
        }
        // Gravity is applied even when not grounded or unable to move. Scaling by mass gives the
        // same acceleration for any mass.
        rb.AddForce(new Vector3(0f, -gravity * rb.mass, 0f));   //We add some joice gravity

    }


    /// <summary>
    /// Same a RB mover but no arguements
    /// </summary>
    void RBMover()
    {
        // grounded is initialised true and is never updated in this class, so in effect only
        // canMove gates walking.
        if (grounded && canMove)
        {
            //get the direction we need to move:
            Vector3 DirMove = new Vector3(pi.GetLHorizontal(), 0, 0);
            DirMove = transform.TransformDirection(DirMove);   //Sort of change our Vector into a RigidBody friendly one
            DirMove *= speed;   //We then multiple by speed to get our force

            Vector3 vChange = rb.velocity;  //Got current velocity

            Vector3 velocityChange = (DirMove - vChange);  //We just remove our own velocity from the movement to get the correct forward/back, left/right and reduce our sliding
            velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
            velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);   //We then clamp our veolocity where we need it, otherwise the player would 'slide' on easing their velocity
            velocityChange.y = 0f;
            rb.AddForce(velocityChange, ForceMode2D.Impulse);
        }
        rb.AddForce(new Vector3(0f, -gravity * rb.mass, 0f));   //We add some joice gravity

    }
    /// <summary>
    /// Jump function, just adds a force upward which works fucking fantastic.
    /// </summary>
    void JumpCalled()
    {

        //I know i could have three different ConditionToJump functions but this is more readable in the long run
        //Is the player grounded, can he Jump, and is he in the right environment?
        if (gCheck.IsGrounded() && IsAbleToJump && currentEnviroStatus == playerEnviromentalStatus.None) // jumpCheck
        {
            //So we need to add a vertical velocity ONLY
            Vector3 vChange = rb.velocity;  //We need to save our current x and z velocities so we don't stop running left and right whenever we jump

            // canJump is written here but none of the shown code reads it.
            canJump = false;    //This puts a hard stop on multiple jumps just incase the controlles goes ble uh uh uh ble
            pi.JumpRelease();   //For some reason here, not sure why it's here. Post it if you read this pls
            // Horizontal velocity is kept and only the vertical speed is replaced.
            rb.velocity = new Vector3(vChange.x, CalculateJumpVerticalSpeed(), vChange.z); //We then just change the velocity
            SnowEffects._Snow.Jump();
            Jump();

            //Call sound
        }
        //Otherwise if we're breaking some rules...
        else if (currentEnviroStatus == playerEnviromentalStatus.FlyTotem)
        {
            //We need to do some shit lol.
            if (!ftz.isDelayed() && ftz.GetCurrentFlightState() == FlyTotemZone.flightState.flying)
            {
                //Take off is done nicely, so on abort, we will stop flying
                ftz.StopFlying();
            }
        }
    }

    void Start()
    {
        // pi is overwritten from the input singleton, so the inspector value only matters before
        // Start.
        pi = PlayerInputs._PI;  //Discluded as splitting up the singletons will cause more hellish code but I'll think about it
    }

    //Delegate shizz for the inputs
    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from
        // calling a disabled or destroyed player.
        PlayerInputs.OnCommandJump += JumpCalled;
    }
    void OnDisable()
    {
        PlayerInputs.OnCommandJump -= JumpCalled;
    }

    void RBWaterMover()
    {
        if (grounded && canMove)
        {
            Vector3 DirMove = new Vector3(pi.GetLHorizontal(), 0, 0);
            DirMove = transform.TransformDirection(DirMove);
            // Water halves the target speed and quarters gravity, which gives a slower sink.
            DirMove *= speed / 2f;  //Slower in water (Taken from the original script)

            Vector3 vChange = rb.velocity;  //Same again


            Vector3 velocityChange = (DirMove - vChange);   //return the velocity
            velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);   //Same again
            velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
            velocityChange.y = 0f;  //Force Flatten so we can't UP a DOWN Bono.
            rb.AddForce(velocityChange, ForceMode2D.Impulse);   //And add the force
        }
        rb.AddForce(new Vector3(0f, -gravity / 4f * rb.mass, 0f));  //And a bit more force.

    }

    /// <summary>
    /// Returns if the player is falling, (this is used for the animations)
    /// </summary>
    /// <returns></returns>
    public bool IsFalling()
    {
        //Is the player falling? Should they be doing the falliing animations
        bool tempReturn = false;

        //Get the Y velocity:
        float av = rb.velocity.y;

        //If we arent moving or any other options as we have to cover everything...
        if (av < 0)
        {
            tempReturn = true;  //fuggin panic
        }


        return tempReturn;  
    }


    /// <summary>
    /// Returns if the player is jumping - for animations.
    /// </summary>
    /// <returns></returns>
    public bool IsJumping()
    {
        //Can't really explain this one.

        bool tempReturn = false;

        float av = rb.velocity.y;   //get velocity
        // The threshold of 1 keeps small upward jitter from counting as jumping. Velocity between
        // 0 and 1 reads as neither falling nor jumping.
        if (av > 1)     //If it's faster than the normal fall speed for a second, he's jumping.
        {
            tempReturn = true;  //pog
        }


        return tempReturn;
    }


    /// <summary>
    /// Calcuates the force needed to propel straight up to the required height. (This fucks my brain up everytime so don't read ec and changle things without my permission.
    /// </summary>
    /// <returns></returns>
    private float CalculateJumpVerticalSpeed()
    {
        //I honestly have no idea how this works, no idea why it works, if it fucks cries, if it makes my life live, if it kills dogs, all I know, is that we'll be best Bud...
        //Love this mentality for coding, really makes you feel free
        //https://answers.unity.com/questions/459243/what-is-the-velocity-of-an-object-at-its-highest-1.html
        return Mathf.Sqrt(2 * jumpHeight *
        gravity);
    }

    //Used in the LiftController class for the vaclifts 
    public void UpThrust(float thrust)
    {
        // Force mode is applied over the step, so the effect scales with the fixed timestep. It
        // must be called each step to hold thrust.
        rb.AddForce(Vector2.up * thrust);
    }
}
