/*
 * Builds the dialogue lines for a story ID from BaseData mix data and wraps each one in a
 * ToggleStorySo with its text, portrait ID and screen position.
 */
using System.Collections.Generic;
using System;
using System.Collections;

public class ToggleStoryMgr : Manager<ToggleStoryMgr>
{
    public ToggleStoryMgr() { }

    /// <summary>
    /// 获取一个指定的story列表
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public List<ToggleStorySo> GetStoryList(int id)
    {
        List<ToggleStorySo> list = new List<ToggleStorySo>();
        IDictionary objData = BaseData.GetInst().GetMixData(id);
        if (null == objData)
        {
            return list;
        }

        // Checks fixed slots 1 to 12. A dialogue of "0" marks an empty slot and is skipped, so the
        // list keeps slot order with the gaps closed.
        for (int i = 1; i <= 12; i++)
        {
            string strDialogue = objData["dialogue" + i].ToString();
            if (!strDialogue.Equals("0"))
            {
                int resID = int.Parse(objData["head" + i].ToString());
                // A head ID of 1 is swapped for the ResID of the first entry in LineUpMgr's list
                // 0.
                if (resID == 1)
                {
                    resID = Manager<LineUpMgr>.GetIns().GetList(0)[0].ResID;
                }
                int iPosition =  int.Parse(objData["positions" + i].ToString());
                ToggleStorySo soData = new ToggleStorySo(strDialogue,resID,iPosition);
                list.Add(soData);
            }
        }
        return list;
    }

    public override void Clear()
    {
        base.Clear();
    }
    /// <summary>
    /// Plain holder; its properties read and write the three fields set by the constructor.
    /// </summary>
    public class ToggleStorySo { 
        string strDialogue;
        int resID;
        int iPosition;

        public ToggleStorySo(string _strDialogue,int _resID,int _iPosition) {
            this.strDialogue = _strDialogue;
            this.resID = _resID;
            this.iPosition = _iPosition;
        } 

        public string Dialogue {
            get { return strDialogue; }
            set { strDialogue = value; }
        }

        public int ResID
        {
            get { return resID; }
            set { resID = value; }
        }

        public int Position
        {
            get { return iPosition; }
            set { iPosition = value; }
        }
 
    }
}
