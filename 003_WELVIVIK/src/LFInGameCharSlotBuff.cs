/*
 * Shows a player's shield and life item buffs, reading the flags from the player's network
 * properties every frame.
 */
using UnityEngine;
using Photon;
using LFExtensionMethods;
using DG.Tweening;

public class LFInGameCharSlotBuff : UnityEngine.MonoBehaviour {

    protected PhotonPlayer photonPlayer;
    protected GameObject buffImage;
    protected GameObject shieldIcon;
    protected GameObject lifeIcon;

    /// <summary>
    /// Children are looked up once here, so the prefab must contain "Buff_on", "Shield_icon" and
    /// "Life_icon".
    /// </summary>
    void Awake()
    {
        buffImage = transform.Find("Buff_on").gameObject;
        shieldIcon = transform.Find("Shield_icon").gameObject;
        lifeIcon = transform.Find("Life_icon").gameObject;
    }

    public void Init(PhotonPlayer player)
    {
        photonPlayer = player;
        // Refreshes at once instead of waiting for the next Update.
        CheckShowBuff();
    }

    void Update()
    {
        CheckShowBuff();
    }

    protected void CheckShowBuff()
    {
        if(photonPlayer == null) {
            // Unity does not call Update on an inactive object, so once hidden this way it stays
            // hidden until Init is called again.
            gameObject.SetActiveSafe(false);
            return;
        }
        gameObject.SetActiveSafe(true);

        bool hasShield = photonPlayer.GetProperty<bool>("shielditem");
        bool hasLife = photonPlayer.GetProperty<bool>("lifeitem");

        if (!hasShield && !hasLife)
        {
            buffImage.SetActiveSafe(false);
            shieldIcon.SetActiveSafe(false);
            lifeIcon.SetActiveSafe(false);
        }
        else
        {
            // The shared buff image shows when either item is held, and each icon shows only for
            // its own item.
            buffImage.SetActiveSafe(true);
            shieldIcon.SetActiveSafe(hasShield);
            lifeIcon.SetActiveSafe(hasLife);
        }
    }
}
