/*
 * Base for boss behaviour. ChangePhase loads every phase row matching a phase type and then builds
 * pattern entries from the first row. It groups the patterns by the first value of value1.
 * CheckBossPhase tests the loaded rows and switches phase when a row's condition holds.
 * JudgeCurPatternData picks a pattern from a group, either directly or by a weighted roll.
 * CheckConditionPattern can swap the chosen pattern for its fallback when the nav-mesh path toward
 * the target is blocked. The other virtual hooks do nothing here and are left for subclasses.
 */
using UnityEngine;
using UnityEngine.AI;

using System;
using System.Collections;
using System.Collections.Generic;

public class LFBossPatternInfo
{
    public LFDBbosspattern patternData;
    /// <summary>
    /// 0 means ungrouped; ChangePhase numbers groups from 1.
    /// </summary>
    public int conditionGroup;
    /// <summary>
    /// Filled from ';'-separated text; for example, "500;800" gives [500, 800], and pieces that are
    /// not integers are skipped.
    /// </summary>
    public List<int> atk_delay = new List<int>();
    public List<int> value1ByPhase = new List<int>();
    public List<int> value2ByPhase = new List<int>();     // 페이즈별 확률값
    /// <summary>
    /// True when the pattern's change condition contains "RATE"; such patterns are chosen by roll
    /// instead of directly.
    /// </summary>
    public bool processRate;
    public string conditionPattern = string.Empty;
    public string continuityPattern = string.Empty;
}

/// <summary>
/// boss의 custom 로직을 컨트롤하는 class.
/// 각 보스별로 개별 로직을 작성할 때 이 class를 상속받아 작성. 
/// </summary>
public class LFBossCustomLogicBase : MonoBehaviour
{
	protected LFBossPlayer		bossPlayer;
	
	public int bossPatternNumber;
	public int bosscontinuityPatternNumber;
	public int remainbossPatternCount;

    // 보스 패턴 관련.
    public BossPhaseMode bossPhase = BossPhaseMode.FirstPhase;
    protected int currentPhase = 1;
	public List<LFDBbossphasedata> curbossPhaseDataList = new List<LFDBbossphasedata>();
	public Dictionary<string, LFBossPatternInfo> curbossPatternDataDic = new Dictionary<string, LFBossPatternInfo>();

	public virtual void Init(LFBossPlayer player)
	{
		bossPlayer = player;

		// Init must run before any other method, since they all read bossPlayer.
		ChangePhase(bossPlayer.bossData.startphasename);
    }

	public virtual void ChangePhase(string phasetype)
	{
		// On the error path below, both collections stay empty.
		curbossPhaseDataList.Clear();
		curbossPatternDataDic.Clear();

		// 보스의 해당하는 페이즈 데이터를 찾는다.
		for(int i=0; i<bossPlayer.bossPhaseDataList.Count; i++)
		{
			if(bossPlayer.bossPhaseDataList[i].phasetype == phasetype)
			{
				curbossPhaseDataList.Add(bossPlayer.bossPhaseDataList[i]);
            }
        }

		if( curbossPhaseDataList.Count == 0 )
		{
			Debug.LogError("ChangePhase : boss startphase not find.");
			return;
		}

		// 보스 패턴 데이터 초기화.
		string[] patternStrings = curbossPhaseDataList[0].BossPattern.Split(';');
		for(int i=0; i<patternStrings.Length; i++)
		{
			LFBossPatternInfo newPatternInfo = new LFBossPatternInfo();
			newPatternInfo.patternData = LFMasterData.Instance.bossPatternData[patternStrings[i]];

			string[] strDelay = newPatternInfo.patternData.ATK_DELAY.Split(';');
			for(int j=0; j<strDelay.Length; j++)
			{
				int temp;
				if( int.TryParse(strDelay[j], out temp) )
				{
					newPatternInfo.atk_delay.Add(temp);
				}
			}

			string[] strValue1 = newPatternInfo.patternData.value1.Split(';');
			for(int j=0; j<strValue1.Length; j++)
			{
				// Only pieces longer than one character are looked up, through GetBossConfigData.
				if(strValue1[j].Length > 1)
					newPatternInfo.value1ByPhase.Add( LFMasterData.Instance.GetBossConfigData(strValue1[j]) );
            }

			string[] strValue2 = newPatternInfo.patternData.value2.Split(';');
			for(int j=0; j<strValue2.Length; j++)
			{
				int temp;
				if( int.TryParse(strValue2[j], out temp) )
				{
					// 발동 확률.
					newPatternInfo.value2ByPhase.Add(temp);
				}
			}

			// 발동 방식은 RATE만 확률, 나머지는 모두 직접. 조건방식만 check해서 처리해야함.
			newPatternInfo.processRate = newPatternInfo.patternData.patternchangecondition.Contains("RATE") ? true : false;
			if( newPatternInfo.patternData.patternchangecondition.Contains("CONDITION") )
			{
				if( newPatternInfo.patternData.value3 == "DV2_ENERGYBALL" )
					newPatternInfo.continuityPattern = newPatternInfo.patternData.value3;
				else
					newPatternInfo.conditionPattern = newPatternInfo.patternData.value3;
			}

			// Dictionary.Add throws if two patterns share a patterncode.
			curbossPatternDataDic.Add(newPatternInfo.patternData.patterncode, newPatternInfo);
		}

		// 패턴 그룹 분류.
		int groupNumber = 1;
		// Each pass takes the first ungrouped pattern that has value1 data and gives its group
		// number to every ungrouped pattern sharing that first value. If the patterns' first
		// values are 7, 3 and 7, they fall into groups 1, 2 and 1. Patterns with no value1 data
		// stay at 0.
		while(true)
		{
			bool addGroup = false;
			int baseGroup = 0;

			Dictionary<string, LFBossPatternInfo>.Enumerator itr = curbossPatternDataDic.GetEnumerator();
			for(int i=0; i<curbossPatternDataDic.Count; i++)
			{
				itr.MoveNext();

				if(itr.Current.Value.conditionGroup != 0)
					continue;

				if(itr.Current.Value.value1ByPhase.Count == 0)
					continue;

				baseGroup = itr.Current.Value.value1ByPhase[0];
				addGroup = true;
				break;
			}

			if(addGroup)
			{
				itr = curbossPatternDataDic.GetEnumerator();
				for(int i=0; i<curbossPatternDataDic.Count; i++)
				{
					itr.MoveNext();

					if(itr.Current.Value.conditionGroup != 0)
						continue;

					if(itr.Current.Value.value1ByPhase.Count == 0)
						continue;

					if(baseGroup != itr.Current.Value.value1ByPhase[0])	// value1이 0이면 무슨 패턴인지 식별 불가능(의미가 없다)
						continue;

					itr.Current.Value.conditionGroup = groupNumber;
				}
			}
			else
			{
				break;
			}

			++groupNumber;
		}
	}

	/// <summary>
	/// Rows with an empty next phase are skipped. Unknown condition strings never fire.
	/// </summary>
	public virtual bool CheckBossPhase()
	{
		for(int i=0; i<curbossPhaseDataList.Count; i++)
		{
			if( curbossPhaseDataList[i].nextphasetype.Length < 1)
				continue;

			LFGameRule rule = LFGameManager.Instance.Rule;

			switch(curbossPhaseDataList[i].phasechangecondition)
			{
			case "HPANDTIME":
				{
					if(rule.GetElapseTime() > curbossPhaseDataList[i].value2)
					{
						// Hp 300 and MaxHp 1000 give an hpRate of 30.
						float hpRate = (float)bossPlayer.Hp / (float)bossPlayer.MaxHp * 100;
						if(hpRate < curbossPhaseDataList[i].value1 * 0.01f)
						{
							// Returns at once because ChangePhase has just rebuilt the list being
							// iterated.
							ChangePhase(curbossPhaseDataList[i].nextphasetype);
							return true;
						}
					}
					break;
				}
			case "HP":
				{
					float hpRate = (float)bossPlayer.Hp / (float)bossPlayer.MaxHp * 100;
					if(hpRate < curbossPhaseDataList[i].value1 * 0.01f)
					{
						ChangePhase(curbossPhaseDataList[i].nextphasetype);
						return true;
					}
					break;
				}
			case "TIME":
				{
					if(rule.GetElapseTime() > curbossPhaseDataList[i].value2)
					{
						ChangePhase(curbossPhaseDataList[i].nextphasetype);
						return true;
					}
					break;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the first loaded pattern with that number, or null.
	/// </summary>
	public virtual LFBossPatternInfo GetPatternData(int patternnumber)
	{
		Dictionary<string, LFBossPatternInfo>.Enumerator itr = curbossPatternDataDic.GetEnumerator();
		for(int i=0; i<curbossPatternDataDic.Count; i++)
		{
			itr.MoveNext();

			if(itr.Current.Value.patternData.patternnumber == patternnumber)
			{
				return itr.Current.Value;
            }
        }

		return null;
	}
	
	public virtual LFBossPatternInfo JudgeCurPatternData(int conditionGroup)
	{
		// value를 order대로 넣고 확률에 따라 pattern을 정함.
		List<LFBossPatternInfo> rateData = new List<LFBossPatternInfo>();
		Dictionary<string, LFBossPatternInfo>.Enumerator itr = curbossPatternDataDic.GetEnumerator();
		for(int i=0; i<curbossPatternDataDic.Count; i++)
		{
			itr.MoveNext();

			LFBossPatternInfo info = itr.Current.Value;
			if(info.conditionGroup == conditionGroup )
			{
				if(info.processRate)
				{
					rateData.Add(info);
				}
				else
				{
					// A non-rate pattern in the group is returned at once, even if rate patterns
					// were collected before it.
					return itr.Current.Value;
				}
			}
		}

		// Random.Range with integer bounds gives a value from 0 to 99.
		int rate = UnityEngine.Random.Range(0, 100);
		float value = 0f;

		if(bossPlayer.customLogic.curbossPhaseDataList.Count == 0)
			return null;

		// phasenumber counts from 1, so phase 1 reads index 0 of each value2ByPhase list.
		int phaseIndex = curbossPhaseDataList[0].phasenumber - 1;
		for(int i=0; i<rateData.Count; i++)
		{
			// The weights add up in enumeration order, and the first pattern whose running sum
			// passes the roll is chosen; if none passes, the result is null.
			value += rateData[i].value2ByPhase[phaseIndex] * 0.001f;
			if( value > rate )
			{
				return rateData[i];
			}
		}

		return null;
	}

	public void	CheckConditionPattern(LFActor targetPlayer, ref LFBossPatternInfo info)
	{
		Vector3 diff = targetPlayer.transform.position - bossPlayer.transform.position;
		diff.y = 0.0f;
		// diff2 is taken before Normalize, so it stays half of the full offset and marks the
		// midpoint. diff then becomes a one-unit step, which places the other two points one unit
		// from each end.
		Vector3 diff2 =  diff * 0.5f;

		diff.Normalize();

		//
		//   1번 -- 2번 -- 3번
		//   보스 ~ 타겟 pos간 중간지점 3곳을 확인하여 바닥간 높이차이가 있으면 대체 데이터로 변경 처리.
		//
		Vector3[] checkPoints = new Vector3[] 
		{
			(bossPlayer.transform.position + diff),
			(bossPlayer.transform.position + diff2),
			(targetPlayer.transform.position - diff)
		};

		NavMeshHit hit;

		for(int i=0; i<checkPoints.Length; i++)
		{
			// NavMeshAgent.Raycast traces from the agent's position to the point and returns true
			// when the path is blocked.
			if( bossPlayer.navMeshAgent.Raycast(checkPoints[i], out hit) )
			{
				info = curbossPatternDataDic[info.conditionPattern];

				break;
			}
		}
	}

	public virtual void RegistBossLogic()
	{
	}

	public virtual void OnAttackByTarget(int type, LFActor target)
	{
	}

	public virtual void OnAttackByAngle(int type, float angle)
	{
	}

	public virtual void SetWeapon()
	{
	}
	
	public virtual LFPlayerStatusEffectBase GetRushEffect()
	{
		return null;
	}

	public virtual float OnShowIndicator(int param, float angle)
	{
		return 0;
	}
	
	public virtual void OnHideIndicator()
	{
	}
	
	public virtual void OnAnimEvent(string key, string param)
	{
	}

	public virtual void OnCustomEvent(string type, int param)
	{
	}
	
	public virtual void OnChangePhase(string phasekey)
	{
	}
	
	public virtual void DirectEpisode()
	{
	}
	
	public virtual IEnumerator StartDirectCo()
	{
		yield break;
	}
	
	public virtual IEnumerator DieDirectCo()
	{
		yield break;
	}
}
