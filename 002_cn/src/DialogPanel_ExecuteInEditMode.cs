/*
 * Lays out a dialog frame from its size fields. With ExecuteInEditMode, Update resizes the
 * backgrounds and places the title and close button in the editor. In play mode Start disables the
 * component, so Update stops, and it may send onLoad to the root object instead. Callers can then
 * run UpdateDialog themselves.
 */
using UnityEngine;


[ExecuteInEditMode]
public class DialogPanel_ExecuteInEditMode : MonoBehaviour {
	
	
	public GameObject titlePanel = null;
	public GameObject titleText = null;
	public GameObject closeButton = null;
	
	public bool IsImageTitle = false; 
	
	public UILabel lblTitleText{
		get{
			if(titleText == null) {
				return null;
			}
			return titleText.GetComponent<UILabel>();
		}
	}
	
	public GameObject btnClose{
		get{
			return closeButton;
		}
	}
	

	public const string ImgTitleTextName = "titleImage";
	public const string LblTitleTextName = "titleText";
	public const string DialogCloseBtnName = "DialogCloseBtn";
	
	public  string TitleText = string.Empty;
	public float WndWidth = 200;
	public float WndHeight = 200;
	
	
	public bool StartSendMsg = true;
	
	private bool _isInit = false;
	
	public Vector3 closeButtonOffset = new Vector3();
	
	// Use this for initialization
	void Start () {
		if(Application.isPlaying) {
			base.enabled = false;
			if(StartSendMsg){
				// Sends itself to the root, where a DialogPanelCloseEvent onLoad receiver forwards
				// it to PopWndBase.LoadDialogPanel.
				base.gameObject.transform.root.SendMessage("onLoad",this);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		UpdateDialog(base.gameObject,TitleText,IsImageTitle,WndWidth,WndHeight);
	}

	GameObject getTopParent(Transform transform){
		if(transform.parent)
			return getTopParent(transform.parent);
		return transform.gameObject;
	}
	/// <summary>
	/// Only bg and bg2 are looked up under the passed object; the title panel and close button are
	/// this component's own fields. For example, a height of 200 puts the title at y 72 and the
	/// close button at y -52 plus closeButtonOffset.y, and bg2 is 24 narrower than bg.
	/// </summary>
	public void UpdateDialog(GameObject gameObject,
	                                string wnd_TitleText,
	                                bool is_ImageTitle,
	                                float wnd_Width,
	                                float wnd_Height) {
		
		
		Transform t1 = gameObject.transform.FindChild("bg");
		if(t1 != null && t1.gameObject != null){
			t1.transform.localScale = new Vector3(wnd_Width,wnd_Height,t1.transform.localScale.z);
		}
		Transform t2 = gameObject.transform.FindChild("bg2");
		if(t2 != null && t2.gameObject != null){
			t2.transform.localScale = new Vector3(wnd_Width-24,wnd_Height,t2.transform.localScale.z);
		}
		GameObject titlePanelTranform = titlePanel;
		if(titlePanelTranform!=null){
			titlePanelTranform.transform.localPosition = new Vector3(titlePanelTranform.transform.localPosition.x, wnd_Height/2.0f-42+14, 
			                                                                      titlePanelTranform.transform.localPosition.z);
			
			// With an image title the label is only hidden, and TitleText is ignored.
			if(!is_ImageTitle)
			{
				if(lblTitleText!=null){
					lblTitleText.text = wnd_TitleText;
					lblTitleText.gameObject.SetActive(true);
				}
				    
				
			}
			else{
				if(lblTitleText!=null){
					lblTitleText.gameObject.SetActive(false);
				}
			}

			
		}
	

		if(closeButton !=null){
			closeButton.transform.localPosition = new Vector3(closeButtonOffset.x,-(wnd_Height/2.0f-48)+ closeButtonOffset.y, closeButtonOffset.z);
		}


	}
	
	
	
}
