/*
 * Shows a value in a label it builds itself. Start destroys the existing children, creates a
 * UILabel with a font prefab chosen by FontSize, and writes the stored value. SetZhanLi and the
 * text setter store the value and redraw only after Start.
 */
using UnityEngine;

public class ZhanLiPanel : MonoBehaviour {
	
	
	public int FontSize = 24;
	public int Depth = 0;
	public UIWidget.Pivot Pivot = UIWidget.Pivot.Center;
	
	private bool _isStart = false;
	private string _zhanli = "0";
	
	private  UILabel _lblZhanLi = null;
	
	// Use this for initialization
	void Start () {
		_lblZhanLi = null;
		clearChildGameObject();
		_isStart = true;
		_lblZhanLi = getLable();
		updateZhanLi();
	}
	
	public void SetZhanLi(int zhanli) {
		SetZhanLi(zhanli+string.Empty);
	}
	
	public void SetZhanLi(string zhanli) {
		_zhanli = zhanli;
		// Before Start the value is only stored; Start applies it, so earlier calls are not lost.
		if(_isStart == false) {
			return;
		}
		updateZhanLi();		
	}
	
	public string text {
		set {
			SetZhanLi(value);
		}
	}
	
	
	private void updateZhanLi(){
		
		if(_lblZhanLi != null)
			_lblZhanLi.text = "[FBFD1A]当前战力："+_zhanli+"[-]";
	}
	
	private UILabel  getLable(){
		if(_lblZhanLi == null){
			_lblZhanLi = NGUITools.AddChild<UILabel>(base.gameObject);
			_lblZhanLi.pivot = Pivot;
			_lblZhanLi.transform.localPosition = Vector3.zero;
			// FontSize is appended to the prefab name and also used as the scale. For example, 24
			// loads the variant ending in 24 and scales the label to 24 by 24.
			GameObject prefab = PrefabMgr.Instance().GetPrefab("MiNiJianLingXin"+FontSize);
			_lblZhanLi.font = prefab.GetComponent<UIFont>();
			_lblZhanLi.transform.localScale = new Vector3(FontSize,FontSize);
			_lblZhanLi.depth = Depth;
		}
		return _lblZhanLi;
	}
	
	private void clearChildGameObject(){
		while(base.gameObject.transform.childCount>0){
			NGUITools.Destroy(base.gameObject.transform.GetChild(0).gameObject);
		}
	}
}
