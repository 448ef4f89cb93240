/*
 * Awake publishes the player; Start, which runs only after every Awake in the scene, calls
 * LoadSettingsTime on the GUIMaster object; the Gesture RPC stores the chosen gesture in the
 * animator's Gesture integer.
 */
using UnityEngine;

public class PlayerController : Photon.MonoBehaviour
{
    public static PlayerController Instance;
    public static string PlayerName;

    public CameraController cameraController;
    public Transform tpsCameraTransform;
    public Transform fpsCameraTransform;
    public Animator animator;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameObject.Find("GUIMaster").GetComponent<GUIMaster>().LoadSettingsTime();
    }

    [PunRPC]
    public void Gesture(int gesture)
    {
        animator.SetInteger("Gesture", gesture);
    }
}
