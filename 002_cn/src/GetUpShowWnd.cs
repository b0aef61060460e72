/*
 * Shows newly obtained items as labels that float upward one after another. Callers queue resource
 * id and count pairs with AddItem, then call AddAndUpShowItem once per pair to spawn an entry
 * under the table and tween it up. StartMoveUp scrolls the whole table and then closes the window.
 * Show must run first, because it looks up the table both methods use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetUpShowWnd : BaseWnd {

	private UITable GetUpShow_tbl;
	//最终上提的条数
	private int num = 0;
	//存储获得道具的数组
	private List<int[]> items = new List<int[]>();
	
	public override void Show()
	{
		base.Show();
		GetUpShow_tbl = GameTools.GetComponent<UITable>("GetUpShow_tbl",wndObject);
	}
	
	/// <summary>
	/// Pairs are queued in arrival order, and AddAndUpShowItem takes them from the front.
	/// </summary>
	public void AddItem(int _resid, int _count)
	{
		int[] array = new int[2]{_resid,_count};
		items.Add(array);
	}
	
	public int GetItemsCount()
	{
		return items.Count;
	}
	//有一个预制体会顺次上提的方法
	//道具上提界面中顺次上提的方法
	public void AddAndUpShowItem()
	{
		//从数组中取得第一件道具
		int[] array = items[0];
		// items[0] throws ArgumentOutOfRangeException when the queue is empty, so check
		// GetItemsCount first.
		int resid = array[0];
		int count = array[1];
		// Remove matches by reference, so it drops this same array, the front entry, even if
		// another pair holds equal values.
		items.Remove(array);

		// Each entry starts at local zero, scaled to 0.8. The end of this method tweens it
		// linearly to local y 510 over 1.2 seconds and then sends EndUpShow to the window object
		// with the entry.
		GameObject itemObj = NGUITools.AddChild(GetUpShow_tbl.gameObject, PrefabMgr.Instance().GetPrefab("GetUpShow_Item"));
		itemObj.transform.localScale = new Vector3(0.8f,0.8f,1f);
		itemObj.transform.localPosition = Vector3.zero;

		//如果获得的道具是技能，则替换为技能对应的物品
		if(BaseData.GetInst().GetPropType(resid) == PropType.Skill)
		{//取得当前id表中的物品对应的ID
			// A skill id is swapped for its itemid before the prop lookup, so the name, icon and
			// quality come from that item.
			resid = int.Parse(BaseData.GetInst().GetMixData(resid)["itemid"].ToString());
		}
		//取得恭喜获得道具显示信息
		System.Collections.IDictionary dic = BaseData.GetInst().GetPropData(resid);
		//取得界面上的label
		UILabel items_lab = GameTools.GetComponent<UILabel>("GetUPShow_text_lab",itemObj);
		items_lab.text = dic["name"].ToString()+"×"+count.ToString();
		//特殊处理道具是魂时，获得对应的魂的符号
		if(BaseData.GetInst().GetPropType(resid) == PropType.Follower)
		{
			GameObject soul = GameTools.GetGameObject("GetUPShow_soul",itemObj);
			NGUITools.SetActive(soul,true);
		}
		//读取品质数据
		int quality = int.Parse(dic["quality"].ToString());
		//取得icon
		UISprite items_icon = GameTools.GetComponent<UISprite>("GetUPShow_icon",itemObj);
		GameTools.SetIconSprite(items_icon,resid,1f);
		//取得道具框
		UISprite items_frame = GameTools.GetComponent<UISprite>("GetUPShow_frame",itemObj);
		GameTools.SetQualitySprite(items_frame,quality,1f);		

		
		//在属性上增加一个委托
		iTween.MoveTo(itemObj, iTween.Hash("y", 510f, "islocal",true, "time", 1.2f,"easetype","linear",
			"oncompletetarget",GetWndGameObject(),"oncomplete","EndUpShow","oncompleteparams",itemObj));
		
	}
	
	//道具顺次上提的方法
	public void StartMoveUp()
	{
		// Lays the table out before moving it. The table then tweens to local y num*350 over
		// 1.8*num seconds and calls CloseWnd; for example, num 2 gives y 700 over 3.6 seconds.
		GetUpShow_tbl.Reposition();

		//在属性上增加一个委托
		iTween.MoveTo(GetUpShow_tbl.gameObject, iTween.Hash("y", num*350f, "islocal",true, "time", 1.8f*num,"easetype","linear",
			"oncompletetarget",GetWndGameObject(),"oncomplete","CloseWnd"));
		
	}
}
