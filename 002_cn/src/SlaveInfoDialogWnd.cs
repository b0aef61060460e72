/*
 * Shows one entry of SlaveMgr's catch list in a small pop-up with close and release buttons.
 * SetSlave fills in the name, level, gain per minute and worth, and stores the index that
 * GetSlaveIndex returns.
 */
using UnityEngine;
public class SlaveInfoDialogWnd : SmallPopWndBase
{
	UILabel lblName;
	UILabel lblWish;
	ZhanLiPanel lblGold;
	UILabel lblTitle;
	
	int slaveIndex = -1;
	bool isInit = false;
	
	public override void InitEvent ()
	{
		GameTools.EventClick("SlaveInfoDialog_Btn_Exit", wndObject, "OnCloseBtnClick");
		GameTools.EventClick("SlaveInfoDialog_Btn_Exit_Close", wndObject, "OnCloseBtnClick");
		GameTools.EventClick("SlaveInfoDialog_Btn_Release", wndObject, "OnReleaseBtnClick");
		
	}
	
	public override void Show ()
	{
		Show(GameTools.GetGameObject("SlaveInfoDialog_panel", wndObject), GameTools.GetGameObject("SlaveInfoDialog_mask", wndObject));
	}
	
	public override void Close ()
	{
		delayClose();
	}
	
	/// <summary>
	/// Looks up the labels once. SetSlave calls it but SetTitle does not, so SetTitle needs an
	/// earlier SetSlave.
	/// </summary>
	private void Init()
	{
		if (isInit) return;
		
		lblName = GameTools.GetComponent<UILabel>("SlaveInfoDialog_Lbl_Name", wndObject);
		lblWish = GameTools.GetComponent<UILabel>("SlaveInfoDialog_Lbl_Wish", wndObject);
		lblGold = GameTools.GetComponent<ZhanLiPanel>("SlaveInfoDialog_Lbl_Gold", wndObject);
		lblTitle = GameTools.GetComponent<UILabel>("SlaveInfoDialog_Title", wndObject);
		isInit = true;
	}
	
	public void SetSlave(int index)
	{
		Init();
		slaveIndex = index;
		Debug.Log(index);
		// index must be valid for the catch list. A null name shows as empty, leaving only the
		// coloured level in brackets.
		SlaveVo sv = Manager<SlaveMgr>.GetIns().GetSlaveCatch()[index];
		lblName.text = (sv.name == null ? string.Empty : sv.name) + "(" + GameTools.GetColorByQuality(4) + sv.lv + "级" + GameTools.GetColorByQuality(1) + ")";
		lblWish.text = GameTools.GetColorByQuality(4) + sv.gain + GameTools.GetColorByQuality(1) + "/分钟";
		lblGold.text = sv.worth.ToString();
	}
	
	public int GetSlaveIndex()
	{
		return slaveIndex;
	}
	
	public void SetTitle(string str)
	{
		lblTitle.text = str;
	}
}
