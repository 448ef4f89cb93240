/*
 * Receives RPCs that remove an object, found either by its index among the Gathering object's
 * children or by its PhotonView id; Awake publishes the instance.
 */
using UnityEngine;

public class NetworkMaster : Photon.MonoBehaviour
{
    public static NetworkMaster Instance;

    void Awake()
    {
        Instance = this;
    }

    [PunRPC]
    public void DestroyGathering(int siblingIndex)
    {
        Destroy(GameObject.Find("Gathering").transform.GetChild(siblingIndex).gameObject);
    }

    [PunRPC]
    public void DestroyObject(int viewID)
    {
        Destroy(PhotonView.Find(viewID).gameObject);
    }
}
