/*
 * A general dialog with up to three buttons, a title and a content text. InitEvent caches the
 * buttons, their labels and both texts, and binds the three buttons by handler name. Callers then
 * choose the layout with SetDialogType, set the texts, and store one ResponseDelegate per button
 * through the setters. Show opens the panel with its mask, and Close uses delayClose.
 */
using UnityEngine;

public class PublicDialogWnd : SmallPopWndBase
{
	/// <summary>
	/// THREEBTN is 3, not 2, so SetDialogType(2) falls to the default branch and leaves every
	/// button as it was.
	/// </summary>
	public enum DialogType{
		ONEBTN = 0,
		TWOBTN = 1,
		THREEBTN = 3,
	}
	GameObject publicDialog_Btn_Left;
	GameObject publicDialog_Btn_Left_Label;
	GameObject publicDialog_Btn_Mid;
	GameObject publicDialog_Btn_Mid_Label;
	GameObject publicDialog_Btn_Right;
	GameObject publicDialog_Btn_Right_Label;
	GameObject publicDialog_Lbl_Content;
	GameObject publicDialog_Lbl_Title;

	/// <summary>
	/// Callbacks receive the clicked button object; a delegate field that is never set stays null.
	/// </summary>
	public delegate void ResponseDelegate(GameObject sender);
	public ResponseDelegate leftDelegate;
	public ResponseDelegate midDelegate;
	public ResponseDelegate rightDelegate;
	public PublicDialogWnd(){}
    

	public void SetLeftDelegate(ResponseDelegate leftDel){
		leftDelegate = leftDel;
	}

	public void SetMidDelegate(ResponseDelegate midDel){
		midDelegate = midDel;
	}
	
	public void SetRightDelegate(ResponseDelegate rightDel){
		rightDelegate = rightDel;
	}

	public override void InitEvent ()
	{
		base.InitEvent ();
		publicDialog_Btn_Left 		= GameTools.GetGameObject ("PublicDialog_Btn_Left", this.wndObject);
		publicDialog_Btn_Left_Label = GameTools.GetGameObject ("PublicDialog_Btn_Left_Label", this.wndObject);
		publicDialog_Btn_Mid 		= GameTools.GetGameObject ("PublicDialog_Btn_Mid", this.wndObject);
		publicDialog_Btn_Mid_Label 	= GameTools.GetGameObject ("PublicDialog_Btn_Mid_Label", this.wndObject);
		publicDialog_Btn_Right 		= GameTools.GetGameObject ("PublicDialog_Btn_Right", this.wndObject);
		publicDialog_Btn_Right_Label= GameTools.GetGameObject ("PublicDialog_Btn_Right_Label", this.wndObject);
		publicDialog_Lbl_Content 	= GameTools.GetGameObject ("PublicDialog_Lbl_Content", this.wndObject);
		publicDialog_Lbl_Title 		= GameTools.GetGameObject ("PublicDialog_Lbl_Title", this.wndObject);
		GameTools.EventClick("PublicDialog_Btn_Left", this.wndObject, "OnLeftBtn");
		GameTools.EventClick("PublicDialog_Btn_Mid", this.wndObject, "OnMidBtn");
		GameTools.EventClick("PublicDialog_Btn_Right", this.wndObject, "OnRightBtn");
	}

	public override void Show(){
        Show(GameTools.GetGameObject("publicdialog_panel", this.wndObject), GameTools.GetGameObject("publicdialog_mask", this.wndObject));
	}
	
	public override void Close()
	{
        this.delayClose();
	}
	
	/// <summary>
	/// Only toggles visibility and, for three buttons, positions. The one- and two-button cases
	/// move nothing, so after a three-button layout the left and right buttons stay at x = -160 and
	/// x = 160.
	/// </summary>
	public void SetDialogType(int type){
		switch(type){
		case (int)DialogType.ONEBTN: 
			publicDialog_Btn_Left.SetActive(false);
			publicDialog_Btn_Mid.SetActive(true);
			publicDialog_Btn_Right.SetActive(false);
			break;
		case (int)DialogType.TWOBTN: 
			publicDialog_Btn_Left.SetActive(true);
			publicDialog_Btn_Mid.SetActive(false);
			publicDialog_Btn_Right.SetActive(true);
			break;
		case (int)DialogType.THREEBTN: 
			publicDialog_Btn_Left.SetActive(true);
			Transform leftTrans = publicDialog_Btn_Left.GetComponent<Transform>();
			// Only x changes; y and z are kept from the button's current position.
			leftTrans.localPosition = new Vector3(-160, leftTrans.localPosition.y, leftTrans.localPosition.z);
			publicDialog_Btn_Mid.SetActive(true);
			publicDialog_Btn_Right.SetActive(true);
			Transform rightTrans = publicDialog_Btn_Right.GetComponent<Transform>();
			rightTrans.localPosition = new Vector3(160, rightTrans.localPosition.y, rightTrans.localPosition.z);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Each label setter looks up its UILabel on every call and needs InitEvent to have filled the
	/// field first.
	/// </summary>
	public void SetLeftBtnTitle(string leftTitle){
		publicDialog_Btn_Left_Label.GetComponent<UILabel>().text = leftTitle;
	}

	public void SetMidBtnTitle(string midTitle){
		publicDialog_Btn_Mid_Label.GetComponent<UILabel>().text = midTitle;
	}

	public void SetRightBtnTitle(string rightTitle){
		publicDialog_Btn_Right_Label.GetComponent<UILabel>().text = rightTitle;
	}

	public void SetDialogContent(string content){
		publicDialog_Lbl_Content.GetComponent<UILabel>().text = content;
	}

	public void SetDialogTitle(string title){
		publicDialog_Lbl_Title.GetComponent<UILabel>().text = title;
	}
}
