/*
 * Holds the third- and first-person cameras and the look sensitivity for each axis.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Camera tpsCamera;
    public Camera fpsCamera;

    public float sensitivityX;
    public float sensitivityY;
}
