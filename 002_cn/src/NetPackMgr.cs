/*
 * Parses JSON messages from the server and hands their contents to other managers. UnPack
 * deserializes the string with MiniJSON, reads the numeric "cmd" field and sends the payload to
 * one private parser per command. Each parser walks a list in the payload, builds a value object
 * per entry and adds it to FollowerMgr, SoulMgr, SkillMgr, UniqueSkillMgr or EquipMgr. Four
 * commands share the equipment parser and differ only in the type index passed to EquipMgr. Field
 * values are read with ToString and int.Parse, so a missing key or a non-numeric value throws
 * rather than being skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 服务器穿过来的数据管理
/// </summary>
public class NetPackMgr : Manager<NetPackMgr>
{
	public NetPackMgr ()
	{

	}

	/// <summary>
	/// Entry point for one raw server message. The top-level JSON must be an object with a "cmd"
	/// field, and that value is stringified and parsed as uint, so a missing cmd or a non-object
	/// payload throws before any dispatch. Unrecognized commands are only logged and change no
	/// state.
	/// </summary>
	public void UnPack (string _netStr)
	{
		IDictionary _jsonData = (IDictionary)MiniJSON.Json.Deserialize (_netStr);
		uint cmd = uint.Parse (_jsonData ["cmd"].ToString ());

		switch (cmd) {
		case 14017:
			UnPackFollowerInfo (_jsonData);
			break;
		case 14018:
			UnPackSoulInfo (_jsonData);
			break;
		//技能模块协议解析
		case 10033:
			UnPackSkillInfo (_jsonData);
			break;

		// The four equipment commands map to type indexes out of numeric order: 14023 gives 1,
		// 14024 gives 3, 14025 gives 2 and 14026 gives 4. EquipMgr receives that index with each
		// item.
		case 14023:
			UnPackEquipInfo (_jsonData, 1);
			break;
		case 14024:
			UnPackEquipInfo (_jsonData, 3);
			break;
		case 14025:
			UnPackEquipInfo (_jsonData, 2);
			break;
		case 14026:
			UnPackEquipInfo (_jsonData, 4);
			break;
		default:
			GDebug.Log1 ("netpack \"cmd\" :"+_jsonData ["cmd"].ToString()+" unpack is error!!!");
			break;
		}
	}

	/// <summary>
	/// 解析服务器穿过来的弟子数据
	/// </summary>
	/// <param name="_jsonData">Json data.</param>
	private void UnPackFollowerInfo (IDictionary _jsonData)
	{
		// FollowerVo.DicToClass converts each entry of "followerlist" as a whole. The list must be
		// present, because its Count is read directly.
		IList _roleList = (IList)_jsonData ["followerlist"];

		for (int _i=0; _i<_roleList.Count; _i++) {
			IDictionary _valueDic = (IDictionary)_roleList [_i];
			FollowerVo _follower = FollowerVo.DicToClass (_valueDic);
			Manager<FollowerMgr>.GetIns ().AddFollowerDic (_follower);
		}
	}

	private void UnPackSoulInfo (IDictionary _jsonData)
	{
		IList _roleList = (IList)_jsonData ["soullist"];

		for (int _i=0; _i<_roleList.Count; _i++) {
			// Soul entries reuse FollowerVo but fill only resId and soulCount, from "resid" and
			// "count". Every other field keeps FollowerVo's default.
			FollowerVo _follower = new FollowerVo ();
			IDictionary _valueDic = (IDictionary)_roleList [_i];
			_follower.resId = int.Parse (_valueDic ["resid"].ToString ());
			_follower.soulCount = int.Parse (_valueDic ["count"].ToString ());
			Manager<SoulMgr>.GetIns ().AddSoulDic (_follower);
		}
	}

	private void UnPackSkillInfo (IDictionary _jsonData)
	{
		// The unique-skill manager is flagged as loaded before either list is read, so the flag is
		// already set if a later entry throws.
		Manager<UniqueSkillMgr>.GetIns ().Loaded = true;
		IList _roleList = (IList)_jsonData ["skilllist"];
		// Skills are appended to SkillMgr without clearing it first. What a repeated instid does
		// is left to AddSkillDic.
		for (int _i=0; _i<_roleList.Count; _i++) {
			SkillVo _skill = new SkillVo ();
			IDictionary _valueDic = (IDictionary)_roleList [_i];
			_skill.instId = int.Parse (_valueDic ["instid"].ToString ());
			_skill.resId = int.Parse (_valueDic ["resid"].ToString ());
			_skill.followerId = int.Parse (_valueDic ["follower"].ToString ());
			// pos is read only for skills attached to a follower. With follower 0 the key may be
			// absent, and pos keeps SkillVo's default.
			if (_skill.followerId != 0) {
				_skill.pos = int.Parse (_valueDic ["pos"].ToString ());
			}
			_skill.price = int.Parse (_valueDic ["worth"].ToString ());
			Manager<SkillMgr>.GetIns ().AddSkillDic (_skill);
		}
		IList unique = (IList)_jsonData ["uniqueskilllist"];
		// The stored unique skills are replaced only when the payload carries a non-empty
		// "uniqueskilllist". A missing or empty list leaves the earlier unique skills in place.
		if (unique != null && unique.Count > 0) {
			Manager<UniqueSkillMgr>.GetIns ().ClearList ();
		}
		// The null test sits in the loop condition, so a missing list just skips the loop.
		for (int _i=0; unique != null && _i<unique.Count; _i++) {
			UniqueSkillVo _uniqueSkill = new UniqueSkillVo ();
			IDictionary _valueDic = (IDictionary)unique [_i];
			_uniqueSkill.resId = int.Parse (_valueDic ["resid"].ToString ());
			_uniqueSkill.currExp = int.Parse (_valueDic ["curexp"].ToString ());
			Manager<UniqueSkillMgr>.GetIns ().AddUniqueSkill (_uniqueSkill);
		}
	}

	private void UnPackEquipInfo (IDictionary _jsonData, int _typeIndex)
	{
		// A missing "equipList" is tolerated and adds nothing.
		IList _roleList = (IList)_jsonData ["equipList"];
        if (_roleList != null)
        {
            for (int _i = 0; _i < _roleList.Count; _i++)
            {
                EquipVo _equip = new EquipVo();
                IDictionary _valueDic = (IDictionary)_roleList[_i];
                _equip.instId = int.Parse(_valueDic["instid"].ToString());
                _equip.resId = int.Parse(_valueDic["resid"].ToString());
                _equip.lv = int.Parse(_valueDic["lv"].ToString());
                _equip.followerId = int.Parse(_valueDic["follower"].ToString());
                // Quality comes from static prop data for the item's resId, not from the message,
                // and it decides how many hole fields are read. Quality 1 or 2 reads hole1,
                // quality 3 reads hole1 and hole2, and quality 4 or 5 reads hole1 to hole3. Any
                // other quality matches no branch, and hole stays as EquipVo initializes it.
                int quality = int.Parse(BaseData.GetInst().GetPropData(_equip.resId)["quality"].ToString());
                if (quality <= 2)
                {
                    _equip.hole = new int[1];
                    _equip.hole[0] = int.Parse(_valueDic["hole1"].ToString());
                }
                else if (quality == 3)
                {
                    _equip.hole = new int[2];
                    _equip.hole[0] = int.Parse(_valueDic["hole1"].ToString());
                    _equip.hole[1] = int.Parse(_valueDic["hole2"].ToString());
                }
                else if (quality == 4 || quality == 5)
                {
                    _equip.hole = new int[3];
                    _equip.hole[0] = int.Parse(_valueDic["hole1"].ToString());
                    _equip.hole[1] = int.Parse(_valueDic["hole2"].ToString());
                    _equip.hole[2] = int.Parse(_valueDic["hole3"].ToString());
                }
                _equip.propertyValue1 = int.Parse(_valueDic["property1"].ToString());
                _equip.propertyValue2 = int.Parse(_valueDic["property2"].ToString());
                _equip.price = int.Parse(_valueDic["price"].ToString());
                Manager<EquipMgr>.GetIns().AddEquipDic(_equip, _typeIndex);
            }
        }
	}
}
