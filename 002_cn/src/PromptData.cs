    /// <summary>
    /// Prompt text row with an id, two description strings and a type.
    /// </summary>
    public struct PromptData : IDataInterface
    {
        //编号
        public int id;

        public string des;

        public string dess;

        public int type;
    }
