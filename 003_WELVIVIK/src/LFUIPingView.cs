/*
 * Each frame, hides the label while Photon is disconnected, and otherwise shows the current ping
 * in milliseconds, e.g. "85ms".
 */
using UnityEngine;

public class LFUIPingView : MonoBehaviour
{
    private UILabel pingLabel;

    void Awake()
    {
        pingLabel = GetComponent<UILabel>();
    }

    void Update()
    {
        if (!PhotonNetwork.connected)
        {
            pingLabel.enabled = false;
        }
        else
        {
            pingLabel.enabled = true;
            pingLabel.text = string.Format("{0}ms", PhotonNetwork.GetPing());
        }
    }
}
