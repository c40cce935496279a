/*
 * Moves a bug transform round a closed chain of waypoints. Each segment between two waypoints is
 * cut into evenly spaced points, and a coroutine walks one hop at a time, timing each hop by its
 * length over bugSpeed. When a hop ends the hop pointers advance; after the last hop of a segment
 * the waypoint pointers advance and new points are generated. The walk starts from an on-screen
 * button, which also sets the walking animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks a bug around BugPositions in a loop, split into 4 to 13 short random hops per segment.
/// </summary>
public class BugMovement : MonoBehaviour {

    [SerializeField]
    Transform[] BugPositions;

    [SerializeField]
    private Transform bug;

    [SerializeField]
    private Animator anim;
    int anim_walk;

    Vector2 lastPos;
    Vector2 nextPos;

    int nextPosPointer = 1;
    int lastPosPointer = 0;
    int MaxPointer = -1;

    [SerializeField]
    float bugSpeed;

    Vector2[] tempPos;

    int nextTempPosPointer = 1;
    int lastTempPosPointer = 0;

    float wander;
    int randomJumps;

    float time;
    float tMax;

    enum States { Still, Moving }
    States currentState;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    /// <summary>
    /// Pointers start at waypoints 0 and 1, so BugPositions needs at least two entries.
    /// </summary>
    private void Awake() {
        lastPos = BugPositions[lastPosPointer].position;
        nextPos = BugPositions[nextPosPointer].position;
        GenerateTempPos();
        MaxPointer = BugPositions.Length - 1;
        anim_walk = Animator.StringToHash("Moving");
    }//Awake

    /// <summary>
    /// Moves the segment one waypoint forward and wraps: with 3 waypoints the pairs go (0,1),
    /// (1,2), (2,0), (0,1).
    /// </summary>
    void GetNextTransforms() {
        if (nextPosPointer < MaxPointer && lastPosPointer < MaxPointer) {
            lastPosPointer += 1;
            nextPosPointer += 1;
        } else if (nextPosPointer == MaxPointer) {
            lastPosPointer += 1;
            nextPosPointer = 0;
        } else if (lastPosPointer == MaxPointer) {
            lastPosPointer = 0;
            nextPosPointer += 1;
        }

        lastPos = BugPositions[lastPosPointer].position;
        nextPos = BugPositions[nextPosPointer].position;

        GenerateTempPos();
    }//GetNextTransforms

    void GenerateTempPos() {
        // Range upper bound is exclusive, so 5 to 14 hop points; the last one is nextPos.
        randomJumps = Random.Range(5, 15);

        tempPos = new Vector2[randomJumps];

        float tempDistance = Vector2.Distance(lastPos, nextPos);

        // With 5 points they are at 0, 0.25, 0.5, 0.75 and 1 of the segment.
        float amount = 1f / (randomJumps - 1);
        for (int i = 0; i < randomJumps; i++) {
            tempPos[i] = Vector2.Lerp(lastPos, nextPos, (amount * i));
        }

        StartTravel();
    }//GenerateTempPos

    /// <summary>
    /// time counts down to 0 in BugMover, and tMax keeps the starting value for the fraction.
    /// </summary>
    void StartTravel() {
        time = Vector2.Distance(tempPos[lastTempPosPointer], tempPos[nextTempPosPointer]) / bugSpeed;
        tMax = time;
    }//StartTravel

    private void OnGUI() {
        if (GUI.Button(new Rect(0, 0, 100, 100), "l2")) {
            ChangeState(States.Moving);
            StartCoroutine(BugMover());
        }
    }//OnGUI

    /// <summary>
    /// Hop pointers are reset before the new segment is generated, so they index the new array,
    /// which can be shorter.
    /// </summary>
    void GetNextTempTransforms() {
        if (nextTempPosPointer < randomJumps - 1) {
            lastTempPosPointer += 1;
            nextTempPosPointer += 1;
        } else if (nextTempPosPointer == randomJumps - 1) {
            lastTempPosPointer = 0;
            nextTempPosPointer = 1;
            GetNextTransforms();
        }
        StartTravel();
    }//GetNextTempTransforms

    void ChangeState(States s) {
        currentState = s;
        switch (s) {
            case States.Still:
                anim.SetBool(anim_walk, false);
                break;
            case States.Moving:
                anim.SetBool(anim_walk, true);
                break;
        }
    }//ChangeState

    IEnumerator BugMover() {
        while(time > 0) {
            // Fraction of the hop done: with tMax 0.4 and 0.1 left it is 0.75.
            float amount = 1 - 1f / tMax * (time);
            Debug.Log("1 - (1 / " + tMax + ") * " + time + " = " + amount);

            bug.position = Vector2.Lerp(tempPos[lastTempPosPointer], tempPos[nextTempPosPointer], amount);

            bug.rotation.SetLookRotation(tempPos[nextTempPosPointer]);

            // Steps by the fixed timestep, matching the WaitForFixedUpdate yield.
            time = time - Time.fixedDeltaTime;
            yield return wfu;
        }

        // Moves on to the next hop and walks it, so one start keeps the bug going round the path.
        GetNextTempTransforms();
        StartCoroutine(BugMover());
    }//BugMover

}
