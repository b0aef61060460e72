/*
 * Skill instance record. Its copy constructor and its Copy method take every field except
 * attValue, and its comparer sorts skill lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class SkillVo : IComparer<SkillVo>
{
		public int instId;
		public int resId;
		public int followerId;
		public int pos;
		public int attValue;
		public int price;
		public int lv;
		public int exchangeid;
	
	public SkillVo(){}
	public SkillVo(SkillVo vo){
		// A null source leaves the new object with default field values.
		if(vo==null){
			return;
		}
				this.instId=vo.instId;
				this.resId=vo.resId;
				this.followerId=vo.followerId;
				this.pos=vo.pos;
				this.price=vo.price;
				this.lv=vo.lv;
				this.exchangeid=vo.exchangeid;
	}
	public void Copy(SkillVo vo){
		// A null source leaves this object unchanged.
		if(vo==null){
			return;
		}
		this.instId=vo.instId;
		this.resId=vo.resId;
		this.followerId=vo.followerId;
		this.pos=vo.pos;
		this.price=vo.price;
		this.lv=vo.lv;
		this.exchangeid=vo.exchangeid;
	}
	

	
	/// <summary>
	/// Skills with followerId 0 sort ahead of those with a nonzero followerId. Within each group,
	/// skills sort by the quality of the prop named by mix itemid, then by mix LV, then by mix
	/// name, each ascending.
	/// </summary>
	public int Compare(SkillVo x, SkillVo y){
					if(x.followerId!=0&&y.followerId==0){
						return 1;
					}else if(x.followerId==0&&y.followerId!=0){
						return -1;
					}
					int QualityX=int.Parse(BaseData.GetInst().GetMixData(x.resId)["itemid"].ToString());
					int QualityY=int.Parse(BaseData.GetInst().GetMixData(y.resId)["itemid"].ToString());
					// An itemid of 0 on either side is logged and makes the pair compare as equal.
					if(QualityX==0||QualityY==0){
						GDebug.Log5("Skill qualityX and qualityY:null!!!!!!!!!!!!!!!!");
						return 0;
					}
					if (int.Parse(BaseData.GetInst().GetPropData(QualityX)["quality"].ToString()) > int.Parse(BaseData.GetInst().GetPropData(QualityY)["quality"].ToString()))
					{
						return 1;
					}
					else if (int.Parse(BaseData.GetInst().GetPropData(QualityX)["quality"].ToString()) < int.Parse(BaseData.GetInst().GetPropData(QualityY)["quality"].ToString()))
					{
						return -1; 
					}	
					else{
							if (x == null || y == null)
							{
								GDebug.Log5("参数不能为空");
							}
							if(int.Parse(BaseData.GetInst().GetMixData(x.resId)["LV"].ToString())>int.Parse(BaseData.GetInst().GetMixData(y.resId)["LV"].ToString())){
								return 1;
							}else if(int.Parse(BaseData.GetInst().GetMixData(x.resId)["LV"].ToString())<int.Parse(BaseData.GetInst().GetMixData(y.resId)["LV"].ToString())){
								return -1;
							}
							string xName=BaseData.GetInst().GetMixData(x.resId)["name"].ToString();
					string yName=BaseData.GetInst().GetMixData(y.resId)["name"].ToString();
					if (xName.CompareTo (yName) == 1) {
						return 1;
					} else if (xName.CompareTo (yName) == -1) {
						return -1;
					}
							return 0;	
					}
	}
}
