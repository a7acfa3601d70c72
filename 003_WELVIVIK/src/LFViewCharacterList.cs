/*
 * Fills a grid of character list items. The grid's children are paired by position with the races
 * in the master data, and each gets the count of owned costumes for its race.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IO.Swagger.V2.Models;
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;
using JsonFx.Json;

public class LFViewCharacterList : MonoBehaviour
{
    UIGrid grid;
    void Awake()
    {
        grid = transform.Find("Grid").GetComponent<UIGrid>();
    }
    void Start()
    {

    }

    public void InitView(List<CostumeInfo> costumes)
    {
        List<string> keys = LFMasterData.Instance.raceData.Keys.ToList();
        if (grid != null)
        {
            //그리드 초기화해서 넣어줌
            int index = 0;
            foreach (var item in grid.GetChildList())
            {
                var comp = item.GetComponent<LFCharacterListItem>();
                // Needs at least as many races as grid children. A race "BU" with costumes "BU01",
                // "BU02" and "TG01" gets a count of 2, because matching is a case-sensitive prefix
                // test.
                var racecode = LFMasterData.Instance.raceData[keys[index]].racecode;
                var selectedCostume = costumes.Where(s => s.CostumeCode.StartsWith(racecode)).ToList();
                comp.Init(racecode, selectedCostume.Count);
                index++;
            }
        }
    }
}
