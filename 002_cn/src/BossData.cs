/// <summary>
/// Boss record holding name, description, card and background strings, a type, a level and an
/// order. obtainItem0 is an integer, while obtainItem1 to obtainItem11 are strings. It also has a
/// card id list, a formation, gift ids, three gateway strings and a sex type.
/// </summary>
public struct BossData :IDataInterface
{
        //编号
        public int id;

        public string name;

        public string Des;

        public string cardID;

        public int type;

        public int Level;

        public string Background;

        public int order;

        public int obtainItem0;

        public string obtainItem1;

        public string obtainItem2;

        public string obtainItem3;

        public string obtainItem4;

        public string obtainItem5;

        public string obtainItem6;

        public string obtainItem7;

        public string obtainItem8;

        public string obtainItem9;

        public string obtainItem10;

        public string obtainItem11;

        public string cardIds;

        public int formation;

        public string giftItemIds;

        public string gateWay1;

        public string gateWay2;

        public string gateWay3;

        public int sexType;
}
