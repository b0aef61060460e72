/*
 * Message records share a base type whose comparer orders them by ascending timestamp.
 * SocietyInfoVo and SysInfoVo set their MessageType in their constructors. SystemMessageVo repeats
 * the timestamp ordering without inheriting it. The file also defines suppress rank and reward
 * records, and RewardVO can be built from an id and a number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SendMessageVo : IComparer<SendMessageVo> {

	public enum MessageType{
		Battle = 0,
		Auction = 1,
		Society = 2,
		System = 3
	};
	/// <summary>
	/// The type of a battle report (BattleInfoVo.type), as InforWnd lists them: 1 duel (can be
	/// fought back), 2 reward, 3 mine, 4 arena, 5 slave card. No report of the server's carries 6.
	/// </summary>
	public enum HaveReward{
		Boss = 1,
		Reward = 2,
		DragVeinance = 3,
		Suppress = 4,
		Slave = 5,
		BossAdvent = 6
	};
	public int messageId;
	public long timestamp;
	public MessageType messageType;
	
	/// <summary>
	/// Equal timestamps return 0, so a sort leaves such messages in no fixed order.
	/// </summary>
	public int Compare(SendMessageVo x, SendMessageVo y){
		if(x.timestamp > y.timestamp){
			return 1;
		}else if(x.timestamp < y.timestamp){
			return -1;
		}else{
			return 0;
		}
	}
}
		
public class SocietyInfoVo: SendMessageVo{
	public string name;
	public int level;
	public int state;

	public SocietyInfoVo(){
		// Set in the constructor, so every society message carries the Society type without the
		// caller setting it.
		messageType = MessageType.Society;
	}
}


public class SysInfoVo: SendMessageVo{
	/// <summary>
	/// Starts as an empty string rather than null.
	/// </summary>
	public string des = string.Empty;
	public string name;
	public int type;
	public int rewardValue;
	public int count;
	public int isGot;
	
	public SysInfoVo(){
		// Every system message gets the System type here.
		messageType = MessageType.System;
	}
}


public class SystemMessageVo : IComparer<SystemMessageVo>{
	public int messageId;
	public long timestamp;
	public string name;
	public int Type;
	
	public int Compare(SystemMessageVo x, SystemMessageVo y){
		if(x.timestamp > y.timestamp){
			return 1;
		}else if(x.timestamp < y.timestamp){
			return -1;
		}else{
			return 0;
		}
	}
}

public class SuppressRankVO {
	public int rank;
	public string name;
	public string color;
	public int damageValue;
	public long playerID;
	public int aeraID;
}

public class SuppressRewardVO{
	public int weekRank;//周排名
	public int totalDamage;//总伤害
	public List<RewardVO> rewardList = new List<RewardVO>();//奖励列表
}

public class RewardVO : Manager<RewardVO>
{
	public int id;
	public int num;
	public RewardVO(){}
	public RewardVO(int _id, int _num){
		id = _id;
		num = _num;
	}
}
