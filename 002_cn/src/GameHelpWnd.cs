/*
 * Shows a help window with three category tabs, each holding a list of expandable entries built
 * from the mixed data table. InitEvent looks up the tab and panel objects and tags each tab with
 * its category number. It then loads rows 430001 to 430109 into per-category lists through
 * ReadGameHelpExcle, activates the first tab and builds that tab's buttons. Switching tabs goes
 * through SetGameHelpTitle, which swaps the tab visuals and builds a tab's buttons the first time
 * it is shown. Pressing an entry goes through OpenGameHelp, which first closes the entry held in
 * curOpenBtn and checks the player's level against the rows. It builds an entry's content only
 * once, tracked in isAdd and isAddHelpInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameHelpWnd:PopWndBase {
		/// <summary>
		/// Filled in InitEvent in the order DaXia, XiaKe, HaoXia, which is not the HeroType order.
		/// </summary>
		public UIPanel[] gameHelp_ListBtnPanels = new UIPanel[3];
		private GameObject[] gameHelp_ListBtnPanel_UIGrids = new GameObject[3];
	
		/// <summary>
		/// Category numbers start at 1, so arrays indexed by category subtract 1; values 1 to 3 fit
		/// the three-element arrays isAdd and isAddHelpInfo.
		/// </summary>
		public enum HeroType
	    {
		    XIAKEDIANJI = 1,
		    DAXIAZHILU,
		    HAOXIABAODIAN
		};
	
	
	
		#region UIobject
		GameObject gameHelp_Title_XiaKe_Button = null;
		GameObject gameHelp_Title_XiaKe_Button_Normal = null;
		GameObject gameHelp_Title_XiaKe_Button_Pressed = null;
		
		GameObject gameHelp_Title_DaXia_Button = null;
		GameObject gameHelp_Title_DaXia_Button_Normal = null;
		GameObject gameHelp_Title_DaXia_Button_Pressed = null;
	
	    GameObject gameHelp_Title_HaoXia_Button = null;
		GameObject gameHelp_Title_HaoXia_Button_Normal = null;
		GameObject gameHelp_Title_HaoXia_Button_Pressed = null;		
	
		GameObject gameHelp_ListButton_Help_Button = null;
		GameObject gameHelp_ListButton_Help_InfoPanel_Item = null;		
		#endregion
		
		public UIPanel gameHelp_ListBtnPanel_XiaKe;
		GameObject gameHelp_ListBtnPanel_XiaKe_UIGrid;
		public UIPanel gameHelp_ListBtnPanel_DaXia;
		GameObject gameHelp_ListBtnPanel_DaXia_UIGrid;
		public UIPanel gameHelp_ListBtnPanel_HaoXia;
		GameObject gameHelp_ListBtnPanel_HaoXia_UIGrid;
	
	
		
		/// <summary>
		/// These point at the active tab's panel and grid and are set only by GameHelpTitleBtnOn;
		/// SetGameHelpListBtn and OpenGameHelp work on whichever grid is current.
		/// </summary>
		public GameObject gameHelpListBtnPanel;
		GameObject listButtonPanelGrid;
		
		//存储游戏帮助信息，分类：1-3，信息：以识别id的数组
		public Dictionary<int,List<System.Collections.IDictionary>> gameHelpInfoDic = null;
		/// <summary>
		/// For each category this holds the distinct name1 values in first-seen order. A list
		/// button's 1-based position here is the classify value it opens.
		/// </summary>
		public Dictionary<int,List<string>> gameHelpBtnInfoDic = null;
		
			
		public bool isCanOpenInfo = true;  //判断是否可以打开信息，已经打开信息，未打开的坑严禁打开信息
		public GameObject curOpenBtn = null;  //纪录当前打开的信息按钮
		
		/// <summary>
		/// One flag per category, at index category minus 1. It is set to 1 once that tab's list
		/// buttons exist, so SetGameHelpListBtn builds them once per tab.
		/// </summary>
		int[] isAdd = new int[3];   //纪录帮助分类页面是否添加了帮助文本
		/// <summary>
		/// For each category there is one flag per list button, at index classify minus 1. A flag
		/// is set to 1 once that entry's content items exist. ReadGameHelpExcle sizes and zeroes
		/// the rows.
		/// </summary>
		int[][] isAddHelpInfo = new int[3][];   //纪录帮助分类页面是否添加了帮助文本
		
		/// <summary>
		/// curSelectBtn is the tab now shown. selectBtn is the requested tab and must be set before
		/// SetGameHelpTitle is called.
		/// </summary>
		public int curSelectBtn = (int)HeroType.XIAKEDIANJI;
		public int selectBtn = (int)HeroType.XIAKEDIANJI;
		/// <summary>
		/// Inclusive id range read from the mixed data table, 109 rows in all.
		/// </summary>
		int GameHelpStartId = 430001;
	    int GameHelpEndId = 430109;
		
		public override void InitEvent(){
			base.InitEvent();
			gameHelp_Title_XiaKe_Button = GameTools.GetGameObject("GameHelp_Title_XiaKe_Button",wndObject);
			gameHelp_Title_XiaKe_Button_Normal = GameTools.GetGameObject("GameHelp_Title_XiaKe_Button_Normal",wndObject);
			gameHelp_Title_XiaKe_Button_Pressed = GameTools.GetGameObject("GameHelp_Title_XiaKe_Button_Pressed",wndObject);
		
			gameHelp_Title_DaXia_Button = GameTools.GetGameObject("GameHelp_Title_DaXia_Button",wndObject);
			gameHelp_Title_DaXia_Button_Normal = GameTools.GetGameObject("GameHelp_Title_DaXia_Button_Normal",wndObject);
			gameHelp_Title_DaXia_Button_Pressed = GameTools.GetGameObject("GameHelp_Title_DaXia_Button_Pressed",wndObject);
		
			gameHelp_Title_HaoXia_Button = GameTools.GetGameObject("GameHelp_Title_HaoXia_Button",wndObject);
			gameHelp_Title_HaoXia_Button_Normal = GameTools.GetGameObject("GameHelp_Title_HaoXia_Button_Normal",wndObject);
			gameHelp_Title_HaoXia_Button_Pressed = GameTools.GetGameObject("GameHelp_Title_HaoXia_Button_Pressed",wndObject);
			
			
			
			// The dictionaries must exist before ReadGameHelpExcle fills them.
			gameHelpInfoDic = new Dictionary<int, List<System.Collections.IDictionary>>();
			gameHelpBtnInfoDic = new Dictionary<int, List<string>>();
		
		
			gameHelp_ListBtnPanel_DaXia = GameTools.GetGameObject("GameHelp_ListBtnPanel_DaXia",wndObject).GetComponent<UIPanel>();
			gameHelp_ListBtnPanels[0] = gameHelp_ListBtnPanel_DaXia ;
			gameHelp_ListBtnPanel_DaXia_UIGrid = GameTools.GetGameObject("GameHelp_ListBtnPanel_DaXia_UIGrid",wndObject);
			gameHelp_ListBtnPanel_UIGrids[0] = gameHelp_ListBtnPanel_DaXia_UIGrid;
		
			gameHelp_ListBtnPanel_XiaKe = GameTools.GetGameObject("GameHelp_ListBtnPanel_XiaKe",wndObject).GetComponent<UIPanel>();
			gameHelp_ListBtnPanels[1] = gameHelp_ListBtnPanel_XiaKe;
			gameHelp_ListBtnPanel_XiaKe_UIGrid = GameTools.GetGameObject("GameHelp_ListBtnPanel_XiaKe_UIGrid",wndObject);
			gameHelp_ListBtnPanel_UIGrids[1] = gameHelp_ListBtnPanel_XiaKe_UIGrid;
		
			gameHelp_ListBtnPanel_HaoXia = GameTools.GetGameObject("GameHelp_ListBtnPanel_HaoXia",wndObject).GetComponent<UIPanel>();
			gameHelp_ListBtnPanels[2] = gameHelp_ListBtnPanel_HaoXia;
			gameHelp_ListBtnPanel_HaoXia_UIGrid = GameTools.GetGameObject("GameHelp_ListBtnPanel_HaoXia_UIGrid",wndObject);
			gameHelp_ListBtnPanel_UIGrids[2] = gameHelp_ListBtnPanel_HaoXia_UIGrid;
		
		
		
		
			// Each tab carries its category number, so one click handler can tell the three tabs
			// apart.
			UIData uidata = gameHelp_Title_XiaKe_Button.AddComponent<UIData>();
			uidata.Data = (int)HeroType.XIAKEDIANJI;
			uidata = gameHelp_Title_DaXia_Button.AddComponent<UIData>();
			uidata.Data = (int)HeroType.DAXIAZHILU;
			uidata = gameHelp_Title_HaoXia_Button.AddComponent<UIData>();
			uidata.Data = (int)HeroType.HAOXIABAODIAN;
			// The tabs and the close button send to GameHelpEvent on the window, as the prefab's buttons do.
			foreach (GameObject title in new GameObject[] { gameHelp_Title_XiaKe_Button, gameHelp_Title_DaXia_Button, gameHelp_Title_HaoXia_Button })
				GameTools.EventClick(title, wndObject, "OnGameHelpTitle");
			GameTools.EventClick(wndObject, "GameHelp_DialogCloseBtn", "Quit");
			curOpenBtn = null;
		
			ReadGameHelpExcle();
		
			// GameHelpTitleBtnOn must run first, because it sets listButtonPanelGrid, the grid
			// that SetGameHelpListBtn adds the buttons under.
			GameHelpTitleBtnOn(curSelectBtn);	
			SetGameHelpListBtn(curSelectBtn);
			
		}
	
	
		/// <summary>
		/// Walks every id in the range and groups consecutive rows by their type column. The
		/// collected rows and distinct names are flushed into the dictionaries whenever the type
		/// changes, and once more at the last id. Rows of one type must be contiguous, because a
		/// second run of the same type makes Dictionary.Add throw on the existing key. Type must
		/// also be 1 to 3 to index isAddHelpInfo. Example: types 1, 1, 2 flush two rows under key 1
		/// when the third row is read, and that row then starts the type 2 group.
		/// </summary>
		void ReadGameHelpExcle()
		{
			int id = GameHelpStartId;
			int helpType = (int)HeroType.XIAKEDIANJI;
			int helpId = 0;
			List<System.Collections.IDictionary> gameHelpInfoList = new List<System.Collections.IDictionary>();
			List<string> gameHelpBtnInfoList = new List<string>();
			for(;id <= GameHelpEndId;id++)
			{
				System.Collections.IDictionary map = BaseData.GetInst().GetMixData(id);
				string ournameString = map["name1"].ToString();
				int heroType = int.Parse(map["type"].ToString());
				int helpInfoType = int.Parse(map["classify"].ToString());
			
				// helpType starts at 1, so if the first row has another type the lists are still
				// empty and nothing is flushed.
				if(heroType != helpType)
				{
					if(gameHelpInfoList.Count > 0)
					{
						gameHelpInfoDic.Add(helpType, new List<System.Collections.IDictionary>(gameHelpInfoList));
						gameHelpInfoList.Clear();
					}
					if(gameHelpBtnInfoList.Count > 0)
					{
						gameHelpBtnInfoDic.Add(helpType, new List<string>(gameHelpBtnInfoList));
						List<string> helpList = gameHelpBtnInfoDic[helpType];
						// One zeroed flag per distinct button name, so each entry's content starts
						// out unbuilt.
						isAddHelpInfo[helpType-1] = new int[helpList.Count];
						for(int i=0;i<helpList.Count;++i)
						{
							isAddHelpInfo[helpType-1][i] = 0;
						}
						gameHelpBtnInfoList.Clear();
					}
					helpType = heroType;
				}
				// The row that triggered a flush is added after it, which opens the new group.
				gameHelpInfoList.Add(map);
				// Several rows may share a name1; they become one button whose entry shows all of
				// them.
				if(!gameHelpBtnInfoList.Contains(ournameString))
				{
					gameHelpBtnInfoList.Add(ournameString);
				}
			
				//判断信息是否读取完，是就存字典
				if(id == GameHelpEndId)
				{
					// This is the same flush as above, for the last group, which no type change
					// would otherwise end.
					if(gameHelpInfoList.Count > 0)
					{
						gameHelpInfoDic.Add(helpType , new List<System.Collections.IDictionary>(gameHelpInfoList));
						gameHelpInfoList.Clear();
					}
					if(gameHelpBtnInfoList.Count > 0)
					{
						gameHelpBtnInfoDic.Add(helpType, new List<string>(gameHelpBtnInfoList));
						List<string> helpList = gameHelpBtnInfoDic[helpType];
						isAddHelpInfo[helpType-1] = new int[helpList.Count];
						for(int i = 0;i < helpList.Count;++i)
						{
							isAddHelpInfo[helpType-1][i] = 0;
						}
						gameHelpBtnInfoList.Clear();
					}
				}
			}
		}
		
		public override void Show()
		{
			// Passes the info panel and its mask to the base Show overload.
			Show(GameTools.GetGameObject("GameHelp_info_panel",wndObject),GameTools.GetGameObject("GameHelp_info_mask",wndObject));
		}
	
	
		/// <summary>
		/// Hides the old tab before showing the new one. If selectBtn equals curSelectBtn, the same
		/// tab is turned off and back on, and its buttons are not rebuilt because isAdd is already
		/// set.
		/// </summary>
		public void SetGameHelpTitle(){
			//原先选中成员转出
			GameHelpTitleBtnOff(curSelectBtn);	
			//按钮父亲选中时进入
			GameHelpTitleBtnOn(selectBtn);
			curSelectBtn = selectBtn;
			SetGameHelpListBtn(curSelectBtn);
		}
	
		public void SetGameHelpListBtn(int selectBtn)
		{
			if(isAdd[selectBtn-1] == 1)
			{
				return;
			}
		
			// The dictionary indexer throws KeyNotFoundException if the table had no rows for this
			// category.
			List<string> gameHelpTitleList = gameHelpBtnInfoDic[selectBtn];
			for(int i=0;i<gameHelpTitleList.Count;i++)
			{
				GameObject listButtonPanelBtn = NGUITools.AddChild(listButtonPanelGrid,PrefabMgr.Instance().GetPrefab("GameHelp_ListButton_Help_Button"));	
				UIButtonMessage btnMsg= listButtonPanelBtn.GetComponent<UIButtonMessage>();
				// Clicks on each list button are sent to the window object.
				btnMsg.target = wndObject;
				listButtonPanelBtn.name = listButtonPanelBtn.name + GameTools.AddSortSuffix(gameHelpTitleList.Count.ToString(),i.ToString());
				UIData UIBtnData = listButtonPanelBtn.AddComponent<UIData>();
				// Data is the 1-based position as a string, so the third name gets "3".
				// OpenGameHelp and AddGameHelpInfo compare it as text with each row's classify
				// column and use it minus 1 as the flag index.
				UIBtnData.Data = (i+1).ToString();
			
				UILabel onGameHelpListBtnInfoLabel = GameTools.GetComponent<UILabel>("GameHelp_ListButton_Help_Button_InfoLabel",listButtonPanelBtn);
				onGameHelpListBtnInfoLabel.text = gameHelpTitleList[i];
			}
		
			isAdd[selectBtn-1] = 1;
		}
	
		/// <summary>
		/// Counts the rows of the current tab whose classify matches the button and whose lv is at
		/// most the player's level. If there are none, it shows tip 201517 and refuses. Example:
		/// rows at lv 10 and 30 give a count of 1 for a level 20 player, so the entry opens.
		/// </summary>
		bool IsCanOpenInfo(GameObject sender)
		{
			int cnt = 0;
			string infoClassify = sender.GetComponent<UIData>().Data.ToString();
			List<System.Collections.IDictionary> gameHelpInfo = gameHelpInfoDic[curSelectBtn];
			for(int i=0;i<gameHelpInfo.Count;++i)
			{
				System.Collections.IDictionary map = gameHelpInfo[i];
				string getInfoclassify = map["classify"].ToString();
				int helpInfoLv = int.Parse(map["lv"].ToString());
				if(infoClassify == getInfoclassify && helpInfoLv <= PlayerInfo.GetIns().lv)
				{
					cnt++;
				}
			}
			if(cnt == 0)
			{
				GameTools.ShowTips(201517);
				return false;
			}
			return true;
		}
	
	
		public void OpenGameHelp(GameObject sender)
		{
			if(!IsCanOpenInfo(sender))
			{
				return;
			}
			//如果已经有信息打开则先关闭信息
			if(curOpenBtn != null)
			{
				//打开前关闭按钮1
				curOpenBtn.GetComponent<UIButtonTween>().Play(true);
				// Closing the previous entry first means curOpenBtn is the only entry left open.
				CloseGameHelp(curOpenBtn);
			}
			curOpenBtn = sender;
		
			//改变打开按钮的标签
			ChangeBtnLabel(sender);
		
			string infoClassify = sender.GetComponent<UIData>().Data.ToString();
		
			UITable childGrid = listButtonPanelGrid.GetComponent<UITable>();
		
			if(isAddHelpInfo[curSelectBtn-1][int.Parse(infoClassify) - 1] == 1)
			{
				// The content was built on an earlier open, so the section is only reopened and the table relaid out.
				// Without this early return the items would be added a second time.
				sender.gameObject.GetComponent<UIButtonMessage>().OpenAction();
				childGrid.repositionNow = true;
				return;
			}
		
			// On the first open the content is built, then the entry is opened, then the flag is
			// recorded so later opens take the branch above.
			AddGameHelpInfo(sender);
		
			sender.gameObject.GetComponent<UIButtonMessage>().OpenAction();
		
			isAddHelpInfo[curSelectBtn-1][int.Parse(infoClassify) - 1] = 1;
		}
	
	
		public UILabel GetGameHelpBtnStateLabel(GameObject sender)
		{
			GameObject GameHelpBtnStateLabelObj =  GameTools.GetGameObject("GameHelp_ListButton_Help_Button_StateLabel",sender);
			UILabel GameHelpBtnStateLabel = GameHelpBtnStateLabelObj.GetComponent<UILabel>();
		
			return GameHelpBtnStateLabel;
		}
	
		/// <summary>
		/// Any text other than the close label, such as the prefab's starting text, becomes the
		/// close label, so the first press always shows it.
		/// </summary>
		void ChangeBtnLabel(GameObject sender)
		{
			UILabel btnStateLabel = GetGameHelpBtnStateLabel(sender);
			if(btnStateLabel.text == "点击关闭")
			{
				btnStateLabel.text = "点击展开";
			}
			else
			{
				btnStateLabel.text = "点击关闭";
			}
		}
	
		/// <summary>
		/// Adds one item under the entry's contentPanel for each row of the current tab whose
		/// classify matches and whose lv the player has reached. Each item's title comes from name2
		/// and its body from content2. addHelpInfo counts every row in the tab and feeds the name
		/// suffix, while addInfoCount counts only the added items and sizes the background.
		/// </summary>
		void AddGameHelpInfo(GameObject sender)
		{
			int addInfoCount = 0;
			int addHelpInfo = 0;
		
			//按照分类读信息添加到容器中
			List<System.Collections.IDictionary> gameHelpInfo = gameHelpInfoDic[curSelectBtn];
			string infoClassify = sender.GetComponent<UIData>().Data.ToString();
		
			//调整容器的大小
			GameObject contentPanel = GameTools.GetGameObject("contentPanelbg",sender);
		
			foreach(System.Collections.IDictionary map in gameHelpInfo)
			{
				//取得信息所属分类
				string getInfoclassify = map["classify"].ToString();
				int helpInfoLv = int.Parse(map["lv"].ToString());
				if(infoClassify == getInfoclassify && helpInfoLv <= PlayerInfo.GetIns().lv)
				{
					GameObject contentInfoPanel = GameTools.GetGameObject("contentPanel",sender);
			
					GameObject addInfoPanel = NGUITools.AddChild(contentInfoPanel,PrefabMgr.Instance().GetPrefab("GameHelp_ListButton_Help_InfoPanel_Item"));
					addInfoPanel.name = addInfoPanel.name + GameTools.AddSortSuffix(gameHelpInfo.Count.ToString(),addHelpInfo.ToString());
					//添加内容和标题
					GameObject infoContentLabel = GameTools.GetGameObject("GameHelp_ListButton_Help_InfoPanel_Item_InfoLabel",addInfoPanel);
					string content = map["content2"].ToString();
					infoContentLabel.GetComponent<UILabel>().text = content;
					GameObject infoTitleLabel = GameTools.GetGameObject("GameHelp_ListButton_Help_InfoPanel_Item_TitleLabel",addInfoPanel);
					string title = map["name2"].ToString();
					infoTitleLabel.GetComponent<UILabel>().text = title;
				
					GameObject usInfoGetIn = GameTools.GetGameObject("GameHelp_ListButton_Help_InfoPanel_Item_GetInLabel",addInfoPanel);
					GameObject usGetInBtn = GameTools.GetGameObject("btnGetInBtn", addInfoPanel);
					// An interface1 of "#" hides the go-in button. Any other value is stored as
					// UIData on the GetIn label object, and that object's clicks are sent to the
					// window.
					if(map["interface1"].ToString() == "#")
					{
						usGetInBtn.SetActive(false);
					}
					else
					{
						usGetInBtn.SetActive(true);
						UIButtonMessage usInfoGetInMsg = usInfoGetIn.GetComponent<UIButtonMessage>();
						usInfoGetInMsg.target = wndObject;
						UIData usGetInBtnUIData = usInfoGetIn.AddComponent<UIData>();
						string gotoAction = map["interface1"].ToString();
						usGetInBtnUIData.Data = gotoAction;
			    	}
					addInfoCount++;
				}
				addHelpInfo++;
			}
			//根据添加的信息数量增加container的大小
			float containerScale = addInfoCount*200+55;
			// Example: 3 added items give contentPanelbg a y scale of 3*200+55 = 655, while x and
			// z keep their values.
			contentPanel.transform.localScale = new Vector3(contentPanel.transform.localScale.x,containerScale,contentPanel.transform.localScale.z);
		
		}
	
		/// <summary>
		/// Toggles the label back and runs OpenAction again, the same call used to open, then
		/// clears curOpenBtn.
		/// </summary>
		public void CloseGameHelp(GameObject sender)
		{
			ChangeBtnLabel(sender);
			sender.GetComponent<UIButtonMessage>().OpenAction();
			curOpenBtn = null;
		}
	
		/// <summary>
		/// Shows the tab as pressed, activates its panel and makes its grid the target for new list
		/// buttons. An unknown value changes nothing and leaves the previous grid current.
		/// </summary>
		public void GameHelpTitleBtnOn(int selectBtn)
		{
			switch(selectBtn)
			{
				case (int)HeroType.XIAKEDIANJI:
					gameHelp_Title_XiaKe_Button_Normal.SetActive(false);
					gameHelp_Title_XiaKe_Button_Pressed.SetActive(true);
					gameHelp_ListBtnPanel_XiaKe.gameObject.SetActive(true);
					listButtonPanelGrid = gameHelp_ListBtnPanel_XiaKe_UIGrid;
					gameHelpListBtnPanel = gameHelp_ListBtnPanel_XiaKe.gameObject;
					break;
				case (int)HeroType.DAXIAZHILU:
					gameHelp_Title_DaXia_Button_Normal.SetActive(false);
					gameHelp_Title_DaXia_Button_Pressed.SetActive(true);
					gameHelp_ListBtnPanel_DaXia.gameObject.SetActive(true);
					listButtonPanelGrid = gameHelp_ListBtnPanel_DaXia_UIGrid;
					gameHelpListBtnPanel = gameHelp_ListBtnPanel_DaXia.gameObject;
					break;
				case (int)HeroType.HAOXIABAODIAN:
					gameHelp_Title_HaoXia_Button_Normal.SetActive(false);
					gameHelp_Title_HaoXia_Button_Pressed.SetActive(true);
					gameHelp_ListBtnPanel_HaoXia.gameObject.SetActive(true);
					listButtonPanelGrid = gameHelp_ListBtnPanel_HaoXia_UIGrid;
					gameHelpListBtnPanel = gameHelp_ListBtnPanel_HaoXia.gameObject;
					break;
				default:
					break;
			}
		}
	
		/// <summary>
		/// Reverses GameHelpTitleBtnOn, except that listButtonPanelGrid and gameHelpListBtnPanel
		/// keep pointing at the hidden tab until the next GameHelpTitleBtnOn.
		/// </summary>
		public void GameHelpTitleBtnOff(int curSelectType)
		{
			switch(curSelectType)
			{
				case (int)HeroType.XIAKEDIANJI:
					gameHelp_Title_XiaKe_Button_Normal.SetActive(true);
					gameHelp_Title_XiaKe_Button_Pressed.SetActive(false);
					gameHelp_ListBtnPanel_XiaKe.gameObject.SetActive(false);
					break;
				case (int)HeroType.DAXIAZHILU:
					gameHelp_Title_DaXia_Button_Normal.SetActive(true);
					gameHelp_Title_DaXia_Button_Pressed.SetActive(false);
					gameHelp_ListBtnPanel_DaXia.gameObject.SetActive(false);
					break;
				case (int)HeroType.HAOXIABAODIAN:
					gameHelp_Title_HaoXia_Button_Normal.SetActive(true);
					gameHelp_Title_HaoXia_Button_Pressed.SetActive(false);
					gameHelp_ListBtnPanel_HaoXia.gameObject.SetActive(false);
					break;
				default:
					break;
			}
		}

		public override void Close()
		{
			// Closes through the base class's delayClose rather than closing at once.
			base.delayClose();
		}
}
