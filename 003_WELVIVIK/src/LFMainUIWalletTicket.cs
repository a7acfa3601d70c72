/*
 * Redraws the wallet ticket widget every frame from user data: the current and maximum counts, a
 * max marker, and a countdown that shows only while tickets are below the cap.
 */
using UnityEngine;

public class LFMainUIWalletTicket : MonoBehaviour
{
    public UILabel curCountLabel;
    public GameObject maxImage;
    public GameObject timerRoot;
    public UILabel ticketTimeLabel;
    private void RefreshTicket()
    {
        if (Singleton<LFUserData>.Instance.WalletV2 == null)
            return;

        // ticket
        var ticket = Singleton<LFUserData>.Instance.GetTicketCount();
        var ticketMaxCount = Singleton<LFUserData>.Instance.GetTicketMaxCount();
        curCountLabel.text = $"[FCDA31FF]{ticket}[-] / {ticketMaxCount}";
        maxImage.SetActive(ticket >= ticketMaxCount);

        if (ticket >= ticketMaxCount)
        {
            timerRoot.SetActive(false);
        }
        else
        {
            // timer
            timerRoot.SetActive(true);

            var ticketRemain = Singleton<LFUserData>.Instance.GetRemainTicketTime();
            // Splits the remaining value into two-digit minutes and seconds. For example, 125
            // gives "02:05", and 3700 gives "61:40" because hours are not split out.
            ticketTimeLabel.text = (ticketRemain / 60).ToString("D2") + ":" + (ticketRemain % 60).ToString("D2");
        }
    }

    void Update()
    {
        if (gameObject.activeSelf == false)
            return;
        RefreshTicket();
    }
}
