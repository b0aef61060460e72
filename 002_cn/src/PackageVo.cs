/*
 * Package item record that is also its own comparer. Items sort by cType from high to low, then
 * within one cType by a tie-break chosen by that type, and finally by quality.
 */
using System.Collections;
using System.Collections.Generic;

public class PackageVo : IComparer<PackageVo>
{
	public int resId;
	public int count;
	public int price;
	public int status;
	public List<int> resid = new List<int>();
	public int value;    //神将， 金币。。。
	public int type; //类型
	
	public int Compare(PackageVo x, PackageVo y)
	{
		int xcType=int.Parse(BaseData.GetInst().GetPropData (x.resId)["cType"].ToString());
			int ycType=int.Parse(BaseData.GetInst().GetPropData (y.resId)["cType"].ToString());
			
		if(xcType<ycType){
			return 1;
		}else if(xcType>ycType){
			return -1;
		}else{
			
			// Two gold items sort by resId, higher first; equal resIds fall through to quality.
			if(xcType==(int)PropType.Gold&&ycType==(int)PropType.Gold){
				if(x.resId<y.resId){
					return 1;
				}else if(x.resId>y.resId){
					return -1;
				}
			}else if(
			xcType==(int)PropType.Fragment&&ycType==(int)PropType.Fragment||
			xcType==(int)PropType.equip&&ycType==(int)PropType.equip){
						// Two fragments, or two equipment items, sort by their prop collection
						// value, higher first; equal values fall through to quality.
						if (int.Parse(BaseData.GetInst().GetPropData (x.resId)["collection"].ToString()) < int.Parse(BaseData.GetInst().GetPropData (y.resId)["collection"].ToString()))
						return 1;
						else if (int.Parse(BaseData.GetInst().GetPropData (x.resId)["collection"].ToString()) > int.Parse(BaseData.GetInst().GetPropData (y.resId)["collection"].ToString()))
						return -1;
			}
			 // Last tie-break is quality ascending, so an item of quality 2 sorts before one of
			 // quality 5.
			 if (int.Parse(BaseData.GetInst().GetPropData (x.resId)["quality"].ToString()) > int.Parse(BaseData.GetInst().GetPropData (y.resId)["quality"].ToString()))
			{
				return 1;
			}
			else if (int.Parse(BaseData.GetInst().GetPropData (x.resId)["quality"].ToString()) < int.Parse(BaseData.GetInst().GetPropData (y.resId)["quality"].ToString()))
			{
				return -1; 
			}
			return 0;

		}
	}
}
