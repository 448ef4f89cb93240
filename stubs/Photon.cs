// Stand-in for the Photon network: an RPC runs the named method on the view's own GameObject,
// as it would on every client, this one included.
using System.Linq;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

public class PunRPC : System.Attribute { }

public enum PhotonTargets { AllBuffered, AllBufferedViaServer }

public class PhotonView : Component
{
    public int viewID;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters) =>
        gameObject.SendMessage(methodName, parameters);

    public static PhotonView Find(int viewID) =>
        GameObject.all.Select(g => g.GetComponent<PhotonView>()).FirstOrDefault(v => v != null && v.viewID == viewID);
}

public static class PhotonNetwork
{
    public static bool connected;

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        GameObject instance = new GameObject(prefabName + "(Clone)");
        instance.transform.position = position;
        return instance;
    }

    public static void Disconnect() => connected = false;
}
