using UnityEngine;
using LFExtensionMethods;

public class LFInputPanel : MonoBehaviour
{
    public LFGameManager.Orientation orientation;
    public GameObject moveController;
    public GameObject attackController;
    public GameObject skillBtn;

    public AudioSource skillUseAudio;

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

        // This only hides the attack pad; it is not re-shown here when the effect ends.
        if (player.statusEffectManager.totalEffectData.noAttackInput)
        {
            attackController.SetActiveSafe(false);
        }
        skillBtn.SetActiveSafe(!player.statusEffectManager.totalEffectData.noSkillInput);
    }
}
