/*
 * Slides a gate between its start local position and a point 0.321 units above it. A top gate
 * starts at the lower point and a bottom gate at the raised one; open means raised. Each move
 * plays a sound and animates for 0.5 s, with IsLiftWaiting reporting true until it ends, while
 * ForceGatePosition jumps straight to either end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GateController : SoundBase {

    Vector3 startPos;
    Vector3 endPos;

    [SerializeField]
    LiftController lc;

    public enum state { open, shut };

    [SerializeField]
    private gateType gate;
    private enum gateType { TopGate, BottomGate }

    bool waitDoors;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    void Initalize() {
        startPos = transform.localPosition;
        endPos = startPos;
        endPos.y += 0.321f;
        if (gate == gateType.BottomGate) {
            transform.localPosition = endPos;
        }
    }//Initalize

    private void Start() {
        Initalize();
    }//Start

    public void ShutGate() {
        Play(0);
        StartCoroutine(timer(0.5f, state.shut));
    }//ShutGate

    public void OpenGate() {
        Play(1);
        StartCoroutine(timer(0.5f, state.open));
    }//OpenGate

    public bool IsLiftWaiting() {
        return waitDoors;
    }//IsLiftWaiting

    public void ForceGatePosition(state direction) {
        Vector3 gotoPoint = Vector3.zero;
        switch (direction) {
            case state.open:
                gotoPoint = endPos;
                break;
            case state.shut:
                gotoPoint = startPos;
                break;
        }
        transform.localPosition = gotoPoint;
    }//ForceGatePosition

    /// <summary>
    /// Open runs amount from 0 upwards and shut from 1 downwards over the same start-to-end lerp;
    /// after 0.25 of 0.5 s both are at 0.5. The last step leaves amount just short of its end
    /// value, and no final snap follows.
    /// </summary>
    IEnumerator timer(float t, state headed) {
        float tmax = t;
        waitDoors = true;
        while (t > 0) {
            float amount = -1;
            switch (headed) {
                case state.open:
                    amount = 1 - 1f / tmax * (t);
                    break;
                case state.shut:
                    amount = 1f / tmax * (t);
                    break;
            }
            transform.localPosition = Vector3.Lerp(startPos, endPos, amount);
            t -= Time.deltaTime;
            yield return wfu;
        }
        waitDoors = false;
    }//timer
}
