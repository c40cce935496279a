/*
 * Teleports the player and main camera to one of the serialized arch destinations, started from
 * other code through the static _MT instance. The coroutine fades a white canvas image and a blur
 * in over two seconds and moves both objects while the screen is white. It then fades both back
 * out. While it runs, the player sprite is drawn at a raised sorting order, the follow camera is
 * freed and the arch zone is switched off. Afterwards these are restored and, after a further 1.5
 * s wait, the player gets normal state and control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class MapTeleport : SoundBase
{
    [SerializeField] private GameObject Player;
    [SerializeField] private GameObject MainCam;
    /// <summary>
    /// Captured in Start so a teleport changes only x and y and keeps each object's depth.
    /// </summary>
    private float playerZ, CamZ;
    [SerializeField] private BlurOptimized bo;
    [SerializeField] private Camera TeleportCam;
    [SerializeField] private LayerMask teleportMask;
    private LayerMask defaultMask;
    [SerializeField] private Transform[] ArchDestinations;
    private int defaultSortingOrder;
    private WaitForFixedUpdate wfu = new WaitForFixedUpdate();
    [SerializeField] private Image TeleportCanvasImage;
    private int setLayer = 301;
    private Color fullWhite = new Color(1, 1, 1, 1), alphaWhite = new Color(1, 1, 1, 0);
    public static MapTeleport _MT;

    private void Awake()
    {
        _MT = this;
    }

    /// <summary>
    /// archNum must be a valid index into ArchDestinations; the same number is passed on to
    /// ArchZoneManager.
    /// </summary>
    public void Teleport(int archNum)
    {
        StartCoroutine(Teleport(ArchDestinations[archNum].transform.position, archNum));
    }

    private void Start()
    {
        playerZ = Player.transform.position.z;
        CamZ = MainCam.transform.position.z;
        defaultMask = Camera.main.cullingMask;
        defaultSortingOrder = PlayerInfo._PI.GetComponent<SpriteRenderer>().sortingOrder;
    }

    IEnumerator Teleport(Vector2 pos, int archNum)
    {
        Play(0);
        float t = 2f;
        float tmax = t;
        TeleportCam.enabled = true;
        PlayerInfo._PI.GetComponent<SpriteRenderer>().sortingOrder = setLayer;
        Camera.main.GetComponent<Camera2DFollow>().FreeMode();
        TeleportCanvasImage.enabled = true;
        float waitAmount = 0.1f;
        while (t > 0f)
        {
            // Rises from 0 to 1 as t falls from 2: at t = 1, amount is 0.5, the image is half
            // white and blurSize is Lerp(0, 10, 0.4) = 4.
            float amount = 1f - (1f / tmax * t);
            TeleportCanvasImage.color = Color.Lerp(alphaWhite, fullWhite, amount);
            if (amount > waitAmount && bo.enabled == false)
            {
                bo.enabled = true;
            }
            if (bo.enabled)
            {
                bo.blurSize = Mathf.Lerp(0, 10, amount - waitAmount);
            }
            t -= Time.deltaTime;
            yield return wfu;
        }
        t = tmax;
        Vector3 playPos = new Vector3(pos.x, pos.y, playerZ);
        Vector3 mainCamPos = new Vector3(pos.x, pos.y, CamZ);
        Player.transform.position = playPos;
        MainCam.transform.position = mainCamPos;
        ArchZoneManager.instance.SetZone(archNum, false);
        while (t > 0f)
        {
            float amount = 1f / tmax * t;
            TeleportCanvasImage.color = Color.Lerp(alphaWhite, fullWhite, amount);
            // Blur stays on only while amount is above waitAmount, so it switches off in the last
            // tenth of the fade.
            if (amount < waitAmount && bo.enabled)
            {
                bo.enabled = false;
            }
            if (bo.enabled)
            {
                bo.blurSize = Mathf.Lerp(0, 10, amount - waitAmount);
            }
            t -= Time.deltaTime;
            yield return wfu;
        }
        TeleportCam.enabled = false;
        PlayerInfo._PI.GetComponent<SpriteRenderer>().sortingOrder = defaultSortingOrder;
        Camera.main.GetComponent<Camera2DFollow>().FollowMode();
        TeleportCanvasImage.enabled = false;
        PlayerAnimationController._pac.SetTabletMode(false);
        t = 1.5f;
        tmax = 1.5f;
        
        while (t > 0f)
        {
            t -= Time.deltaTime;
            yield return wfu;
        }
        rbPhysics._rb.SetMenuInactive();
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);
        PlayerInputs._PI.SetControl(true);
        ArchZoneManager.instance.SetZone(archNum, true);
    }
}
