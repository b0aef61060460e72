/*
 * Runs the starting-follower choice screen for four fixed candidate ids. Start fills each
 * candidate's name and quality frame from the prop table, highlights slot 1, starts the icon atlas
 * load with ShowFollPanel as the callback name, shows the first large image and fades in. Each
 * SoulHight button sets the trait label, swaps the image, moves the highlight and records num;
 * Enter sends num. The obtain reply requests player info and a guide update. The join-game reply
 * fades out, handles the guide at low level, and then opens the home windows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 弟子3选1需求设定部分
/// </summary>
public class ChooseFollwerEvent : BaseEvent
{
	/// <summary>
	/// Index into folllist of the selected candidate, sent by Enter; it starts at 0 to match slot
	/// 1, which Start highlights.
	/// </summary>
	private int num;
	
	private UITexture FollImage1;
	private UITexture FollImage2;
	private int FollId;
	/// <summary>
	/// List order ties each id to its controls: index 0 goes with the SoulHight1, FollFrame1,
	/// SoulLbl1 and SoulImg1 objects, and index 3 with the objects numbered 4.
	/// </summary>
	private List<int> folllist = new List<int>();
	
	public void Start()
	{
		UILabel lbl1 = GameTools.GetComponent<UILabel>("ChooseFollwer_Lbl_PianXiang",this.gameObject);
		lbl1.text = "耐久";
		UILabel lbl2 = GameTools.GetComponent<UILabel>("BG_input_lb",this.gameObject);
		

		GameTools.EventClick("ChooseFollwer_Btn_Enter",this.gameObject,"Enter");
		GameTools.EventClick("ChooseFollwer_Btn_SoulHight1",this.gameObject,"SoulHight1");
		GameTools.EventClick("ChooseFollwer_Btn_SoulHight2",this.gameObject,"SoulHight2");
		GameTools.EventClick("ChooseFollwer_Btn_SoulHight3",this.gameObject,"SoulHight3");
		GameTools.EventClick("ChooseFollwer_Btn_SoulHight4",this.gameObject,"SoulHight4");
		SetImageShow("ChooseFollwer_Btn_SoulHight1");
		
		
		folllist.Add(73203);
		folllist.Add(73021);
		folllist.Add(73388);
		folllist.Add(73190);
		UISprite ss1 = GameTools.GetComponent<UISprite>("ChooseFollwer_Sprt_FollFrame1",this.gameObject);
		IDictionary msgDic = BaseData.GetInst().GetPropData(folllist[0]);
        // The name is prefixed with the colour string for its quality, and the frame sprite below
        // is picked from the same quality value.
        GameTools.GetComponent<UILabel>("ChooseFollwer_Sprt_SoulLbl1", this.gameObject).text = GameTools.GetColorByQuality(int.Parse(msgDic["quality"].ToString()))+msgDic["name"].ToString();
		GameTools.SetQualitySprite(ss1,int.Parse(msgDic["quality"].ToString()),1.0f);
		
		UISprite ss2 = GameTools.GetComponent<UISprite>("ChooseFollwer_Sprt_FollFrame2",this.gameObject);
		IDictionary msgDic2 = BaseData.GetInst().GetPropData(folllist[1]);
        GameTools.GetComponent<UILabel>("ChooseFollwer_Sprt_SoulLbl2", this.gameObject).text =GameTools.GetColorByQuality(int.Parse(msgDic2["quality"].ToString()))+ msgDic2["name"].ToString();
		GameTools.SetQualitySprite(ss2,int.Parse(msgDic2["quality"].ToString()),1.0f);
		
		
		UISprite ss3 = GameTools.GetComponent<UISprite>("ChooseFollwer_Sprt_FollFrame3",this.gameObject);
		IDictionary msgDic3 = BaseData.GetInst().GetPropData(folllist[2]);
        GameTools.GetComponent<UILabel>("ChooseFollwer_Sprt_SoulLbl3", this.gameObject).text = GameTools.GetColorByQuality(int.Parse(msgDic3["quality"].ToString()))+msgDic3["name"].ToString();
		GameTools.SetQualitySprite(ss3,int.Parse(msgDic3["quality"].ToString()),1.0f);
		
		
		UISprite ss4 = GameTools.GetComponent<UISprite>("ChooseFollwer_Sprt_FollFrame4",this.gameObject);
		IDictionary msgDic4 = BaseData.GetInst().GetPropData(folllist[3]);
        GameTools.GetComponent<UILabel>("ChooseFollwer_Sprt_SoulLbl4", this.gameObject).text =GameTools.GetColorByQuality(int.Parse(msgDic4["quality"].ToString())) +  msgDic4["name"].ToString();
		GameTools.SetQualitySprite(ss4,int.Parse(msgDic4["quality"].ToString()),1.0f);
		
		// Resets all four frames to the unselected sprite, then marks slot 1 as selected.
		SetImageHide();
		SetImageShow("ChooseFollwer_Btn_SoulHight1");
		
		FillingAtlas(this.gameObject,"ShowFollPanel");  // load texture and call method
		FollImage1 = GameTools.GetComponent<UITexture>("ChooseFollwer_Sprt_Foll",this.gameObject); // rigth image texture
		FollImage2 = GameTools.GetComponent<UITexture>("ChooseFollwer_Sprt_Foll_2",this.gameObject);  // left image texture
		// With isStart, FollImage2 also gets the first candidate straight away, instead of only
		// when its slide-out ends.
		SetFollImage(folllist[0],true);
		this.Invoke("FadeIn",0.75f);
	}
	
	private void FadeIn()
	{
		Utility.GetRoot().SendMessage("fadeIn");
	}
	
	private void FillingAtlas(GameObject go,string callBack)
	{
		GameTools.GetMain().GetComponent<Loader>().StartLoadFollIconAtlas(folllist,base.gameObject,callBack);
	}
	
	// filling sprite with atlas of follwer 
	private void ShowFollPanel()
	{
		//ScrollView,wirte same name,can not find the sprite in it
		UISprite ss1 = GameTools.GetComponent<UISprite>("ChooseFollwer_Sprt_SoulImg1",this.gameObject);
		GameTools.SetFollSMSprite(ss1,folllist[0],1.0f);
		
		UISprite ss2 = GameTools.GetComponent<UISprite>("ChooseFollwer_Sprt_SoulImg2",this.gameObject);
		GameTools.SetFollSMSprite(ss2,folllist[1],1.0f);
		
		UISprite ss3 = GameTools.GetComponent<UISprite>("ChooseFollwer_Sprt_SoulImg3",this.gameObject);
		GameTools.SetFollSMSprite(ss3,folllist[2],1.0f);
		
		UISprite ss4 = GameTools.GetComponent<UISprite>("ChooseFollwer_Sprt_SoulImg4",this.gameObject);
		GameTools.SetFollSMSprite(ss4,folllist[3],1.0f);
		
	}
	
	public override void Show()
	{
		base.Show();
		Messenger.AddListener(EventID.OnJoinGameSucceedEvent,OnGetPlayerInfoDelegate);
		Messenger.AddListener(EventID.SESSION_OBTAIN_FOLLOWER,getFollwer);
	}
	
	public override void Close()
	{
		base.Close();
		Messenger.RemoveListener(EventID.OnJoinGameSucceedEvent,OnGetPlayerInfoDelegate);
		Messenger.RemoveListener(EventID.SESSION_OBTAIN_FOLLOWER,getFollwer);
	}
	
	/// <summary>
	/// 当按下周就按钮事件
	/// </summary>
	private void Enter()
	{
		SessionMgr.Instance().SendObtainFollower(num);
	}
	
	private void getFollwer()
	{
		SessionMgr.Instance().SendGetPlayerInfoRQ();
		SessionMgr.Instance().SendGuideUpdate(310005,1,-1,"\"\"");
	}
	
	
	
	/// <summary>
    /// 玩家信息改变按钮通知
    /// </summary>
    private void OnGetPlayerInfoDelegate()
    {

		// showHome runs 0.75 s after the fadeOut message sent on the next line; the guide check
		// below runs immediately.
		this.Invoke("showHome",0.75f);
		Utility.GetRoot().SendMessage("fadeOut");
		
		// to show guide window
		if(PlayerInfo. GetIns().lv <= 12)
		{
			BeginnerGuideWnd wnd = (BeginnerGuideWnd) WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
			if(wnd == null)
			{
				GameTools.GetAsyncLoadEvent().ShowWnd(WndID.WND_ID_BeginnerGuide);
			}
			else 
			{
				Collider colli = GameTools.GetComponent<Collider>("GuideMask",wnd.GetWndGameObject());
				if(colli != null)
				{
					colli.enabled = true;
				}
			}
		}
		

    }
	
	/// <summary>
	/// 显示主界面
	/// </summary>
	private void showHome()
	{
		// Closes this screen, then shows the common home, line-up and home page windows in that
		// order, clearing the showing flag between them, and finally deletes the two download
		// assets.
		Utility.firstShowLineUp = true;
            WndMgr.Instance().CloseWnd(WndID.WND_ID_ChooseFollwer);		//关闭扫荡弹窗
            WndMgr.Instance().ShowWnd(WndID.WND_ID_HOMECOMMON);
            WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_LINEUP);
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_HOMEPAGE);
		PrefabMgr.Instance().DelAsset("DownLoad",true);
		PrefabMgr.Instance().DelAsset("LoadDown",true);
	}

	private void SoulHight1()
	{
		// SoulHight1 to SoulHight4 differ only in label text, candidate index and button name; num
		// must equal the folllist index passed to SetFollImage.
		UILabel lbl1 = GameTools.GetComponent<UILabel>("ChooseFollwer_Lbl_PianXiang",this.gameObject);
		lbl1.text = "耐久";
		SetFollImage(folllist[0]);
		SetImageHide();
		SetImageShow("ChooseFollwer_Btn_SoulHight1");
		num = 0;
	}
	
	private void SoulHight2()
	{
		UILabel lbl1 = GameTools.GetComponent<UILabel>("ChooseFollwer_Lbl_PianXiang",this.gameObject);
		lbl1.text = "攻击";
		
		SetFollImage(folllist[1]);
		SetImageHide();
		SetImageShow("ChooseFollwer_Btn_SoulHight2");
		num = 1;
	}
	
	private void SoulHight3()
	{
		UILabel lbl1 = GameTools.GetComponent<UILabel>("ChooseFollwer_Lbl_PianXiang",this.gameObject);
		lbl1.text = "防御";
		SetFollImage(folllist[2]);
		SetImageHide();
		SetImageShow("ChooseFollwer_Btn_SoulHight3");
		num = 2;
	}
	
	private void SoulHight4()
	{
		UILabel lbl1 = GameTools.GetComponent<UILabel>("ChooseFollwer_Lbl_PianXiang",this.gameObject);
		lbl1.text = "速度";
		SetFollImage(folllist[3]);
		SetImageHide();
		SetImageShow("ChooseFollwer_Btn_SoulHight4");
		num = 3;
	}
	
	 private void SetFollImage(int id,bool isStart = false)
    {
		FollId = id;
		// Both textures are placed at local y 530, with FollImage1 at x -600 and FollImage2 at x
		// 0. FollImage2 then slides toward x 1.5 and receives the new id when it arrives.
		// FollImage1, which already holds the new id, slides to x 0 after 0.2 s.
		FollImage1.gameObject.transform.localPosition = new Vector3(-600, 530, -3);
        FollImage2.gameObject.transform.localPosition = new Vector3(0, 530, -3);
        // The id is passed as oncompleteparams, so MoveOutEnd receives the candidate from this
        // call even if another selection happens during the move.
        iTween.MoveTo(FollImage2.gameObject, iTween.Hash("x", 1.5f, "time", 0.5f, "easetype", "easeOutBack",
            "oncomplete", "MoveOutEnd",
            "oncompletetarget", this.gameObject,
            "oncompleteparams", id));
			
			
        //第一次刷新右边的图片(当选择弟子图片显示)
        SetImage(FollImage1, id);
        if (isStart)
        {
            //这里用于进来时设置左边的图片（用于展示）
            SetImage(FollImage2, id);
        }
        iTween.MoveTo(FollImage1.gameObject, iTween.Hash("x", 0, "delay", 0.2f, "time", 0.5f, "easetype", "easeOutBack"));
    }

    void MoveOutEnd(int id)
    {
        //第二次刷新左边的图片(用于显示人物大图)
        SetImage(FollImage2, id);
    }

    void SetImage(UITexture sp, int id)
    {
        GameTools.SetFollLGSprite(sp, id, 0.6f, "Camera_L1+(3D)", false);
    }

    /// <summary>
    /// 部分图片刷新
    /// </summary>
    private void SetImageHide()
    {
        UIImageButton btn1 = GameTools.GetComponent<UIImageButton>("ChooseFollwer_Btn_SoulHight1", this.gameObject);
        UIImageButton btn2 = GameTools.GetComponent<UIImageButton>("ChooseFollwer_Btn_SoulHight2", this.gameObject);
        UIImageButton btn3 = GameTools.GetComponent<UIImageButton>("ChooseFollwer_Btn_SoulHight3", this.gameObject);
        UIImageButton btn4 = GameTools.GetComponent<UIImageButton>("ChooseFollwer_Btn_SoulHight4", this.gameObject);

        // Unselected state: every image state of all four buttons uses Qualitybox16; SetImageShow
        // then switches a single button to Qualitybox2.
        GameTools.SetImgBtn(btn1, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox16", "Qualitybox16", true);
        GameTools.SetImgBtn(btn2, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox16", "Qualitybox16", true);
        GameTools.SetImgBtn(btn3, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox16", "Qualitybox16", true);
        GameTools.SetImgBtn(btn4, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox16", "Qualitybox16", true);
    }

    /// <summary>
    /// 部分图片显示
    /// </summary>
    /// <param name="name"></param>
    private void SetImageShow(string name)
    {

        UIImageButton obj1 = GameTools.GetComponent<UIImageButton>(name, this.gameObject);
        GameTools.SetImgBtn(obj1, "BXJG_AtlasToggle", "Qualitybox2", "Qualitybox2", "Qualitybox2", "Qualitybox2", true);

    }
}
