/*
 * Shows the player's inventory one page at a time, as rows of items in an NGUI table. InitPage
 * takes the item list from PackageMgr into a page manager and clamps the current page. It must run
 * before UpShowBaglist, which returns early while no page manager exists. UpShowBaglist adds a
 * previous-page button, one row per item and a next-page button as table children, and the paging
 * handlers clear those children and rebuild for the new page. isBagLoaded stops ShowBaglist from
 * building twice until ClearBagList resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PackageWnd : BaseWnd
{
	public UITable bagTable;

	public UIPanel pnlBag;

	private GameObject package_panel;

	private UIData uiData;

	private bool isBagLoaded;

	private BaseVoPageMgr<PackageVo> packagePageMgr;

	/// <summary>
	/// Zero-based page index: the previous button appears only above 0, and the next button only
	/// below the page count minus one.
	/// </summary>
	private int packagePage;

	public UIImageButton buyItemBtn;

	public UIImageButton seriesOpenBtn;

	public override void InitEvent()
	{
		this.bagTable = GameTools.GetComponent<UITable>("Package_Tbl_DaoJuTable", this.wndObject);
		this.pnlBag = GameTools.GetComponent<UIPanel>("Package_Obj_DaoJuPanel", this.wndObject);
	}

	public void SetPackagePage(int page)
	{
		this.packagePage = page;
	}

	public void InitPage()
	{
		List<PackageVo> list = Manager<PackageMgr>.GetIns().GetList();
		this.packagePageMgr = new BaseVoPageMgr<PackageVo>(list);
		// Only a page at or past the end is pulled back, to the last page. With no pages, Max(0,
		// -1) gives 0. Example: page 4 with 3 pages becomes page 2.
		if (this.packagePage >= this.packagePageMgr.GetPageCount())
		{
			this.packagePage = Mathf.Max(0, this.packagePageMgr.GetPageCount() - 1);
		}
	}

	private void ScrollPackageListToOrigin()
	{
		if (this.pnlBag == null)
		{
			return;
		}
		// An active spring would keep easing the panel toward its old target, so it is turned off
		// before the jump.
		SpringPanel component = this.pnlBag.GetComponent<SpringPanel>();
		if (component != null)
		{
			component.enabled = false;
		}
		// Moving by minus the current local y brings the panel's y back to 0; at y 240, for
		// example, it moves by -240.
		this.pnlBag.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0f, -this.pnlBag.transform.localPosition.y, 0f));
	}

	public void OnPrePackagePage()
	{
		// There is no bounds check here. This handler is reached from the previous-page button,
		// which UpShowBaglist adds only when the page is above 0.
		this.packagePage--;
		// The old rows must go first, because UpShowBaglist only adds children and would otherwise
		// append the new page after the old one.
		this.ClearBagList();
		this.UpShowBaglist(true);
	}

	public void OnNextPackagePage()
	{
		this.packagePage++;
		this.ClearBagList();
		this.UpShowBaglist(true);
	}

	public int GetGiftIndexByData(object data)
	{
		// Compares each child's UIData.Data with data through Equals. Returns the position of the
		// first child that matches, or -1 when none does.
		for (int i = 0; i < this.bagTable.transform.childCount; i++)
		{
			if (this.bagTable.transform.GetChild(i).GetComponent<UIData>().Data.Equals(data))
			{
				return i;
			}
		}
		return -1;
	}

	public override void Show()
	{
		base.Show();
		this.package_panel = GameTools.GetGameObject("package_panel", this.wndObject);
		// The panel starts hidden on every Show.
		this.package_panel.SetActive(false);
	}

	public override void ShowCompleted()
	{
		base.ShowCompleted();
		GameTools.GetPlayerInfoNotGongGao();
	}

	public override void Close()
	{
		// Slides the panel to world y -2 over 0.5 s before the deferred close.
		iTween.MoveTo(this.package_panel, iTween.Hash(new object[]
		{
			"y",
			-2f,
			"time",
			0.5f,
			"easetype",
			"easeInCubic"
		}));
		base.delayClose();
		Music.getInit().PlaySound("FaerieHide");
	}

	public void ShowBaglist()
	{
		// Skips the rebuild while the rows built since the last ClearBagList are still present.
		if (this.isBagLoaded)
		{
			return;
		}
		this.UpShowBaglist(true);
	}

	public void UpShowBaglist(bool isScroll = true)
	{
		if (isScroll)
		{
			this.ScrollPackageListToOrigin();
		}
		if (this.packagePageMgr == null)
		{
			return;
		}
		List<PackageVo> page = this.packagePageMgr.GetPage(this.packagePage);
		if (page == null)
		{
			return;
		}
		// Set before building, so a later ShowBaglist does nothing until ClearBagList runs.
		this.isBagLoaded = true;
		if (this.packagePage > 0)
		{
			GameObject gameObject = NGUITools.AddChild(this.bagTable.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
			gameObject.name = "00";
			UILabel component = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", gameObject);
			component.text = "上一页";
			GameTools.EventClick(gameObject, null, this.wndObject, "OnPrePackagePageClick");
		}
		for (int i = 0; i < page.Count; i++)
		{
			GameObject gameObject2 = NGUITools.AddChild(this.bagTable.gameObject, PrefabMgr.Instance().GetPrefab("bagItem"));
			// These fields are overwritten for each row, so after the loop they refer to the last
			// row's buttons.
			this.buyItemBtn = GameTools.GetComponent<UIImageButton>("bagItem_Btn_Buy", gameObject2);
			this.seriesOpenBtn = GameTools.GetComponent<UIImageButton>("bagItem_Btn_SeriesOpen", gameObject2);
			GameTools.EventClick("bagItem_Btn_Buy", gameObject2, this.wndObject, "OnBagItemBtnClick");
			GameTools.EventClick("bagItem_Btn_SeriesOpen", gameObject2, this.wndObject, "OnSeriesOpenClick");
			GameTools.EventClick("bagItem_Sprite_DaoJuFrame", gameObject2, this.wndObject, "OnShowInfo");
			GameTools.GetComponent<UIButtonMessage>("bagItem_Btn_Buy", gameObject2).limitPressTime = false;
			// Each row carries its PackageVo in UIData, which is what GetGiftIndexByData searches.
			this.uiData = (UIData)gameObject2.AddComponent("UIData");
			this.uiData.Data = page[i];
			// Item properties are looked up by resId. int.Parse throws if the quality or cType
			// entry is not an integer string.
			int num = int.Parse(BaseData.GetInst().GetPropData(page[i].resId)["quality"].ToString());
			UILabel component2 = GameTools.GetComponent<UILabel>("bagItem_Label_DaoJuName", gameObject2);
			UILabel component3 = GameTools.GetComponent<UILabel>("bagItem_Label_DaoJuTips", gameObject2);
			UILabel component4 = GameTools.GetComponent<UILabel>("bagItem_Label_DaoJuNum", gameObject2);
			UILabel component5 = GameTools.GetComponent<UILabel>("bagItem_Lb_Label", gameObject2);
			UISprite component6 = GameTools.GetComponent<UISprite>("bagItem_Sprite_DaoJuImG", gameObject2);
			GameTools.SetMaterialSMSprite(component6, page[i].resId, 1f);
			UISprite component7 = GameTools.GetComponent<UISprite>("bagItem_Sprite_DaoJuFrame", gameObject2);
			GameTools.SetQualitySprite(component7, num, 1f);
			component2.text = GameTools.GetColorByQuality(num) + BaseData.GetInst().GetPropData(page[i].resId)["name"].ToString();
			component3.text = BaseData.GetInst().GetPropData(page[i].resId)["des"].ToString();
			component4.text = page[i].count.ToString();
			int num2 = int.Parse(BaseData.GetInst().GetPropData(page[i].resId)["cType"].ToString());
			// Hidden by default. It is shown for cType 9, and for cType 8 except for the three
			// resIds listed.
			NGUITools.SetActive(this.seriesOpenBtn.gameObject, false);
			if ((page[i].resId != 71912 && page[i].resId != 71913 && page[i].resId != 71914 && num2 == 8) || num2 == 9)
			{
				NGUITools.SetActive(this.seriesOpenBtn.gameObject, true);
			}
			// The first matching branch sets the action label: cType 8 or 5 gives 打开, 9 gives 开启
			// and 10 gives 通讯. cType 29 gives 使用 and 30 gives 培养, except for the resIds listed.
			// Every other case reaches the 使用 branch.
			if (num2 == 8 || num2 == 5)
			{
				component5.text = "打开";
			}
			else if (num2 == 9)
			{
				component5.text = "开启";
			}
			else if (num2 == 10)
			{
				component5.text = "通讯";
			}
			else if (num2 == 29 && page[i].resId != 71920 && page[i].resId != 71918 && page[i].resId != 71919)
			{
				component5.text = "使用";
			}
			else if (num2 == 30 && page[i].resId != 71924)
			{
				component5.text = "培养";
			}
			else if (num2 != 30 || num2 != 10 || num2 != 8 || num2 != 9 || page[i].resId == 71920 || page[i].resId != 71918 || page[i].resId != 71919)
			{
				component5.text = "使用";
			}
			else if (page[i].resId >= 76000 || page[i].resId <= 79999)
			{
				component5.text = "开启";
			}
		}
		// Example: with 3 pages, the next button appears on pages 0 and 1 but not on page 2.
		if (this.packagePage < this.packagePageMgr.GetPageCount() - 1)
		{
			GameObject gameObject3 = NGUITools.AddChild(this.bagTable.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
			gameObject3.name = page.Count.ToString();
			UILabel component8 = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", gameObject3);
			component8.text = "下一页";
			GameTools.EventClick(gameObject3, null, this.wndObject, "OnNextPackagePageClick");
		}
		// Lays out the newly added children in the table.
		this.bagTable.Reposition();
	}

	public void ClearBagList()
	{
		// Resetting the flag lets ShowBaglist build again.
		GameTools.DestroyChildren(this.bagTable.transform);
		this.isBagLoaded = false;
	}
}
