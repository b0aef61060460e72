using System.Collections;
using System.Collections.Generic;

public class MaterialVo : IComparer<MaterialVo>
{
	public int resId;
	public int count;
	public int Money;			/// <summary>
	/// Compare the specified x and y.碎片卡片材料比较方法
	/// </summary>
	/// <param name='x'>
	/// X.
	/// </param>
	/// <param name='y'>
	/// Y.
	/// </param>
	public int Compare (MaterialVo x, MaterialVo y)
	{
		// cType and uLevel must parse as integers, or int.Parse throws.
		int xM = int.Parse (BaseData.GetInst ().GetPropData (x.resId) ["cType"].ToString ());
		int yM = int.Parse (BaseData.GetInst ().GetPropData (y.resId) ["cType"].ToString ());
		// cType 14 to 16 sorts ahead of every other cType, whatever the levels.
		if (xM > 13 && xM < 17) {
			if (yM < 14 || yM > 16) {
				return -1;
			}
		}

		if (yM > 13 && yM < 17) {
			if (xM < 14 || xM > 16) {
				return 1;
			}
		}
		// Otherwise lower uLevel comes first.
		if (int.Parse (BaseData.GetInst ().GetPropData (x.resId) ["uLevel"].ToString ()) > int.Parse (BaseData.GetInst ().GetPropData (y.resId) ["uLevel"].ToString ())) {
			return 1;
		} else if (int.Parse (BaseData.GetInst ().GetPropData (x.resId) ["uLevel"].ToString ()) < int.Parse (BaseData.GetInst ().GetPropData (y.resId) ["uLevel"].ToString ())) {
			return -1;
		} else {
			// At equal uLevel cType 7 goes last, then higher cType first; e.g. 16 before 14.
			if (xM == 7 && yM != 7) return 1;
			if (yM == 7 && xM != 7) return -1;
				 				
			if (xM < yM) {
					return 1;
			} else if (xM > yM) {
				return -1; 
			}
			return 0;	
		}
	}
}
