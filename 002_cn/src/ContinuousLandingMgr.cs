/*
 * Collects PackageVo entries in a private list: AddObtainPackage appends, GetObtainPackagelist
 * returns the live list, and Clear runs the base Clear before passing the list to
 * Utility.ClearList.
 */
using System.Collections.Generic;


    public class ContinuousLandingMgr : Manager<ContinuousLandingMgr>
    {


        private List<PackageVo> ObtainPackagelist = new List<PackageVo>();
        public ContinuousLandingMgr()
            : base()
        {

        }

        public void AddObtainPackage(PackageVo prop)
        {
            ObtainPackagelist.Add(prop);
        }

        public List<PackageVo> GetObtainPackagelist()
        {
            return ObtainPackagelist;
        }
        public override void Clear()
        {
            base.Clear();
            Utility.ClearList(ObtainPackagelist);
        }
    }
