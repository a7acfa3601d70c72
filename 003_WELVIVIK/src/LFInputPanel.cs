using UnityEngine;
using LFExtensionMethods;

public class LFInputPanel : MonoBehaviour
{
    public LFGameManager.Orientation orientation;
    public GameObject moveController;
    public GameObject attackController;
    public GameObject skillBtn;

    public AudioSource skillUseAudio;

    bool attackHiddenByEffect;

    void Start()
    {
        SetPosition();
    }

    void SetPosition()
    {
        switch (orientation)
        {
            case LFGameManager.Orientation.Landscape:
                SetLandscapeType();
                break;
        }
    }

    void SetLandscapeType()
    {
        skillBtn.transform.localScale = Vector3.one;
    }

    void Update()
    {
        LFPlayer player = LFGameManager.GetCurTestPlayer();
        if (player == null)
        {
            return;
        }

        // This hides the attack pad while the effect is active and re-shows it when the effect
        // ends; a pad hidden by other code, such as the combat tutorial, stays hidden.
        if (player.statusEffectManager.totalEffectData.noAttackInput)
        {
            if (attackController.SetActiveSafe(false))
                attackHiddenByEffect = true;
        }
        else if (attackHiddenByEffect)
        {
            attackHiddenByEffect = false;
            attackController.SetActiveSafe(true);
        }
        skillBtn.SetActiveSafe(!player.statusEffectManager.totalEffectData.noSkillInput);
    }
}
