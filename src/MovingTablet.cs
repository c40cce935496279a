/*
 * Flies a tablet from just above its position to a given point over 4 s, spinning its y angle from
 * 360 to 0 and growing it from 0.3 to 1.5. It then shrinks the tablet to normal size, tells the
 * ArchLock it is ready and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingTablet : MonoBehaviour {

    Vector3 StartPos;
    Vector3 EndPos;

    ArchLock _archLock;
    Vector3 smallScale = new Vector3(.3f, .3f, .3f),
        LargeScale = new Vector3(1.5f, 1.5f, 1.5f),
        RegScale = Vector3.one;
    Vector3 startRot = new Vector3(0,360,0);
    
    WaitForFixedUpdate wfu = new WaitForFixedUpdate();
    // Use this for initialization
    void Start () {
        transform.localScale = smallScale;
	}

    public void StartSpin(Vector3 end, ArchLock al) {
        EndPos = end;
        _archLock = al;
        StartPos = transform.position;
        StartPos.y += .15f;
       
        StartCoroutine(SpinToDestination(4));
    }

    IEnumerator SpinToDestination(float t) {
        float tmax = t;
        while (t > 0) {
            float amount = 1 - (1.0f / tmax * t);
            transform.position = Vector3.Lerp(StartPos, EndPos, amount);
            transform.eulerAngles = Vector3.Lerp(startRot, Vector3.zero, amount);
            transform.localScale = Vector3.Lerp(smallScale, LargeScale, amount);
            t -= Time.deltaTime;
            yield return wfu;
        }
        // The settle phase lasts a quarter of the first, 4 / 4 = 1 s, and at its midpoint the
        // scale is 1.25.
        t = tmax / 4;
        tmax = t;
        while (t > 0) {
            float amount = 1 - (1.0f / tmax * t);
            transform.localScale = Vector3.Lerp(LargeScale, RegScale, amount);
            t -= Time.deltaTime;
            yield return wfu;
        }


        _archLock.TabletReady();
        Destroy(this.gameObject);
    }
}
