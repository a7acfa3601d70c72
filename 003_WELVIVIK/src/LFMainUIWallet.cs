/*
 * Shows the wallet counts in the main UI and plays a gain effect for each currency that grew.
 * RefreshWallet, given the wallet as it was before, subtracts it from the current WalletV2 in
 * LFUserData and passes each difference to a show method. Each show method picks one effect object
 * from a tiered array, activates it and keeps the coroutine returned by G.LFGUtil.SetActive. The
 * coroutine and effect fields are what OnDisable uses to stop and hide any effect still running.
 * The add buttons open the shop on the badge or ticket tab, or show a toast for materion.
 */
using UnityEngine;
using IO.Swagger.V2.Models;



public class LFMainUIWallet : MonoBehaviour
{
    public LFMainUIWalletTicket ticketControl;
    public UILabel labelCountMaterion;   // materion
    public UILabel labelCountBadge;     // 알로
    public UIButton btnAddTicket;
    public UIButton btnAddMaterion;
    public UIButton btnAddBadge;

    // 부분 effect
    public GameObject[] badgeEffects;
    /// <summary>
    /// Effect objects ordered by the size of the gain. showBadgeEffect reads badgeEffects indices 0
    /// to 6, so it needs seven entries; this array and ticketEffects are read at indices 0 to 5 and
    /// need six.
    /// </summary>
    public GameObject[] materionEffects;
    public GameObject[] ticketEffects;

    // effect 객체들
    public Coroutine gainBadge;
    /// <summary>
    /// One coroutine handle per currency, non-null while an effect of that kind is pending. Each
    /// show method stops the old handle before storing a new one, so a repeated gain replaces the
    /// timer instead of adding a second one.
    /// </summary>
    public Coroutine gainTicket;
    public Coroutine gainMaterion;

    /// <summary>
    /// The effect object chosen most recently for each currency, kept so OnDisable can deactivate
    /// the same object whose coroutine it stops.
    /// </summary>
    public GameObject badgeEffect;
    public GameObject materionEffect;
    public GameObject ticketEffect;

    void Awake()
    {
        btnAddMaterion.onClick.Add (new EventDelegate (OnClickAddMaterion));
        btnAddBadge.onClick.Add (new EventDelegate (OnClickAddBadge));
        btnAddTicket.onClick.Add (new EventDelegate (OnClickAddTicket));
    }

    /// <summary>
    /// Stops each pending coroutine, hides its effect at once and clears the handle, so no effect
    /// is left visible and no stale handle is kept once the wallet is disabled.
    /// </summary>
    void OnDisable()
    {
        //end with hiding 
        if (gainTicket != null) {
            StopCoroutine (gainTicket);
            ticketEffect.SetActive (false);
            gainTicket = null;
        }
        if (gainMaterion != null) {
            StopCoroutine (gainMaterion);
            materionEffect.SetActive (false);
            gainMaterion = null;
        }
        if (gainBadge != null) {
            StopCoroutine (gainBadge);
            badgeEffect.SetActive (false);
            gainBadge = null;
        }
    }

    /// <summary>
    /// Call after WalletV2 has been updated, passing the previous wallet. Differences are current
    /// minus previous; for example, 120 badges before and 150 now gives 30, which plays badge tier
    /// 1. Null skips all effects and only updates the labels.
    /// </summary>
    public void RefreshWallet(WalletInfo prevWalletInfo)
    {
        if (prevWalletInfo != null) {
            int dBadge = Singleton<LFUserData>.Instance.WalletV2.Badge - prevWalletInfo.Badge;
            int dMaterion = Singleton<LFUserData>.Instance.WalletV2.Materion - prevWalletInfo.Materion;
            int dTicket = Singleton<LFUserData>.Instance.WalletV2.Ticket - prevWalletInfo.Ticket;
            showBadgeEffect (dBadge);
            showMaterionEffect (dMaterion);
            showTicketEffect (dTicket);
        }
        RefreshWallet(Singleton<LFUserData>.Instance.WalletV2.Ticket,
            Singleton<LFUserData>.Instance.WalletV2.Materion,
            Singleton<LFUserData>.Instance.WalletV2.Badge);
    }

    /// <summary>
    /// Zero or negative changes play nothing. The bounds are inclusive upper limits: 1–10 gives 0,
    /// 11–500 gives 1, 501–2000 gives 2, 2001–4000 gives 3, 4001–6000 gives 4, 6001–9000 gives 5
    /// and anything above gives 6. For example, 2000 picks index 2 and 2001 picks index 3.
    /// </summary>
    private void showBadgeEffect(int deltaBadge)
    {
        if (deltaBadge <= 0) {
            return;
        }
        int effectIndex = 0;
        if (deltaBadge <= 10) {
            effectIndex = 0;
        } else if (deltaBadge <= 500) {
            effectIndex = 1;
        } else if (deltaBadge <= 2000) {
            effectIndex = 2;
        } else if (deltaBadge <= 4000) {
            effectIndex = 3;
        } else if (deltaBadge <= 6000) {
            effectIndex = 4;
        } else if (deltaBadge <= 9000) {
            effectIndex = 5;
        } else { 
            effectIndex = 6;
        }
        // Deactivating first makes the activation below a fresh one, even when this tier is
        // already showing.
        badgeEffects [effectIndex].SetActive(false);
        
        ParticleSystem particleSystem = badgeEffects [effectIndex].GetComponent<ParticleSystem> ();
        // Only the smallest tier is retuned. Burst takes time, count, cycles and interval, so this
        // emits one particle per cycle for deltaBadge cycles 0.05 s apart; 7 badges gives 7
        // particles over 0.3 s. Larger tiers keep their own emission settings.
        if (deltaBadge <= 10) {
            particleSystem.Stop ();
            particleSystem.emission.SetBursts (new ParticleSystem.Burst[] {
                new ParticleSystem.Burst(0.0f, new ParticleSystem.MinMaxCurve(1.0f), deltaBadge, 0.05f)
            });
            particleSystem.Play ();
        }
        badgeEffect = badgeEffects[effectIndex];
        badgeEffect.SetActive (true);
        // Only the timer started by the latest gain survives.
        if (gainBadge != null) {
            StopCoroutine (gainBadge);
        }
        // The completion callback clears both fields, so OnDisable finds nothing left to stop.
        gainBadge = G.LFGUtil.SetActive (this, badgeEffect, false, 3.0f, () => {
            badgeEffect = null;
            gainBadge = null;
        });
        LFSoundManager.Instance.Play (SoundName.Badge_Get);
    }

    /// <summary>
    /// Tiers are 1–10 for 0, 11–100 for 1, 101–500 for 2, 501–2000 for 3, 2001–5000 for 4 and above
    /// that for 5; 300 materion picks index 2. The burst and timer steps match showBadgeEffect.
    /// </summary>
    private void showMaterionEffect(int deltaMaterion)
    {
        if (deltaMaterion <= 0) {
            return;
        }
        int effectIndex = 0;
        if (deltaMaterion <= 10) {
            effectIndex = 0;
        } else if (deltaMaterion <= 100) {
            effectIndex = 1;
        } else if (deltaMaterion <= 500) {
            effectIndex = 2;
        } else if (deltaMaterion <= 2000) {
            effectIndex = 3;
        } else if (deltaMaterion <= 5000) {
            effectIndex = 4;
        } else { 
            effectIndex = 5;
        }
        materionEffects [effectIndex].SetActive (false);

        ParticleSystem particleSystem = materionEffects [effectIndex].GetComponent<ParticleSystem> ();
        if (deltaMaterion <= 10) {
            particleSystem.Stop ();
            particleSystem.emission.SetBursts (new ParticleSystem.Burst[] {
                new ParticleSystem.Burst(0.0f, new ParticleSystem.MinMaxCurve(1.0f), deltaMaterion, 0.05f)
            });
            particleSystem.Play ();
        }
        materionEffect = materionEffects [effectIndex];
        materionEffect.SetActive(true);
        if (gainMaterion != null) {
            StopCoroutine (gainMaterion);
        }
        gainMaterion = G.LFGUtil.SetActive (this, materionEffect, false, 3.0f, () => {
            gainMaterion = null;
        });
        LFSoundManager.Instance.Play (SoundName.Money_Get);
    }


    /// <summary>
    /// Tiers are 1–10 for 0, 11–20 for 1, 21–40 for 2, 41–60 for 3, 61–90 for 4 and above 90 for 5;
    /// 45 tickets picks index 3. The burst and timer steps match showBadgeEffect.
    /// </summary>
    private void showTicketEffect(int deltaTicket)
    {
        if (deltaTicket <= 0) {
            return;
        }
        int effectIndex = 0;
        if (deltaTicket <= 10) {
            effectIndex = 0;
        } else if (deltaTicket <= 20) {
            effectIndex = 1;
        } else if (deltaTicket <= 40) {
            effectIndex = 2;
        } else if (deltaTicket <= 60) {
            effectIndex = 3;
        } else if (deltaTicket <= 90) {
            effectIndex = 4;
        } else { 
            effectIndex = 5;
        }
        ticketEffects [effectIndex].SetActive (false);

        ParticleSystem particleSystem = ticketEffects [effectIndex].GetComponent<ParticleSystem> ();
        if (deltaTicket <= 10) {
            particleSystem.Stop ();
            particleSystem.emission.SetBursts (new ParticleSystem.Burst[] {
                new ParticleSystem.Burst(0.0f, new ParticleSystem.MinMaxCurve(1.0f), deltaTicket, 0.05f)
            });
            particleSystem.Play ();
        }
        ticketEffect = ticketEffects[effectIndex];
        ticketEffect.SetActive(true);
        if (gainTicket != null) {
            StopCoroutine (gainTicket);
        }
        gainTicket = G.LFGUtil.SetActive (this, ticketEffect, false, 3.0f, () => {
            gainTicket = null;
        });
        LFSoundManager.Instance.Play (SoundName.Ticket_Get);
    }


    /// <summary>
    /// Writes the given materion and badge counts to their labels as plain integers.
    /// </summary>
    public void RefreshWallet(int ticket, int materion, int badge)
    {
        labelCountMaterion.text = materion.ToString();
        labelCountBadge.text = badge.ToString();

        int max = LFMasterData.Instance.GetGameSettingData("maxticket");
    }

	#region Shop Event

	/// <summary>
	/// The materion add button does not open the shop; it only shows the
	/// NotificationPopup_WillbeUpdate toast.
	/// </summary>
	void OnClickAddMaterion()
	{
		LFSimpleToast.Show(LFMasterData.GetString("NotificationPopup_WillbeUpdate"), 0.0f);
	}

    /// <summary>
    /// Clears LFBuilding.showMainBtn, opens the shop as the exclusive panel and goes straight to
    /// the badge tab. StartPopup also loads the shop data if it is not loaded yet.
    /// </summary>
    void OnClickAddBadge()
    {
        LFBuilding.showMainBtn = false;
        LFPanelShop shop = LFMainUIScene.OpenPanelExclusive<LFPanelShop>(true);
        shop.StartPopup(LFPanelShop.TYPE.BADGE);
    }

	/// <summary>
	/// Same path as the badge button, but the shop opens on the ticket tab.
	/// </summary>
	public void OnClickAddTicket()
	{
        LFBuilding.showMainBtn = false;
        LFPanelShop shop = LFMainUIScene.OpenPanelExclusive<LFPanelShop>(true);
        shop.StartPopup(LFPanelShop.TYPE.TICKET);
    }
    #endregion
}
