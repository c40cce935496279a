/*
 * Publishes a splash particle system through a static instance set in Awake.
 */
using UnityEngine;

public class PartManager : MonoBehaviour
{
    public static PartManager _Part;
    public ParticleSystem Splash;

    private void Awake()
    {
        _Part = this;
    }
}
