/// <summary>
/// Record keyed by id, with a level, quality and type, eight obtainItemN and numberN pairs matched
/// by index, and two prompt integers.
/// </summary>
public struct DragonNumberData :IDataInterface
{
        //编号
        public int id;

        public int lv;

        public int quality;

        public int type;

        public int obtainItem1;

        public int number1;

        public int obtainItem2;

        public int number2;

        public int obtainItem3;

        public int number3;

        public int obtainItem4;

        public int number4;

        public int obtainItem5;

        public int number5;

        public int obtainItem6;

        public int number6;

        public int obtainItem7;

        public int number7;

        public int obtainItem8;

        public int number8;

        public int prompt;

        public int prompt1;
}
