/*
 * Fills a wide character card from a CharacterInfo record: localized name, level, experience
 * gauges and text, and race-specific tints and portrait. Every widget is found by name anywhere
 * under the card with Util.FindDeepChild, so the names used here must exist in the prefab. Set
 * stores the record, so ResetData can redraw the card later from the same data. Labels are resized
 * to fit their text after each change, and each gauge reuses a single progress bar component.
 */
using UnityEngine;

public class LFCharacterCardWide : MonoBehaviour {

    IO.Swagger.Model.CharacterInfo mInfo;

    void Start () {
    }

    public void Set(IO.Swagger.Model.CharacterInfo info)
    {
        // The record is stored before the null check, so a null info clears what ResetData will
        // redraw, while the card keeps showing its old content.
        mInfo = info;

        if (info == null)
            return;

        // 캐릭터 이름
        string title = LFMasterData.GetString(string.Format("Character_Slot_{0}_Title", info.Racecode));
        SetLabel(Util.FindDeepChild(gameObject.transform, "Name").GetComponent<UILabel>(), title);

        // 레벨
        string levelText = string.Format("lv.{0}", info.Level);
        Transform levelTransform = Util.FindDeepChild(gameObject.transform, "Level");
        SetLabel(levelTransform.GetComponent<UILabel>(), levelText);
        // Each text label has a "Shadow" child that gets the same text.
        SetLabel(levelTransform.Find("Shadow").GetComponent<UILabel>(), levelText);

        // 경험치 게이지
        var levelData = LFMasterData.Instance.raceLevelData[info.Level - 1];
        // Both gauges get the same fill and differ only in colour, e.g. 50 exp with req_exp 200
        // gives 0.25 and the text "50 / 200".
        AddGauge("Guage_a", (float)info.CharacterExp / levelData.req_exp);
        AddGauge("Guage_b", (float)info.CharacterExp / levelData.req_exp);

        string expText = string.Format("{0} / {1}", info.CharacterExp.ToString(), levelData.req_exp);
        Transform expTransform = Util.FindDeepChild(gameObject.transform, "EXP");
        SetLabel(expTransform.GetComponent<UILabel>(), expText);
        SetLabel(expTransform.Find("Shadow").GetComponent<UILabel>(), expText);

        // 종족별 색상
        UISprite thumbBgA = Util.FindDeepChild(gameObject.transform, "Thumb_bg_a").GetComponent<UISprite>();
        UISprite thumbBgB = Util.FindDeepChild(gameObject.transform, "Thumb_bg_b").GetComponent<UISprite>();
        UISprite gaugeA = Util.FindDeepChild(gameObject.transform, "Guage_a").GetComponent<UISprite>();
        UISprite gaugeB = Util.FindDeepChild(gameObject.transform, "Guage_b").GetComponent<UISprite>();
        UISprite image = Util.FindDeepChild(gameObject.transform, "Image").GetComponent<UISprite>();

        Color32 darkColor;
        Color32 mainColor;
        Color32 lightColor;
        string spriteName;

        // Each race code picks three tints and a portrait sprite; an unknown code falls to the
        // default set.
        switch (info.Racecode)
        {
            case "BU":
                mainColor = new Color32(65, 215, 255, 255);
                darkColor = new Color32(0, 179, 227, 255);
                lightColor = new Color32(207, 245, 255, 255);
                spriteName = "character_liu";
                break;
            case "TG":
                mainColor = new Color32(42, 160, 230, 255);
                darkColor = new Color32(0, 105, 167, 255);
                lightColor = new Color32(202, 231, 249, 255);
                spriteName = "character_kuga";
                break;
            case "CT":
                mainColor = new Color32(255, 185, 195, 255);
                darkColor = new Color32(255, 143, 159, 255);
                lightColor = new Color32(255, 237, 240, 255);
                spriteName = "character_miyo";
                break;
            case "IP":
                mainColor = new Color32(24, 199, 161, 255);
                darkColor = new Color32(0, 152, 119, 255);
                lightColor = new Color32(197, 241, 231, 255);
                spriteName = "character_pala";
                break;
            case "PP":
                mainColor = new Color32(255, 223, 147, 255);
                darkColor = new Color32(255, 200, 67, 255);
                lightColor = new Color32(255, 247, 228, 255);
                spriteName = "character_popo";
                break;
            case "MK":
                mainColor = new Color32(255, 106, 100, 255);
                darkColor = new Color32(228, 27, 19, 255);
                lightColor = new Color32(255, 218, 216, 255);
                spriteName = "character_gai";
                break;
            case "KR":
                mainColor = new Color32(254, 161, 94, 255);
                darkColor = new Color32(255, 107, 0, 255);
                lightColor = new Color32(255, 231, 215, 255);
                spriteName = "character_lonky";
                break;
            case "BD":
                mainColor = new Color32(187, 131, 239, 255);
                darkColor = new Color32(153, 77, 224, 255);
                lightColor = new Color32(238, 224, 251, 255);
                spriteName = "character_charming";
                break;
            default:
                mainColor = new Color32(42, 160, 230, 255);
                darkColor = new Color32(0, 105, 167, 255);
                lightColor = new Color32(255, 237, 240, 255);
                spriteName = "character_liu";
                break;
        }

        // The dark tint goes to the first thumbnail background, the main tint to the second
        // background and first gauge, and the light tint to the second gauge.
        thumbBgA.color = darkColor;
        thumbBgB.color = mainColor;
        gaugeA.color = mainColor;
        gaugeB.color = lightColor;
        image.spriteName = spriteName;
    }

    void SetLabel(UILabel label, string text)
    {
        label.text = text;
        // Resizes the label to its new text so layout follows the string length.
        label.MakePixelPerfect();
    }

    void AddGauge(string gaugeName, float rate)
    {
        // The gauge is found by name, so gaugeName must match a child under the card.
        UISprite foreground = Util.FindDeepChild(gameObject.transform, gaugeName).GetComponent<UISprite>();
        // The UIProgressBar already driving this gauge is reused; one is added only the first time.
        UIProgressBar bar = null;
        foreach (UIProgressBar existing in gameObject.GetComponents<UIProgressBar>())
            if (existing.foregroundWidget == foreground) bar = existing;
        // Creates the bar only when no bar already uses this gauge.
        if (bar == null) bar = gameObject.AddComponent<UIProgressBar>();
        bar.foregroundWidget = foreground;
        bar.value = rate;
    }

    public void ResetData()
    {
        // Redraws from the stored record; if Set was last given null, nothing is redrawn.
        Set(mInfo);
    }
}
