/*
 * Popup window that lists the messages held by SystemInfoMgr as SystemItem rows inside a UITable.
 * InitEvent must run first, because it caches the panel and the table and wires up the close
 * button, and every later method reads those fields. AddSystemList fills the table and attaches
 * each row's SystemMessageVo in a UIData component. UpdateSystemInfoItem reads that data back to
 * fill the name, description and relative-time labels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SystemInfoWnd : PopWndBase
{
	private GameObject system_panel;
	private UITable systemTable;
    private BaseVoPageMgr<SystemMessageVo> systemList;
	public SystemInfoWnd()
	{
	}

	public override void InitEvent ()
	{
		base.InitEvent();
		Init();
	}

	public override void Show(){
		Show(system_panel, GameTools.GetGameObject("leader_info_mask", wndObject));
	}

	public override void ShowCompleted(){
		base.ShowCompleted();
	}

	public override void Close(){
        Debug.Log("aaaaaaaaaaaaaaaaaaaa");
		base.delayClose();
	}

	private void Init(){
		system_panel = GameTools.GetGameObject("System_system_panel", wndObject);
		systemTable = GameTools.GetComponent<UITable>("System_Tbl_Panel", wndObject);
		GameTools.EventClick("LeaderInfo_Btn_Close", wndObject, "OnCloseClick");
	}

	public void ClearSystemList()
	{
		GameTools.DestroyChildren(systemTable.transform);
	}


	/// <summary>
	/// Scrolls the list back to its starting position, and returns without doing anything if
	/// InitEvent has not found the panel yet.
	/// </summary>
	private void ScrollPackageListToOrigin()
	{
        if (system_panel == null)
        {
            return;
        }
        SpringPanel sp = system_panel.GetComponent<SpringPanel>();
        if (sp != null)
        {
            // A SpringPanel that is still running would keep animating against the manual move
            // below, so it is switched off first.
            sp.enabled = false;
        }
        // Moving by minus the current local y cancels the drag offset; for example, a panel at
        // y=240 is moved by -240.
        system_panel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0.0f, -system_panel.transform.localPosition.y, 0.0f));

		
	}

    public void AddSystemList()
    {
        List<SystemMessageVo> messageList = Manager<SystemInfoMgr>.GetIns().GetList();
        systemList = new BaseVoPageMgr<SystemMessageVo>(messageList);
        AddSystemItem(true);
    }

	private void AddSystemItem(bool isScroll = true)
	{
        // One row is added for each message in the list as it is fetched now, and existing rows
        // are kept, so ClearSystemList has to run first or rows are duplicated.
        List<SystemMessageVo> messageList = Manager<SystemInfoMgr>.GetIns().GetList();
        for (int i = 0; i < messageList.Count; i++)
        {
            GameObject systemItem = NGUITools.AddChild(systemTable.gameObject, PrefabMgr.Instance().GetPrefab("SystemItem"));
            // The row is named after its child index; childCount already includes the new row, so
            // the first row added to an empty table is named "0".
            systemItem.name = (systemTable.transform.childCount - 1).ToString();
            UIData _SysMessage_UIData = systemItem.AddComponent<UIData>();
            _SysMessage_UIData.Data = messageList[i];
            UpdateSystemInfoItem(systemItem);

            // The table is laid out again after every row, so one call repositions it once per
            // message.
            systemTable.Reposition();
        }
	}

	private void UpdateSystemInfoItem(GameObject obj)
	{
        UIData _SysMessage_UIData = obj.GetComponent<UIData>();
        SystemMessageVo msgItem = (SystemMessageVo)(_SysMessage_UIData.Data);
        GameObject resistBtn = GameTools.GetGameObject("SystemItem_Bnt_Resist", obj);
        // The row's button click goes to ItemButtonClick on the window object, not on the row.
        GameTools.EventClick("SystemItem_Bnt_Resist", obj, wndObject, "ItemButtonClick");

		UILabel _Des_Lbl = GameTools.GetComponent<UILabel>("SystemItem_Lbl_Des", obj);
		UILabel _Name_Lbl = GameTools.GetComponent<UILabel>("SystemItem_Lbl_Name", obj);
		UILabel _Time_Lbl = GameTools.GetComponent<UILabel>("SystemItem_Lbl_Time", obj);
        _Name_Lbl.text = msgItem.name;
        // The label shows the "des" text of the prompt record for messageId; a missing record or
        // field throws here.
        _Des_Lbl.text = BaseData.GetInst().GetPromptData(msgItem.messageId)["des"].ToString();
        _Time_Lbl.text = GetLetterTimeText(msgItem.timestamp);
	}

    /// <summary>
    /// Picks the largest unit still under its limit and truncates the value. For example, 90 s
    /// gives TotalMinutes 1.5, which is shown as 1 minute, and 30 h is shown as 1 day. A timestamp
    /// later than now gives a negative span, so it shows a negative number of seconds.
    /// </summary>
    private string GetLetterTimeText(long timeStamp)
    {
        DateTime msgDate = GameTools.GetDateTimeByTimeStamp(timeStamp);
        DateTime nowTime = DateTime.Now;
        TimeSpan dateSpan = nowTime.Subtract(msgDate);
        if (dateSpan.TotalSeconds < 60)
        {
            return ((int)dateSpan.TotalSeconds).ToString() + "秒前";
        }
        else if (dateSpan.TotalMinutes < 60)
        {
            return ((int)dateSpan.TotalMinutes).ToString() + "分前";
        }
        else if (dateSpan.TotalHours < 24)
        {
            return ((int)dateSpan.TotalHours).ToString() + "小时前";
        }
        else
        {
            return ((int)dateSpan.TotalDays).ToString() + "天前";
        }
    }
}
