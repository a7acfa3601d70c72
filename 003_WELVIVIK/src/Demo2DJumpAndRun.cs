/*
 * When the local client joins a Photon room, only the master client spawns six "Physics Box" scene
 * objects: three stacked at x = -4.5 and three at x = 4.5, with y from 5.5 down to 3.5. As scene
 * objects they belong to the room rather than to a player.
 */
using UnityEngine;

public class Demo2DJumpAndRun : MonoBehaviour
{
    void OnJoinedRoom()
    {
        if (!PhotonNetwork.isMasterClient)
            return;

        PhotonNetwork.InstantiateSceneObject("Physics Box", new UnityEngine.Vector3(-4.5f, 5.5f, 0.0f), UnityEngine.Quaternion.identity, 0, null);
        PhotonNetwork.InstantiateSceneObject("Physics Box", new UnityEngine.Vector3(-4.5f, 4.5f, 0.0f), UnityEngine.Quaternion.identity, 0, null);
        PhotonNetwork.InstantiateSceneObject("Physics Box", new UnityEngine.Vector3(-4.5f, 3.5f, 0.0f), UnityEngine.Quaternion.identity, 0, null);

        PhotonNetwork.InstantiateSceneObject("Physics Box", new UnityEngine.Vector3(4.5f, 5.5f, 0.0f), UnityEngine.Quaternion.identity, 0, null);
        PhotonNetwork.InstantiateSceneObject("Physics Box", new UnityEngine.Vector3(4.5f, 4.5f, 0.0f), UnityEngine.Quaternion.identity, 0, null);
        PhotonNetwork.InstantiateSceneObject("Physics Box", new UnityEngine.Vector3(4.5f, 3.5f, 0.0f), UnityEngine.Quaternion.identity, 0, null);
    }
}
