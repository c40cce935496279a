/*
 * Coordinates a flock of scattering birds. Each bird registers for a serial on start, and a bird
 * touched by the player reports here and is sent to the next landing point of the cluster. Once
 * more than half the flock has gone, every collider is switched off and, half a second later, the
 * remaining birds are sent too. Each launch restarts a shared countdown, and when it runs out the
 * flown birds are told to fly back in launch order. The serial-indexed arrays and the launch-order
 * array must stay in step, because the return path frees slots by serial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdGroup : MonoBehaviour {

    [SerializeField]
    private BirdScatter[] birds;

    /// <summary>
    /// Birds in the order they took off; entry i also owns landing point i.
    /// </summary>
    BirdScatter[] birdsInOrder;
    /// <summary>
    /// Birds by serial number, filled by GetSerial.
    /// </summary>
    BirdScatter[] birdsIndex;
    /// <summary>
    /// Count of birds launched so far, which is also the next landing index.
    /// </summary>
    int birdIndex;

    [SerializeField]
    float BirdGroupSpeed;

    int serialGen = 0;

    [HideInInspector]
    public float groupReturnDelay;
    const float groupReturnDefault = 10;

    /// <summary>
    /// Per serial: set at launch and cleared by StopUse when that bird's return flight ends.
    /// </summary>
    bool[] usecheck;

    [SerializeField]
    private LandingCluster lc;

    bool birdsFlown;

    bool awayTimerStarted;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    /// <summary>
    /// Hands out serials 0, 1, 2 in the order birds call it, so the arrays from Start must already
    /// exist and no more than birds.Length birds may register.
    /// </summary>
    public int GetSerial(BirdScatter bird) {
        int ser = serialGen;
        serialGen += 1;
        birdsIndex[ser] = bird;
        return ser;
    }//GetSerial

    public float GetBirdSpeed() {
        return BirdGroupSpeed;
    }//GetBirdSpeed

    public void ResetGroupDelay() {
        groupReturnDelay = groupReturnDefault;
    }//ResetGroupDelay

    /// <summary>
    /// Counts down groupReturnDelay, which launches and landings keep resetting to 10, so the flock
    /// returns about 10 s after the latest reset.
    /// </summary>
    private IEnumerator groupAwayTimer() {
        awayTimerStarted = true;
        while (groupReturnDelay > 0) {
            groupReturnDelay -= Time.deltaTime;
            yield return wfu;
        }

        for (int i = 0; i < birdIndex; i++) {
            birdsInOrder[i].FlyBack();
            birdsInOrder[i] = null;
        }
        // Clearing the slots and the count lets the next scatter start again from landing point 0.
        birdIndex = 0;

        birdsFlown = false;
        awayTimerStarted = false;
    }//groupAwayTimer

    public void StartGroupTimer() {
        ResetGroupDelay();
        if (!awayTimerStarted) {
            StartCoroutine(groupAwayTimer());
        }
    }//StartGroupTimer

    public void OneBirdWillFly(BirdScatter bird) {
        if (birdIndex < birds.Length) {
            birdsInOrder[birdIndex] = bird;
            usecheck[bird.ReturnSerialNo()] = true;
            bird.SendOnFlight(lc.GetTransform(birdIndex));
            birdIndex += 1;
            // Integer division: with 6 birds the 4th launch triggers the scatter, and with 5 birds
            // the 3rd.
            if (birdIndex > birds.Length / 2) {
                if (!birdsFlown) {
                    birdsFlown = true;
                    for (int i = 0; i < birds.Length; i++) {
                        // Colliders go off first so the remaining birds can no longer be triggered
                        // one by one before the mass launch.
                        birds[i].SetCollider(false);
                    }
                    StartCoroutine(AllFlyDelay(0.5f));
                }
            }
        }
    }//OneBirdWillFly

    public void StopUse(int seq) {
        usecheck[seq] = false;
    }//StopUse

    private void AllBirdsFly() {
        int startIndex = birdIndex;
        int definedIndex = 0;
        for (int a = 0; a < birds.Length; a++) {
            if (birdsInOrder[a] == null) {
                definedIndex += 1;
            }
        }
        // Counts the filled launch slots: with 6 birds and 4 flown, 2 are null, so this gives 4
        // and the two unused serials take landing points 4 and 5.
        definedIndex = birds.Length - definedIndex;
        for (int i = 0; i < usecheck.Length; i++) {
            if (!usecheck[i]) {
                birdsIndex[i].SendOnFlight(lc.GetTransform(definedIndex));
                birdsInOrder[definedIndex] = birdsIndex[i];
                usecheck[i] = true;
                birdIndex += 1;
                definedIndex += 1;
            }
        }
    }//AllBirdsFly

    private void getBird() {
    }//getBird

    private IEnumerator AllFlyDelay(float t) {
        while (t > 0) {
            t -= Time.deltaTime;
            yield return wfu;
        }

        AllBirdsFly();
    }//AllFlyDelay

    private void Start() {
        birdsInOrder = new BirdScatter[birds.Length];
        usecheck = new bool[birds.Length];
        birdsIndex = new BirdScatter[birds.Length];

        //Adds Colliders on start as opposed to scene size
        for (int i = 0; i < birds.Length; i++) {
            // One small trigger box per bird, placed at that bird's local position on this object.
            BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
            box.offset = birds[i].transform.localPosition;
            box.size = new Vector2(0.05f, 0.05f);
            box.isTrigger = true;
        }
    }//Start
}
