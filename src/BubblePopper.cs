/*
 * Responds to particle collisions by reading the first collision sub-emitter from the colliding
 * object's particle system.
 */
using UnityEngine;

public class BubblePopper : MonoBehaviour {

    [SerializeField]
    private ParticleSystem bubbleSurface;

    private void OnParticleCollision(GameObject other)
    {
        test(other);
    }

    void test(GameObject other)
    {
        ParticleSystem ps = other.GetComponent<ParticleSystem>().subEmitters.collision0;

        ps = null;

    }

}
