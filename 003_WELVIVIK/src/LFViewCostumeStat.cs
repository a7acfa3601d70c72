/*
 * Caches three stat gauges. UpdateCostumeStatInfo compares a new costume with an old one at level
 * 1. It feeds each gauge the new value, the change from the old value and fill ratios against
 * fixed maxima.
 */
using JsonFx.Json;
using UnityEngine;
using DG.Tweening;

public class LFViewCostumeStat : MonoBehaviour
{
    private UILabel labelCostumeName;
	private LFCostumeProgressBar mProgAttack;
    private LFCostumeProgressBar mProgHP;
    private LFCostumeProgressBar mProgCritical;

    void Awake()
    {
        LoadCostumeStatInfoViewUI();
    }

    void Start()
    {

    }

    public void Init()
    {
    }

    /// <summary>
    /// The child paths are fixed; a missing gauge throws in Awake.
    /// </summary>
    private void LoadCostumeStatInfoViewUI()
    {
        mProgAttack = transform.Find("stats/attack/guage").GetComponent<LFCostumeProgressBar>();
        mProgHP = transform.Find("stats/hp/guage").GetComponent<LFCostumeProgressBar>();
        mProgCritical = transform.Find("stats/critical/guage").GetComponent<LFCostumeProgressBar>();
    }
    
    private void UpdateCostumeStatInfo(IO.Swagger.V2.Models.CostumeInfo newCostumeInfo, IO.Swagger.V2.Models.CostumeInfo oldCostumeInfo)
    {
        int newBornGrade = LFMasterData.Instance.costumeData[newCostumeInfo.CostumeCode].borngrade;
        int oldBornGrade = LFMasterData.Instance.costumeData[oldCostumeInfo.CostumeCode].borngrade;

        int level = 1;
        int beforeLevel = 1;

        int gageHp = 1;
        int befGageHp = 1;

        // The race code comes from the new costume and is used for the old costume's lookups too.
        string raceCode = GetRaceCode(newCostumeInfo.CostumeCode);

        int atk = LFMasterData.Instance.GetAttackVal(raceCode, newCostumeInfo.CostumeCode, newBornGrade, level);
        int hp = LFMasterData.Instance.GetHp(raceCode, gageHp, newCostumeInfo.CostumeCode, level, newBornGrade);
        // The master-data rate is scaled by 0.001, so a stored 150 becomes 0.15.
        float cri = LFMasterData.Instance.GetDefRate(raceCode, newCostumeInfo.CostumeCode, newBornGrade) * 0.001f;

        int befAtk = LFMasterData.Instance.GetAttackVal(raceCode, oldCostumeInfo.CostumeCode, oldBornGrade, beforeLevel);
        int befHp = LFMasterData.Instance.GetHp(raceCode, befGageHp, oldCostumeInfo.CostumeCode, beforeLevel, oldBornGrade);
        float befCri = LFMasterData.Instance.GetDefRate(raceCode, oldCostumeInfo.CostumeCode, oldBornGrade) * 0.001f;        
        

        int curStatus = 0;
        int befStatus = 0;

        // Fill ratios divide by these caps: 1000 attack fills half the bar (1000 / 2000 = 0.5),
        // and 9000 HP also gives 0.5. Values above the caps give ratios over 1.
        float maxAtk = 2000f;
        float maxHp = 18000f;
        
        // 백분위 연산
        float atkAfFloat = (float)atk / maxAtk;
        float hpAfFloat = (float)hp / maxHp;
        float atkBeforeFloat = (float)befAtk / maxAtk;
        float hpBeforeFloat = (float)befHp / maxHp;
        float criBeforeFloat = (float)befCri;
        float criAfFloat = (float)cri - (float)befCri;

        // 변화 보여 줄 때 로직
        curStatus = atk - befAtk;
        // curStatus holds the attack change and befStatus the HP change, each new minus old; a
        // weaker new costume gives negative numbers.
        befStatus = hp - befHp;

        mProgAttack.Init(atk, curStatus, atkAfFloat, atkBeforeFloat);
        mProgHP.Init(hp, befStatus, hpAfFloat, hpBeforeFloat);
        mProgCritical.InitPercent(cri, criAfFloat, cri, befCri);
    }

    private string GetRaceCode(string costumeCode)
    {
        return costumeCode.Substring(0, 2);
    }
}
