/*
 * Keeps the player's progress through chapters and their sections in a singleton. Sections arrive
 * through AddToggle or UpdateToggle, which look up the parent chapter ID in BaseData mix data,
 * create a ToggleChapterVo the first time a chapter appears, and raise latestToggleIndex. Chapter
 * queries go through GetToggleChapter and return null or false for a chapter that has not been
 * loaded. Star counts per chapter are kept in a separate dictionary, and Clear or ClearToggle put
 * the indices back to their defaults of 150000 and 140000.
 */
using System.Collections.Generic;
using System;
using System.Linq;

public class ToggleMgr : Manager<ToggleMgr> {
	/// <summary>
	/// Bounds for section IDs: FIRSTTOGGLEID is the unset marker that GetLatestToggle checks, and
	/// FINALTOGGLEID is the cap on latestToggleIndex.
	/// </summary>
	public readonly int FIRSTTOGGLEID = 140000;

    public readonly int FINALTOGGLEID = 140380;

    /// <summary>
    /// 副本ID对应的副本对象
    /// </summary>
    private Dictionary<int, ToggleChapterVo> dicToggleChpater = new Dictionary<int, ToggleChapterVo>();

    /// <summary>
    /// 当前副本 无数据的话默认为150000
    /// </summary>
    private int curChapterIndex = 150000;

    /// <summary>
    /// 目前最新的副本 无数据的话默认为140000
    /// </summary>
    private int latestToggleIndex = 140000;
	public long remainTime;
    /// <summary>
    /// 各副本获得的星数
    /// </summary>
    private Dictionary<int,int> chpaterStar=new Dictionary<int,int>();
    public ToggleMgr() { }

    /// <summary>
    /// Resets the indices, chapters, stars and Loaded; unlike ClearToggle, it empties the chapter
    /// map without calling ClearChapter on each entry.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        curChapterIndex = 150000;
        latestToggleIndex = 140000;
        if (this.dicToggleChpater != null)
            this.dicToggleChpater.Clear();
        if (this.chpaterStar!=null){
            this.chpaterStar.Clear();
        }
    }

	/// <summary>
	///  清空所有副本的星数
	/// </summary>
	public void ClearStar(){
		this.chpaterStar.Clear();
	}

	public void AddChpaterStar(int _cid,int _num){
        // Uses indexer assignment, so a repeated ID overwrites the earlier count instead of
        // throwing.
        this.chpaterStar[_cid] = _num;
	}

	public int GetChpaterStar(int _cid){
		// A chapter with no recorded stars reports 0.
		if( this.chpaterStar.ContainsKey(_cid)){
            return this.chpaterStar[_cid];
		}else{
			return  0;
		}

	}

    #region Toggle
    /// <summary>
    /// 清除所有副本信息
    /// </summary>
    public void ClearToggle()
    {
        this.curChapterIndex = 150000;
        this.latestToggleIndex = 140000;

        if (this.dicToggleChpater == null)
            return;

        // Calls ClearChapter on every chapter over a copy of the keys, then drops them all and
        // starts a fresh map.
        List<int> keyList = new List<int>(dicToggleChpater.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            this.dicToggleChpater[keyList[i]].ClearChapter();
        }

        this.dicToggleChpater.Clear();
        this.dicToggleChpater = new Dictionary<int, ToggleChapterVo>();
    }

    /// <summary>
    /// 设置当前副本
    /// </summary>
    /// <param name="chapter"></param>
    public void SetCurChapter(int chapter)
    {
        // Only stores the value; nothing here checks it against the loaded chapters.
        this.curChapterIndex = chapter;
    }

    /// <summary>
    /// 获取当前副本的index
    /// </summary>
    /// <returns></returns>
    public int GetCurChapter()
    {
      return  this.curChapterIndex;
    }
    #endregion

    #region ChapterFunction
    /// <summary>
    /// 判断是否已经加载该副本
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public bool IsLoadChapter(int chapterID)
    {
        if (this.dicToggleChpater.ContainsKey(chapterID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取副本对象
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public ToggleChapterVo GetToggleChapter(int chapterID)
    {
        // Returns null when the chapter has not been added; the wrappers below turn that into
        // null, false or no change.
        if (this.dicToggleChpater.ContainsKey(chapterID))
        {
            return this.dicToggleChpater[chapterID];
        }
        return null;
    }

    /// <summary>
    /// 获取某副本下所有小节
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public List<ToggleVo> GetToggleList(int chapterID)
    {
      ToggleChapterVo currChapter = this.GetToggleChapter(chapterID);
      if (null != currChapter)
      {
          return currChapter.GetToggleList();  
      }
      return null;
    }

    /// <summary>
    /// 获取某小节对象
    /// </summary>
    /// <param name="chapterID"></param>
    /// <param name="toggleID"></param>
    /// <returns></returns>
    public ToggleVo GetToggle(int chapterID,int toggleID)
    {
        ToggleChapterVo currChapter = this.GetToggleChapter(chapterID);
        if (null != currChapter)
        {
            return currChapter.GetToggle(toggleID);
        }
        return null;
    }

    /// <summary>
    /// 判断是否吃掉
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public bool IsEaten(int chapterID)
    {
        ToggleChapterVo currChapter = this.GetToggleChapter(chapterID);
        if (null != currChapter)
        {
            return currChapter.IsEaten();

        }
        return false;
    }

    /// <summary>
    /// 改变某节是否吃掉状态
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public void SetEaten(int chapterID, bool isEaten)
    {
        ToggleChapterVo currChapter = this.GetToggleChapter(chapterID);
        if (null != currChapter)
        {
            currChapter.SetIsEaten(isEaten);
        }
    }

    /// <summary>
    /// 判断是否该副本是否没走完所有节的结局 算中间状态
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public bool IsPassing(int chapterID)
    {
        ToggleChapterVo currChapter = this.GetToggleChapter(chapterID);
        if (null != currChapter)
        {
            // IsPassing is a stored property set through SetPassing, while IsPassed is a method
            // call on the chapter.
            return currChapter.IsPassing;
        }
        return false;
    }

    /// <summary>
    /// 改变是否该副本也处于未完结状态 中间状态
    /// </summary>
    /// <param name="chapterID"></param>
    /// <param name="isPassing"></param>
    public void SetPassing(int chapterID, bool isPassing)
    {
        ToggleChapterVo currChapter = this.GetToggleChapter(chapterID);
        if (null != currChapter)
        {
            currChapter.IsPassing = isPassing;
        }
    }

    /// <summary>
    /// 判断是否通关该副本 全部小节都通关 
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public bool IsPassed(int chapterID)
    {
        ToggleChapterVo currChapter = this.GetToggleChapter(chapterID);
        if (null != currChapter)
        {
            return currChapter.IsPassed();
        }
        return false;
    }

    #endregion

    #region   ToggleFunction

    /// <summary>
    /// 添加副本小节
    /// </summary>
    /// <param name="toggle"></param>
    public void AddToggle(ToggleVo toggle)
    {
        // The chapter comes from the section's parentCrossing value in mix data, not from
        // curChapterIndex.
        int parentChapterID =int.Parse( BaseData.GetInst().GetMixData(toggle.resId)["parentCrossing"].ToString());
        if (this.dicToggleChpater.ContainsKey(parentChapterID))
        {
            ToggleChapterVo currChapter = this.GetToggleChapter(parentChapterID);
            currChapter.AddToggle(toggle);
        }
        else
        {
            ToggleChapterVo currChapter = new ToggleChapterVo(parentChapterID);
            currChapter.AddToggle(toggle);
            this.dicToggleChpater.Add(parentChapterID, currChapter);
        }

        // latestToggleIndex becomes one past the highest section seen, capped at FINALTOGGLEID.
        // For example, 140000 makes it 140001, and 140380 gives 140381, which is clipped to
        // 140380. A lower resId leaves it unchanged.
        if (toggle.resId >= this.latestToggleIndex)
        {
            this.latestToggleIndex = toggle.resId + 1;
            if (this.latestToggleIndex > this.FINALTOGGLEID)
            {
                this.latestToggleIndex = this.FINALTOGGLEID;
            }
        }
    }

    public void UpdateToggle(ToggleVo toggle)
    {
        int parentChapterID = int.Parse(BaseData.GetInst().GetMixData(toggle.resId)["parentCrossing"].ToString());
        // Works like AddToggle, except that a known chapter has the section updated rather than
        // appended.
        if (this.dicToggleChpater.ContainsKey(parentChapterID))
        {
            ToggleChapterVo currChapter = this.GetToggleChapter(parentChapterID);
            currChapter.UpdateToggle(toggle);
            
        }
        else
        {
            ToggleChapterVo currChapter = new ToggleChapterVo(parentChapterID);
            currChapter.AddToggle(toggle);
            this.dicToggleChpater.Add(parentChapterID, currChapter);
        }

        if (toggle.resId >= this.latestToggleIndex)
        {
            this.latestToggleIndex = toggle.resId + 1;
            if (this.latestToggleIndex > this.FINALTOGGLEID)
            {
                this.latestToggleIndex = this.FINALTOGGLEID;
            }
        }
    }

    /// <summary>
    /// 获取该副本当前应该打的toggle
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public int GetCurToggleInChapter(int chapterID)
    {
        int curToggleID = ToggleMgr.GetIns().FIRSTTOGGLEID;
        List<ToggleVo> toggleList = this.GetToggleList(chapterID);
        // When the chapter has no sections loaded, because it was never added or its list is
        // empty, the start is the Toggle value from the chapter's mix data.
        if (toggleList == null || toggleList.Count <= 0)
        {
            curToggleID =int.Parse(BaseData.GetInst().GetMixData(chapterID)["Toggle"].ToString()) ;
        }
        else
        {
            // Otherwise the last section in the list counts as the latest one fought. For example,
            // 140005 gives 140006 while the chapter is not fully passed, and stays 140005 once it
            // is.
            int latestFoughtToggle = toggleList[toggleList.Count - 1].resId;
            if (this.IsPassed(chapterID))
            {
                curToggleID = latestFoughtToggle;
            }
            else
            {
                curToggleID = latestFoughtToggle + 1;
            }
        }
        return curToggleID;
    }

    /// <summary>
    /// 获取小节数据
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    public ToggleVo GetToggle(int resId)
    {
        // Resolves the chapter from mix data, so callers need only the section ID.
        int parentChapterID = int.Parse(BaseData.GetInst().GetMixData(resId)["parentCrossing"].ToString());
        ToggleChapterVo chapterVo = this.GetToggleChapter(parentChapterID);
        if (null != chapterVo)
        {
            return chapterVo.GetToggle(resId);
        }
        return null;
    }

    /// <summary>
    /// 获取目前最新节的ID
    /// </summary>
    /// <returns></returns>
    public int GetLatestToggle()
    {
        // Only while the index is still at the 140000 default and the current chapter has no entry
        // does it derive the value from GetCurToggleInChapter. That call then reads the Toggle
        // value from the chapter's mix data, for chapter 150000 by default.
        if (this.latestToggleIndex == ToggleMgr.GetIns().FIRSTTOGGLEID && this.GetToggleList(curChapterIndex)== null)//没有数据 或者第一节
        {
            this.latestToggleIndex = GetCurToggleInChapter(curChapterIndex);
        }
        return this.latestToggleIndex;
    }

    /// <summary>
    /// 获取掉落的宠物id列表
    /// </summary>
    /// <param name="toggleID"></param>
    public List<int> GetDropList(int toggleID)
    {
        List<int> dropList = new List<int>();

        string objData = BaseData.GetInst().GetMixData(toggleID)["giftItemIds"].ToString();
        // A value of "#" means no drops and gives an empty list. Otherwise the first and last
        // characters are cut off, the rest is split on commas, and only the parts
        // GameTools.IsDigit accepts are kept. For example, "(7,8)" yields 7 and 8 if both pass
        // that check.
        if (objData.Equals("#"))
        {
        }
        else
        {
            objData = objData.Substring(1, objData.Length - 2);//去掉首尾字符
            string[] arr= objData.Split(new char[1]{','});
            for (int i = 0; i < arr.Length; i++)
            {
                if(GameTools.IsDigit(arr[i]))
                    dropList.Add(int.Parse(arr[i]));
            }
        }
        return dropList;
    }
	
    /// <summary>
    /// 判断是否可以跳过
    /// </summary>
    /// <param name="toggleID"></param>
    /// <returns></returns>
    public bool CanSkip(int toggleID)
    {
        // A section counts as skippable as soon as it has been added under its parent chapter,
        // whatever its other state.
        ToggleVo toggle = this.GetToggle(toggleID);
        if (null == toggle)
        {
            return false;
        }
        return true;
    }
    #endregion
}
