/*
 * Skill chip record that also holds its leftover chips. It sorts chips by the quality of the prop
 * their skillresid points to, lowest first, and breaks ties by that prop's name.
 */
using System.Collections;
using System.Collections.Generic;

public class SkillChipVo : IComparer<SkillChipVo>
{
	public int resId;
	public int count;
	public int skillresid;
	public int haveCompound;
	public int ownCount;
	public int worth;
	public List<SkillChipVo> residues = new List<SkillChipVo>();
	
	/// <summary>
	/// 比较函数 既排序
	/// </summary>
	public int Compare(SkillChipVo x, SkillChipVo y)
	{
		// Quality comes from the prop entry of skillresid, not of resId.
		int xQuality=int.Parse(BaseData.GetInst().GetPropData(x.skillresid)["quality"].ToString());
		int yQuality=int.Parse(BaseData.GetInst().GetPropData(y.skillresid)["quality"].ToString());
		if (xQuality > yQuality)
		{
			return 1;
		}
		else if (xQuality < yQuality)
		{
			return -1; 
		}
		else
		{
			string x_Name=BaseData.GetInst().GetPropData(x.skillresid)["name"].ToString();
			string y_Name=BaseData.GetInst().GetPropData(y.skillresid)["name"].ToString();
					if (x_Name.CompareTo (y_Name) == 1) {
					return 1;
				} else if (x_Name.CompareTo (y_Name) == -1) {
					return -1;
				}
			return 0;
		}
	}
}
