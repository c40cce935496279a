/*
 * Runs a single bird that idles with random sounds and turns, and on a player touch asks its group
 * to launch it. A launch builds a four-point path up and over to a landing transform, then walks
 * it in three timed straight legs; flying back reverses the same points. The group's shared timer
 * restarts at launch and again on landing, and when the return flight ends the bird re-arms its
 * collider and frees its serial slot in the group. randomAnimate pauses the idle routines for the
 * whole flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdScatter : SoundMultiChoice {

    Collider2D col;
    Animator anim;
    int anim_fly;
    Vector3 startPos;
    SpriteRenderer sr;

    [SerializeField]
    BirdGroup myBirdGroup;
    int serialNumber;

    WaitForSeconds wfs;
    bool facingRight;
    bool flightTaken;
    int randomiser;
    bool arrivalDirection;
    Vector3 euNorm = new Vector3(0, 0, 0);//Euler angle when flying takes off
    Vector3 euStraight = new Vector3(0, 0, -40.0f);//Euler angle when flying takes off
    Vector3 leuStraight = new Vector3(0,0,40.0f);//Euler angle when flying takes off

    enum flightType { Away, Return };

    WaitForSeconds wfsB = new WaitForSeconds(0.5f);

    bool randomAnimate = true;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    /// <summary>
    /// Ticks every half second and adds 0.5 to the count, so while idle a clip plays every 2.5 to 5
    /// seconds.
    /// </summary>
    IEnumerator BirdStatic() {
        float secondCount = 0;
        float secondTarget = Random.Range(2.5f, 5f);
        while (true) {
            if (secondCount >= secondTarget) {
                if (randomAnimate)
                    PlayRandomClip(0, 0, 13);
                secondCount = 0;
                secondTarget = Random.Range(2.5f, 5f);
            } else
                secondCount += 0.5f;
            yield return wfsB;
        }
    }//BirdStatic

    /// <summary>
    /// The serial doubles as this bird's index in the group's per-serial arrays.
    /// </summary>
    void GetSerialNumber() {
        serialNumber = myBirdGroup.GetSerial(this);
    }//GetSerialNumber

    public int ReturnSerialNo() {
        return serialNumber;
    }//ReturnSerialNo

    /// <summary>
    /// Start point, two raised control points and the destination; FlyBack reverses them in place.
    /// </summary>
    Vector3[] TravelPoints = new Vector3[4];

    private void Start() {
        wfs = new WaitForSeconds(0.25f);
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        startPos = transform.position;
        anim_fly = Animator.StringToHash("Fly");
        col = GetComponent<Collider2D>();
        GetSerialNumber();
        StartCoroutine(AnimationSeq());
        StartCoroutine(BirdStatic());
    }//Start

    private void OnTriggerEnter2D(Collider2D c) {
        if (c.tag == "Player") {
            if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {
                // The collider goes off before reporting, so this trigger stops firing for the
                // same bird until the return flight re-enables it.
                col.enabled = false;
                myBirdGroup.OneBirdWillFly(this);
            }
        }
    }//OnTriggerEnter2_D

    public void SetCollider(bool b) {
        //false off true on
        col.enabled = b;
    }//SetCollider

    /// <summary>
    /// Every 0.25 s counts a tick; when the count reaches randomiser the bird turns round and a new
    /// limit of 10 to 19 ticks (2.5 to 4.75 s) is drawn. randomiser starts at 0, so the first tick
    /// already turns the bird.
    /// </summary>
    IEnumerator AnimationSeq() {
        int loopNo = 0;
        while (true) {
            if (randomAnimate) {
                if (loopNo >= randomiser) {
                    if (facingRight) {
                        FaceItRight(false);
                    } else if (!facingRight) {
                        FaceItRight(true);
                    }

                    loopNo = 0;
                    randomiser = Random.Range(10, 20);
                }
            }
            if (randomAnimate) {
                loopNo++;
            }
            yield return wfs;
        }
    }//AnimationSeq

    public void SendOnFlight(Transform destination) {
        // flightTaken stays set until the return flight finishes, so repeated launch requests in
        // between are ignored.
        if (!flightTaken) {
            PlayRandomClip(1, 14, 27);
            flightTaken = true;
            myBirdGroup.StartGroupTimer();
            TravelPoints[0] = startPos;
            TravelPoints[3] = destination.position;
            float horiDistance = destination.position.x - startPos.x;
            float vertDistance = Mathf.Abs(startPos.y - destination.position.y);//calcs the vertical distance between each transform

            // A destination straight above or below leaves the facing unchanged.
            if (horiDistance > 0) {
                FaceItRight(true);
            } else if (horiDistance < 0) {
                FaceItRight(false);
            }
            arrivalDirection = facingRight;


            // Both middle points sit at the start height plus 1.33 times the vertical gap, at a
            // quarter and a half of the horizontal run; start (0,0) and destination (4,-3) give
            // (1,3.99) and (2,3.99).
            float varyAmount = vertDistance * 1.33f;//1.33f is the multiplier for this flight
            float InnerhoriAmount = horiDistance * 0.25f;
            for(int i = 1; i < 3; i++) {
                TravelPoints[i] = new Vector3(startPos.x + (InnerhoriAmount * i), startPos.y + varyAmount, startPos.z);
            }

            StartCoroutine(FlyFlyAway(flightType.Away));
        }

    }//SendOnFlight

    /// <summary>
    /// Copies first, because reversing TravelPoints in place would overwrite points still to be
    /// read.
    /// </summary>
    public void FlyBack() {
        Vector3[] temp = new Vector3[4];

        for(int i = 0; i < 4; i++) {
            temp[i] = TravelPoints[i];
        }

        for(int i = 0; i < 4; i++) {
            TravelPoints[i] = temp[3 - i];
        }

        StartCoroutine(FlyFlyAway(flightType.Return));
    }//FlyBack

    /// <summary>
    /// Each leg lasts its length divided by the group speed, and amount climbs from 0 towards 1 in
    /// fixed-update steps; a zero-length leg gets time 0 and is skipped. Only the first leg tilts
    /// the bird, and the tilt is held until the end.
    /// </summary>
    IEnumerator FlyFlyAway(flightType ft) {
        randomAnimate = false;
        if (ft == flightType.Return) {
            // The return flight starts facing opposite to the direction of arrival.
            FaceItRight(!arrivalDirection);
        }
        anim.SetBool(anim_fly, true);

        Vector3 tempEuStraight=Vector3.zero;
        if (facingRight) {
            tempEuStraight = euStraight;
        } else if (!facingRight) {
            tempEuStraight = leuStraight;
        }

        float t = Vector3.Distance(TravelPoints[0], TravelPoints[1]) / myBirdGroup.GetBirdSpeed();
        float tmax = t;

        while (t > 0) {
            float amount = 1 - 1f / tmax * (t);

            transform.eulerAngles = Vector3.Lerp(euNorm, tempEuStraight, amount);
            transform.position = Vector3.Lerp(TravelPoints[0], TravelPoints[1], amount);

            t -= Time.deltaTime;
            yield return wfu;
        }

        t = Vector3.Distance(TravelPoints[1], TravelPoints[2]) / myBirdGroup.GetBirdSpeed();
        tmax = t;

        while (t > 0) {
            float amount = 1 - 1f / tmax * (t);

            transform.position = Vector3.Lerp(TravelPoints[1], TravelPoints[2], amount);

            t -= Time.deltaTime;
            yield return wfu;
        }

        t = Vector3.Distance(TravelPoints[2], TravelPoints[3]) / myBirdGroup.GetBirdSpeed();
        tmax = t;

        while (t > 0) {
            float amount = 1 - 1f / tmax * (t);

            transform.position = Vector3.Lerp(TravelPoints[2], TravelPoints[3], amount);

            t -= Time.deltaTime;
            yield return wfu;
        }

        // Away: the group timer restarts from landing. Return: the bird is snapped home, the
        // collider re-enabled and its serial slot freed, so it can be launched again.
        if (ft == flightType.Away) {
            myBirdGroup.ResetGroupDelay();
        } else if (ft == flightType.Return) {
            col.enabled = true;
            flightTaken = false;
            myBirdGroup.StopUse(serialNumber);
            transform.position = startPos;
        }


        anim.SetBool(anim_fly, false);
        transform.eulerAngles = euNorm;
        // Turns the bird round after every flight before idling resumes.
        if (facingRight) {
            FaceItRight(false);
        } else if (!facingRight) {
            FaceItRight(true);
        }
        randomAnimate = true;
    }//FlyFlyAway

    /// <summary>
    /// Facing right is shown by flipping the sprite on X.
    /// </summary>
    void FaceItRight(bool b) {
        facingRight = b;
        if (b) {
            sr.flipX = true;
        } else if (!b) {
            sr.flipX = false;
        }
    }//FaceItRight
}
