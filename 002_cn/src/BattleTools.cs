/*
 * Holds battle helpers behind one shared instance from GetIns. They parse a braced list of eight
 * integers into raw values or 1-based occupied slots, group round records under their type-0
 * rounds, map a 1-based slot to a per-formation position, look up skill names, scale particle
 * systems recursively, and build the sprite digits of a damage number. The string ParseArray also
 * refills the public cardIDs array on each call. The digit builders all read the shared Posy
 * field, and each call overwrites the go_ fields with the sprites it just made.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Battle tools.
/// 战斗工具类
/// </summary>
public class BattleTools
{
	/// <summary>
	/// Shared instance, created on the first GetIns call and never reset here.
	/// </summary>
	private static BattleTools bt;
	// 队伍数字ID
	public int[] cardIDs;
	private string s_HPValueName = "NormalDamage";
	private bool isAverageAgility = true;       // 是否是平均敏捷
	private int EndPosy = 60;                   // 伤害数字结束Pos_y

	/// <summary>
	/// Lazily creates the instance on first use, so every later call returns the same object and
	/// the same cardIDs and go_ fields.
	/// </summary>
	public static BattleTools GetIns()
	{
		if (bt == null)
		{
			bt = new BattleTools();
		}
		return bt;
	}

	/// <summary>
	/// 解析方格数据.
	/// </summary>
	public List<int> ParseArray(string arrStr)
	{
		// A fresh eight-slot array replaces cardIDs on every call, so it reflects only the last
		// string parsed, with one raw value per slot.
		cardIDs = new int[8];
		List<int> ret = new List<int>();
		// 去掉'{ }'
		string tempStr = arrStr.Substring(1, arrStr.Length - 1);

		// With the first character dropped above and the last dropped here, "{5,0,0,3,0,0,0,1}"
		// becomes "5,0,0,3,0,0,0,1".
		tempStr = tempStr.Substring(0, tempStr.Length - 1);

		// The appended comma lets the loop read the final value the same way as the others.
		tempStr += ",";
		GDebug.Log5(" str = " + tempStr);
		// Exactly eight values are read and any after the eighth are ignored. With fewer than
		// eight, IndexOf returns -1 and Substring throws, and Int32.Parse throws on non-numeric
		// text.
		for (int i = 0; i < 8; i++)
		{
			int index = tempStr.IndexOf(",");
			string strTemp = tempStr.Substring(0, index);

			int temp = Int32.Parse(strTemp);
			cardIDs[i] = temp;

			// Drops the value just read and its comma so the next IndexOf finds the following
			// value.
			tempStr = tempStr.Substring(index + 1, tempStr.Length - index - 1);
		}

		// Returns the 1-based slots of nonzero entries, so the example above gives [1, 4, 8].
		for (int i = 0; i < 8; i++)
		{
			if (cardIDs[i] == 0) continue;
			ret.Add(i + 1);
		}

		return ret;
	}

	/// <summary>
	/// 解析方格数据.
	/// </summary>
	public List<int> ParseList(string arrStr)
	{
		// Uses the same parsing as the string ParseArray but returns all eight raw values in
		// order, zeros included, and leaves cardIDs untouched.
		List<int> ret = new List<int>();

		string tempStr = arrStr.Substring(1, arrStr.Length - 1);
		tempStr = tempStr.Substring(0, tempStr.Length - 1);
		tempStr += ",";

		for (int i = 0; i < 8; i++)
		{
			int index = tempStr.IndexOf(",");
			string strTemp = tempStr.Substring(0, index);
			int temp = Int32.Parse(strTemp);
			ret.Add(temp);
			tempStr = tempStr.Substring(index + 1, tempStr.Length - index - 1);
		}
		return ret;
	}

	/// <summary>
	/// 解析数组.
	/// </summary>
	public List<int> ParseArray(int[] arrStr)
	{
		// Unlike the string overload, this handles any array length and does not touch cardIDs;
		// {0,7,0,2} gives [2, 4].
		List<int> ret = new List<int>();

		for (int i = 0; i < arrStr.Length; i++)
		{
			if (arrStr[i] == 0) continue;
			ret.Add(i + 1);
		}

		return ret;
	}

	/// <summary>
	/// 多重攻击的解析.
	/// </summary>
	public List<List<int>> MultiOpIndex(List<RoundVo> roundList)
	{
		Int32 opNum = 0;
		// 具体攻击索引
		List<List<int>> ret = new List<List<int>>(); 
		// 单次攻击索引
		List<int> opIndex = new List<int>();  
		// Records the position of each type-0 round, and each one starts a group. Rounds before
		// the first type-0 round belong to no group and are skipped.
		for (int i = 0; i < roundList.Count; i++)
		{
			if (roundList[i].type == 0)
			{
				opNum++;
				opIndex.Add(i);
			}
		}
		
		// For types [0,1,1,0,0,1], opIndex is [0,3,4]. Group 0 reads rounds 1 and 2, group 1 has
		// no followers and gets [0], and group 2 reads round 5 up to the end of the list.
		for (int i = 0; i < opNum; i++)
		{
			List<int> retTemp = new List<int>();
			if (i + 1 < opNum)
			{	
				// Distance to the next type-0 round; a distance of 1 means the two are adjacent,
				// with no rounds between them.
				Int32 tempIndex = opIndex[i+1] - opIndex[i];
				if(tempIndex>1)
				{
					for(int j = 1;j<tempIndex;j++)
					{
						// Each follower contributes cell[1] of its first sub-round, negated when
						// cell[0] is nonzero, so the sign records whether cell[0] was zero.
						// GetRoundlist() must have an entry, and cell must have at least two
						// elements.
						if(roundList[opIndex[i]+j].GetRoundlist()[0].cell[0]==0)
						{
							retTemp.Add(roundList[opIndex[i]+j].GetRoundlist()[0].cell[1]);
						}else
						{
							retTemp.Add(roundList[opIndex[i]+j].GetRoundlist()[0].cell[1]*-1);
						}
					}
	 			}else
	 			{
					// A lone 0 marks a group with no followers; a follower whose cell[1] is 0 also
					// yields 0.
					retTemp.Add(0);
				}
			}
			else
			{	
				// The last group runs to the end of the list, covering indexes opIndex[i]+1
				// through roundList.Count-1, hence the inclusive bound below.
				Int32 tempIndex = roundList.Count - 1 - opIndex[i];
				if(tempIndex>0)
				{
					for(int j = 1;j<=tempIndex;j++)
					{
						if(roundList[opIndex[i]+j].GetRoundlist()[0].cell[0]==0)
						{
							retTemp.Add(roundList[opIndex[i]+j].GetRoundlist()[0].cell[1]);
						}else
						{
							retTemp.Add(roundList[opIndex[i]+j].GetRoundlist()[0].cell[1]*-1);
						}
					}
				}
				else
				{
					retTemp.Add(0);
				}
			}
			ret.Add(retTemp);
		}
		
		return ret;
	}

	/// <summary>
	/// 2阵形的pos索引.
	/// </summary>
	public int ConvertF2PosIndex(int index)
	{
		// Maps 1-based slots 1, 4 and 7 to positions 0, 1 and 2; any other slot gives -1, which
		// callers must check before indexing.
		switch (index)
		{
			case 1:
				index = 0;
				return index;

			case 4:
				index = 1;
				return index;

			case 7:
				index = 2;
				return index;

			default:
				return -1;
		}
	}

	/// <summary>
	/// 3阵形的pos索引.
	/// </summary>
	public int ConvertF3PosIndex(int index)
	{
		// Odd slots 1, 3, 5 and 7 take positions 0 to 3 first, then slots 2 and 6 take 4 and 5;
		// slots 4, 8 and any other value give -1.
		switch (index)
		{
			case 1:
				index = 0;
				return index;
				
			case 2:
				index = 4;
				return index;

			case 3:
				index = 1;
				return index;

			case 5:
				index = 2;
				return index;

			case 6:
				index = 5;
				return index;

			case 7:
				index = 3;
				return index;

			default:
				return -1;
		}
	}

	/// <summary>
	/// 4阵形的pos索引.
	/// </summary>
	public int ConvertF4PosIndex(int index)
	{
		// Odd slots map to 0–3 as in the three-formation table, then even slots 2, 4 and 8 take 4,
		// 5 and 6; slot 6 and anything else give -1.
		switch (index)
		{
			case 1:
				index = 0;
				return index;
				
			case 2:
				index = 4;
				return index;

			case 3:
				index = 1;
				return index;

			case 4:
				index = 5;
				return index;

			case 5:
				index = 2;
				return index;

			case 7:
				index = 3;
				return index;

			case 8:
				index = 6;
				return index;
			default:
				return -1;
		}
	}

	/// <summary>
	/// 5阵形的pos索引.
	/// </summary>
	public int ConvertF5PosIndex(int index)
	{

		// Only slots 3 and 7 map, to 0 and 1.
		switch (index)
		{
			case 3:
				index = 0;
				return index;

			case 7:
				index = 1;
				return index;
			
			default:
				return -1;
		}

	}

	/// <summary>
	/// 6阵形的pos索引.
	/// </summary>
	public int ConvertF6PosIndex(int index)
	{
		// Only slot 4 maps, to position 0.
		switch (index)
		{
			case 4:
				index = 0;
				return index;
			
			default:
				return -1;
		}
	}

	/// <summary>
	/// 根据技能ID取技能名称.
	/// </summary>
	public string FXName(int FXID)
	{
		// Skill ID 0 returns an empty string without a lookup, and a nonzero ID with no BaseData
		// entry also returns empty.
		if (FXID != 0)
		{
			string nameTemp = string.Empty;
			IDictionary skillTemp = BaseData.GetInst().GetMixData(FXID);
			if (skillTemp != null)
			{
				nameTemp = skillTemp["skillName"].ToString();
				return nameTemp;
			}

			return string.Empty;
		}

		return string.Empty;
	}

	/// <summary>
	/// 改变粒子系统的大小.
	/// </summary>
	public void ChangeParticleSize(GameObject target, float size, bool isOuterMost = true) {
		// Sizes are multiplied, not set, so calling twice with 2 turns a startSize of 0.5 into
		// 2.0. Each child's own ParticleSystem is scaled in this loop, and a child with children
		// recurses first to handle its descendants.
		Int32 count = target.transform.childCount;
		for (Int32 i = 0; i < count; i++) {
			if (target.transform.GetChild(i).childCount > 0) {
				// Passes false because the loop below already scales this child's own system;
				// passing true would apply the factor to it twice.
				ChangeParticleSize(target.transform.GetChild(i).gameObject, size, false); 
			}
			ParticleSystem ps = target.transform.GetChild(i).GetComponent<ParticleSystem>();
			if (ps != null) {
				ps.startSize *= size;
			} 
		}
		// Only the top call scales the root object itself. A missing root ParticleSystem is just
		// logged, and the children have already been scaled by then.
		if (isOuterMost) {
			ParticleSystem ps1 = target.GetComponent<ParticleSystem>();
			if (ps1 != null) {
				ps1.startSize *= size;
			} else {
				GDebug.Log5("ParticleSystem is null !!! ");
			}
		}
	}

	#region Number

	/// <summary>
	/// Each field holds the sprite last created for that place. Every Display call overwrites the
	/// ones it uses, so they point only at the latest number's sprites.
	/// </summary>
	private GameObject go_operationSign;
	private GameObject go_hunThousandNumber;
	private GameObject go_tenThousandNumber;
	private GameObject go_thousandNumber;
	private GameObject go_hundredNumber;
	private GameObject go_tenNumber;
	private GameObject go_unitNumber;
	/// <summary>
	/// Scratch reference reused for each sprite just added.
	/// </summary>
	private UISprite uiSprite;
	/// <summary>
	/// Y coordinate shared by every sprite of a number; nothing in this class writes it.
	/// </summary>
	public Int32 Posy;
	private Int32 triggerEffect = 1;
	/// <summary>
	/// Digit sprites are named with this prefix plus the digit 0–9, and the sign sprite uses the
	/// same prefix with 10.
	/// </summary>
	private string numPrefix = "Critfigures";
	
	/// <summary>
	/// Each Display method adds a sign sprite and then one sprite per digit, all from the
	/// BattleNumber prefab, at z -7 under the object GameTools.GetGameObject returns for
	/// s_DamageValue and obj. Here values % 10 keeps only the last digit, so 47 shows just 7.
	/// </summary>
	public void DisplayOneDigit(GameObject obj, string s_DamageValue, Int32 values)
	{
		go_operationSign = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_operationSign.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,"Critfigures10",1,true);
		go_operationSign.transform.localPosition = new Vector3(-25, Posy, -7);
		
		go_unitNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_unitNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 10).ToString(),1,true);
		go_unitNumber.transform.localPosition = new Vector3(0, Posy, -7);
	}

	/// <summary>
	/// Expects 10–99: the tens sprite uses values / 10 without clipping, so 123 would ask for
	/// Critfigures12. The sign sits at x -35 and the digits at -12 and 12.
	/// </summary>
	public void DisplayTwoDigits(GameObject obj, string s_DamageValue, Int32 values)
	{
		go_operationSign = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_operationSign.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,"Critfigures10",1,true);
		go_operationSign.transform.localPosition = new Vector3(-35, Posy, -7);
		
		go_tenNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_tenNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values / 10).ToString(),1,true);
		go_tenNumber.transform.localPosition = new Vector3(-12, Posy, -7);
		
		go_unitNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_unitNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 10).ToString(),1,true);
		go_unitNumber.transform.localPosition = new Vector3(12, Posy, -7);
	}

	/// <summary>
	/// For 352, 352 / 100 = 3, 352 % 100 / 10 = 5 and 352 % 10 = 2. The digits go 25 apart at -25,
	/// 0 and 25, with the sign at -50.
	/// </summary>
	public void DisplayThreeDigits(GameObject obj, string s_DamageValue, Int32 values)
	{
		go_operationSign = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_operationSign.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,"Critfigures10",1,true);
		go_operationSign.transform.localPosition = new Vector3(-50, Posy, -7);
		
		go_hundredNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_hundredNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values / 100).ToString(),1,true);
		go_hundredNumber.transform.localPosition = new Vector3(-25, Posy, -7);
		
		go_tenNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_tenNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 100/10).ToString(),1,true);
		go_tenNumber.transform.localPosition = new Vector3(0, Posy, -7);
		
		go_unitNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_unitNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 10).ToString(),1,true);
		go_unitNumber.transform.localPosition = new Vector3(25, Posy, -7);
	}
	
	/// <summary>
	/// Expects 1000–9999. The digits sit from -25 to 50 and the sign at -50, so the sign is 25 left
	/// of the thousands digit.
	/// </summary>
	public void DisplayFourDigits(GameObject obj, string s_DamageValue, Int32 values)
	{
		go_operationSign = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_operationSign.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,"Critfigures10",1,true);
		go_operationSign.transform.localPosition = new Vector3(-50, Posy, -7);
		
		go_thousandNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_thousandNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values / 1000).ToString(),1,true);
		go_thousandNumber.transform.localPosition = new Vector3(-25, Posy, -7);
		
		go_hundredNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_hundredNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 1000 / 100).ToString(),1,true);
		go_hundredNumber.transform.localPosition = new Vector3(0, Posy, -7);
		
		go_tenNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_tenNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 100/10).ToString(),1,true);
		go_tenNumber.transform.localPosition = new Vector3(25, Posy, -7);
		
		go_unitNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_unitNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 10).ToString(),1,true);
		go_unitNumber.transform.localPosition = new Vector3(50, Posy, -7);
	}
	
	/// <summary>
	/// 40213 gives 4, 0, 2, 1 and 3, placed from x -40 to 60 with the sign at -65.
	/// </summary>
	public void DisplayFiveDigits(GameObject obj, string s_DamageValue, Int32 values)
	{
		go_operationSign = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_operationSign.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,"Critfigures10",1,true);
		go_operationSign.transform.localPosition = new Vector3(-65, Posy, -7);
		
		go_tenThousandNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_tenThousandNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values / 10000).ToString(),1,true);
		go_tenThousandNumber.transform.localPosition = new Vector3(-40, Posy, -7);
		
		go_thousandNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_thousandNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+((values % 10000)/ 1000).ToString(),1,true);
		go_thousandNumber.transform.localPosition = new Vector3(-15, Posy, -7);
		
		go_hundredNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_hundredNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+((values % 10000) % 1000 / 100).ToString(),1,true);
		go_hundredNumber.transform.localPosition = new Vector3(10, Posy, -7);
		
		go_tenNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_tenNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 100 / 10).ToString(),1,true);
		go_tenNumber.transform.localPosition = new Vector3(35, Posy, -7);
		
		go_unitNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_unitNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 10).ToString(),1,true);
		go_unitNumber.transform.localPosition = new Vector3(60, Posy, -7);
	}
	
	/// <summary>
	/// Seven sprites are spaced 25 apart from -75 to 75, sign first. The leading digit is values /
	/// 100000, so a value of a million or more asks for a two-digit sprite name.
	/// </summary>
	public void DisplaySixDigits(GameObject obj, string s_DamageValue, Int32 values)
	{
		go_operationSign = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj),PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_operationSign.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,"Critfigures10",1,true);
		go_operationSign.transform.localPosition = new Vector3(-75, Posy, -7);
		
		go_hunThousandNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj),PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_hunThousandNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values / 100000).ToString(),1,true);
		go_hunThousandNumber.transform.localPosition = new Vector3(-50, Posy, -7);
		
		go_tenThousandNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj),PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_tenThousandNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+((values % 100000) / 10000).ToString(),1,true);
		go_tenThousandNumber.transform.localPosition = new Vector3(-25, Posy, -7);
		
		go_thousandNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj),PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_thousandNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+((values % 10000) / 1000).ToString(),1,true);
		go_thousandNumber.transform.localPosition = new Vector3(0, Posy, -7);
		
		go_hundredNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj),PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_hundredNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+((values % 1000)/ 100).ToString(),1,true);
		go_hundredNumber.transform.localPosition = new Vector3(25, Posy, -7);
		
		go_tenNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_tenNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 100/10).ToString(),1,true);
		go_tenNumber.transform.localPosition = new Vector3(50, Posy, -7);
		
		go_unitNumber = NGUITools.AddChild(GameTools.GetGameObject(s_DamageValue,obj), PrefabMgr.Instance().GetPrefab("BattleNumber"));
		uiSprite = go_unitNumber.GetComponent<UISprite>();
		GameTools.SetImage(uiSprite,uiSprite.atlas,numPrefix+(values % 10).ToString(),1,true);
		go_unitNumber.transform.localPosition = new Vector3(75, Posy, -7);
	}  
	
	#endregion
}
