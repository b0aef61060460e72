/*
 * Chapter record that owns its list of stage records, looked up by stage resId, plus eaten and
 * passing flags. AddToggle splits a raw count into times and a remainder using the stage's
 * frequency, and UpdateToggle overwrites count, star and times. IsPassed checks whether the stage
 * after the chapter's last stage belongs to another chapter.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToggleChapterVo
{
	private int resID;
	
	private bool isEaten;
	
	private bool isPassing;
	
	//章节下的关ID
	private List<ToggleVo> lstToggle = new List<ToggleVo>();
	
	public ToggleChapterVo()
	{
		
	}
						
	public ToggleChapterVo (int _resID)
	{
			resID = _resID;
	}
	
	/// <summary>
	/// 清空章节.
	/// </summary>
	public void ClearChapter()
	{
		lstToggle.Clear();
		isEaten = false;
		isPassing = false;
	}

	/// <summary>
	/// 获取章节ID.
	/// </summary>
	public int GetResID()
	{
		return resID;
	}
	
	/// <summary>
	/// 设置章节ID.
	/// </summary>
	public void SetResID(int _resID)
	{
		resID = _resID;
	}
	
	public bool IsPassing
	{
		get{ return isPassing; }
		set{ isPassing = value; }
	}
	
	//获取某章节下的关卡列表.
	public List<ToggleVo> GetToggleList()
	{
		return lstToggle;
	}
	
	public void SetToggleList(List<ToggleVo> toggleList)
	{
		// Keeps the caller's list itself, not a copy.
		lstToggle = toggleList;
	}

	public bool IsEaten()
	{
		return isEaten;
	}
							
	public void SetIsEaten(bool eaten)
	{
		isEaten = eaten;
	}

	public bool IsPassed()
	{
		bool isPass = false;
		// An empty list makes the chapter count as not passed.
		if(lstToggle.Count > 0)
		{
			ToggleVo vo = lstToggle[lstToggle.Count -1];
			int nextId = vo.resId+1;
			// Past the final stage id the chapter counts as passed. Otherwise it is passed when
			// the next stage's parentCrossing differs from this chapter's id.
			if (nextId>Manager<ToggleMgr>.GetIns().FINALTOGGLEID)
			{
				isPass = true;
			}
			else
			{
				int tempID = int.Parse(BaseData.GetInst().GetMixData(nextId)["parentCrossing"].ToString());
				isPass = tempID==resID?false:true;
			}
		}
		return isPass;
	}

	public ToggleVo GetToggle(int _toggleResID)
	{
		for(int i=0;i<lstToggle.Count;i++)
		{
			if(lstToggle[i].resId == _toggleResID)
			{
				return lstToggle[i];
			}
		}
		return null;
	}
	
	public void AddToggle(ToggleVo toggleVo)
	{
		// A duplicate resId is ignored, so the first record added for a stage stays.
		if (GetToggle(toggleVo.resId) == null)//没有找到的话就新加入。
		{	
			int frequency = int.Parse(BaseData.GetInst().GetMixData(toggleVo.resId)["frequency"].ToString());
			// With frequency 3, count 7 gives times 2 and count 1, and count 6 gives times 2 and
			// count 3. Count 2 gives times 0 and leaves the count unchanged.
			toggleVo.times = (int)(toggleVo.count/frequency);
			if(toggleVo.times != 0)
			{
				toggleVo.count = (toggleVo.count-1)%frequency+1;
			}
			lstToggle.Add(toggleVo);
		}
	}
	
	public void UpdateToggle(ToggleVo toggleVo)
	{
		ToggleVo tog = GetToggle(toggleVo.resId);
		if(tog==null)
		{
			lstToggle.Add(toggleVo);
		}
		else
		{
			tog.count = toggleVo.count;
			tog.star = toggleVo.star;
			tog.times = toggleVo.times;
		}
	}
}


public class ToggleVo
{
	public int resId;
	
	public int count;
	
	public int star;
	
	public int times;//可攻打次数。
}
