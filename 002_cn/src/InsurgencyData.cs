/// <summary>
/// Record with a level, a quality, one reward item and its count, card ids, a formation and a
/// background.
/// </summary>
public struct InsurgencyData : IDataInterface
{
        //编号
        public int id;

        public int lv;

        public int quality;

        public int obtainItem1;

        public int number1;

        public string cardIds;

        public int formation;

        public string Background;
}
