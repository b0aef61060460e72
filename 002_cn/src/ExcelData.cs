/*
 * Loads 28 game data tables from the StreamingAssets folder into int-keyed dictionaries held by
 * one shared instance, and hands them to the rest of the program. Callers reach the instance
 * through GetInst. They must call InitContainer first, which sets the root path and creates the
 * empty dictionaries, and then LoadAllLocalData, which runs one Read method per table. Each Read
 * method points the shared OneSingleFileTransformClass reader at one table file and gets back rows
 * as string arrays keyed by a string row key. It parses each cell by its fixed position into a
 * struct and adds the struct under the parsed key unless that key is already present. The Get
 * methods at the end return either a whole dictionary or one entry by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Not a MonoBehaviour, and its constructor is public, so code can still create separate instances
/// with their own null, unloaded tables; only the instance from GetInst is shared.
/// </summary>
public class ExcelData
{
    /// <summary>
    /// Folder prefix for every table file, set once by InitContainer to the StreamingAssets path
    /// plus "/ExcelData/". Each Read method appends a bare table name such as "Boss", with no
    /// extension. Until InitContainer runs this is null, and concatenating a string with null
    /// yields just the table name.
    /// </summary>
    private string m_RootPath;
    /// <summary>
    /// Guards InitContainer so the dictionaries are created only once. Later calls return true
    /// without replacing them, so loaded rows are not wiped by a repeat call.
    /// </summary>
    private bool m_bInited;

    /// <summary>
    /// One dictionary per table, each keyed by the integer parsed from the row key the reader
    /// returns, not by the id cell. Each stays null until InitContainer runs and is filled only by
    /// its matching Read method.
    /// </summary>
    private Dictionary<int, ActivityData> m_ActivityData;
    /// <summary>
    /// The Get...Dic methods return these dictionary objects themselves, so a caller that adds or
    /// removes entries changes what every other caller sees. The Get...Data methods use the
    /// indexer, which throws KeyNotFoundException for a missing id and returns a copy of the struct
    /// value.
    /// </summary>
    private Dictionary<int, BossData> m_BossData;
    private Dictionary<int, ChipData> m_ChipData;
    private Dictionary<int, CompoundData> m_CompoundData;
    private Dictionary<int, ConsumerData> m_ConsumerData;
    private Dictionary<int, DragonNumberData> m_DragonNumberData;
    private Dictionary<int, FollowerData> m_FollowerData;
    private Dictionary<int, GamehelpData> m_GamehelpData;
    private Dictionary<int, InitialData> m_InitialData;
    private Dictionary<int, InsurgencyData> m_InsurgencyData;
    private Dictionary<int, LevelData> m_LevelData;
    private Dictionary<int, MonsterData> m_MonsterData;
    private Dictionary<int, NameData> m_NameData;
    private Dictionary<int, NewPlacementData> m_NewPlacementData;
    private Dictionary<int, PromptData> m_PromptData;
    private Dictionary<int, PropData> m_PropData;
    private Dictionary<int, RechargeData> m_RechargeData;
    private Dictionary<int, RegistrationData> m_RegistrationData;
    private Dictionary<int, RewardData> m_RewardData;
    private Dictionary<int, ShopData> m_ShopData;
    private Dictionary<int, SkillData> m_SkillData;
    private Dictionary<int, ToggleData> m_ToggleData;
    private Dictionary<int, ToggleChapterData> m_ToggleChapterData;
    private Dictionary<int, TreasureBData> m_TreasureBData;
    private Dictionary<int, UniqueSkillData> m_UniqueSkillData;
    private Dictionary<int, UpdateInfoData> m_UpdateInfoData;
    private Dictionary<int, VipData> m_VipData;
    private Dictionary<int, WorthData> m_WorthData;
    /// <summary>
    /// 构造函数
    /// </summary>
    public ExcelData()
    {

    }
    //获取当前实例；
    static  ExcelData inst = new ExcelData();
    /// <summary>
    /// Returns the instance made by the static field initializer, so every caller shares the same
    /// dictionaries. That instance exists before any call, but its tables are null until
    /// InitContainer runs and empty until LoadAllLocalData runs.
    /// </summary>
    public static ExcelData  GetInst()
    {
        return inst;

    }

    /// <summary>
    /// /初始化
    /// </summary>
    /// <returns></returns>
    public bool InitContainer()
    {
        // Repeat calls stop here and keep the existing dictionaries along with any rows already
        // loaded into them.
        if (m_bInited)
        {
            return true;
        }
        // The trailing slash matters because each Read method appends the table name directly,
        // e.g. streamingAssetsPath + "/ExcelData/" + "Skill".
        m_RootPath = Application.streamingAssetsPath + "/ExcelData/";

        // All 28 tables are created empty here. LoadAllLocalData depends on this, because each
        // Read method calls ContainsKey and Add on these fields, and a null field would throw as
        // soon as its table yields a usable row.
        m_ActivityData = new Dictionary<int, ActivityData>();
        m_BossData = new Dictionary<int, BossData>();
        m_ChipData = new Dictionary<int, ChipData>();
        m_CompoundData = new Dictionary<int, CompoundData>();
        m_ConsumerData = new Dictionary<int, ConsumerData>();
        m_DragonNumberData = new Dictionary<int, DragonNumberData>();
        m_FollowerData = new Dictionary<int, FollowerData>();
        m_GamehelpData = new Dictionary<int, GamehelpData>();
        m_InitialData = new Dictionary<int, InitialData>();
        m_InsurgencyData = new Dictionary<int, InsurgencyData>();
        m_LevelData = new Dictionary<int, LevelData>();
        m_MonsterData = new Dictionary<int, MonsterData>();
        m_NameData = new Dictionary<int, NameData>();
        m_NewPlacementData = new Dictionary<int, NewPlacementData>();
        m_PromptData = new Dictionary<int, PromptData>();
        m_PropData = new Dictionary<int, PropData>();
        m_RechargeData = new Dictionary<int, RechargeData>();
        m_RegistrationData = new Dictionary<int, RegistrationData>();
        m_RewardData = new Dictionary<int, RewardData>();
        m_ShopData = new Dictionary<int, ShopData>();
        m_SkillData = new Dictionary<int, SkillData>();
        m_ToggleData = new Dictionary<int, ToggleData>();
        m_ToggleChapterData = new Dictionary<int, ToggleChapterData>();
        m_TreasureBData = new Dictionary<int, TreasureBData>();
        m_UniqueSkillData = new Dictionary<int, UniqueSkillData>();
        m_UpdateInfoData = new Dictionary<int, UpdateInfoData>();
        m_VipData = new Dictionary<int, VipData>();
        m_WorthData = new Dictionary<int, WorthData>();

        // Marked only after every dictionary exists. Nothing in this method can report failure, so
        // it returns true on every path.
        m_bInited = true;
        return true;
    }

    //静态数据加载
    public void LoadAllLocalData()
    {
        // Tables load one after another in this fixed order. No Read method touches another
        // table's dictionary, so the order only decides which tables are already filled when a
        // parse exception escapes and ends the sequence. A second call adds nothing for keys
        // already present, so it does not refresh existing entries.
        ReadActivityData();
        ReadBossData();
        ReadChipData();
        ReadCompoundData();
        ReadConsumerData();
        ReadDragonNumberData();
        ReadFollowerData();
        ReadGamehelpData();
        ReadInitialData();
        ReadInsurgencyData();
        ReadLevelData();
        ReadMonsterData();
        ReadNameData();
        ReadNewPlacementData();
        ReadPromptData();
        ReadPropData();
        ReadRechargeData();
        ReadRegistrationData();
        ReadRewardData();
        ReadShopData();
        ReadSkillData();
        ReadToggleData();
        ReadToggleChapterData();
        ReadTreasureBData();
        ReadUniqueSkillData();
        ReadUpdateInfoData();
        ReadVipData();
        ReadWorthData();
	}

	/// <summary>
	/// Builds m_ActivityData from the Activity table and shows the pattern every Read method below
	/// follows: point the shared reader at the file, read all rows at once, parse each usable row
	/// by cell position, and add it under the row key. Rows need 14 cells (indices 0 to 13). Cells
	/// 11 and 12 stay raw strings and the rest go through int.Parse, so a blank or non-numeric cell
	/// throws FormatException and ends loading for this and all later tables.
	/// </summary>
	public void ReadActivityData()
    {
        // 加载<Activity>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Activity"))
        {
            // ReadAllFromDisk takes no path argument and is called on the same shared instance
            // right after SetupPath succeeds, so the two calls must stay paired and in this order.
            // When SetupPath returns false the whole table is skipped: its dictionary stays empty
            // and no error is raised.
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            // Reused for every row. It only carries the parsed row key from parsing to the
            // ContainsKey check.
            int key = 0;
            // This must be a struct for the code to compile, since it is filled field by field
            // without being created and is passed to Add only once every field is assigned. Add
            // therefore stores a copy, so reusing one local for all rows does not make entries
            // share data. A field added to the struct will not compile until it is assigned here.
            ActivityData ExcelData;

            // Iteration follows whatever order the returned dictionary yields, and that order
            // decides which row wins when two keys parse to the same int.
            foreach (string strIdx in dictionary.Keys)
            {
                // Writes every row key to the Unity console, one line per row. No other table in
                // this class logs its keys.
                Debug.Log("strIdx:" + strIdx);
                // Null rows and rows with zero or one cell are skipped silently. Any row that
                // passes this test must still have all 14 cells read below; a 5-cell row passes
                // here and then stops with IndexOutOfRangeException at index 5.
                if (dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                {
                        // The id field comes from cell 0, separately from the map key parsed from
                        // strIdx further down. If the two differ, the entry is still stored under
                        // the row key.
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
                        ExcelData.type = int.Parse(dictionary[strIdx][1]);
                        ExcelData.date = int.Parse(dictionary[strIdx][2]);
                        ExcelData.term = int.Parse(dictionary[strIdx][3]);
                        ExcelData.number = int.Parse(dictionary[strIdx][4]);
                        ExcelData.reward1 = int.Parse(dictionary[strIdx][5]);
                        ExcelData.number1 = int.Parse(dictionary[strIdx][6]);
                        ExcelData.reward2 = int.Parse(dictionary[strIdx][7]);
                        ExcelData.number2 = int.Parse(dictionary[strIdx][8]);
                        ExcelData.reward3 = int.Parse(dictionary[strIdx][9]);
                        ExcelData.number3 = int.Parse(dictionary[strIdx][10]);
                        // OnTime and EndTime keep the raw cell text. Nothing here interprets them
                        // as times.
                        ExcelData.OnTime = dictionary[strIdx][11];
                        ExcelData.EndTime = dictionary[strIdx][12];
                        ExcelData.date1 = int.Parse(dictionary[strIdx][13]);

                        // The map key is the reader's row key, not cell 0. int.Parse accepts
                        // surrounding whitespace, a leading sign and leading zeros, so the keys
                        // "7", " 7", "+7" and "07" all become 7.
                        key = int.Parse(strIdx);
                        // The first row wins: if two row keys parse to the same int, e.g. "7" then
                        // "07", the later row is dropped without notice.
                        if (!m_ActivityData.ContainsKey(key))
                        {
                            // Add throws ArgumentException on a repeated key, and the ContainsKey
                            // test above keeps that from happening.
                            m_ActivityData.Add(key, ExcelData);
                        }
                    
                }


            }
        }

    }

    /// <summary>
    /// Fills m_BossData. Rows need 27 cells (indices 0 to 26). Only id, type, Level, order,
    /// obtainItem0, formation and sexType (cells 0, 4, 5, 7, 8, 21 and 26) are parsed as int; every
    /// other cell stays a string.
    /// </summary>
    public void ReadBossData()
    {
        // 加载<Boss>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Boss"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            BossData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.name = dictionary[strIdx][1];
ExcelData.Des = dictionary[strIdx][2];
ExcelData.cardID = dictionary[strIdx][3];
ExcelData.type = int.Parse(dictionary[strIdx][4]);
ExcelData.Level = int.Parse(dictionary[strIdx][5]);
ExcelData.Background = dictionary[strIdx][6];
ExcelData.order = int.Parse(dictionary[strIdx][7]);
// obtainItem0 is numeric, while obtainItem1 to obtainItem11 in cells 9 to 19 stay raw strings, so
// any format inside those cells is left for the caller to read.
ExcelData.obtainItem0 = int.Parse(dictionary[strIdx][8]);
ExcelData.obtainItem1 = dictionary[strIdx][9];
ExcelData.obtainItem2 = dictionary[strIdx][10];
ExcelData.obtainItem3 = dictionary[strIdx][11];
ExcelData.obtainItem4 = dictionary[strIdx][12];
ExcelData.obtainItem5 = dictionary[strIdx][13];
ExcelData.obtainItem6 = dictionary[strIdx][14];
ExcelData.obtainItem7 = dictionary[strIdx][15];
ExcelData.obtainItem8 = dictionary[strIdx][16];
ExcelData.obtainItem9 = dictionary[strIdx][17];
ExcelData.obtainItem10 = dictionary[strIdx][18];
ExcelData.obtainItem11 = dictionary[strIdx][19];
// cardIds, giftItemIds and the three gateWay cells are kept whole. No splitting of their contents
// happens here.
ExcelData.cardIds = dictionary[strIdx][20];
ExcelData.formation = int.Parse(dictionary[strIdx][21]);
ExcelData.giftItemIds = dictionary[strIdx][22];
ExcelData.gateWay1 = dictionary[strIdx][23];
ExcelData.gateWay2 = dictionary[strIdx][24];
ExcelData.gateWay3 = dictionary[strIdx][25];
ExcelData.sexType = int.Parse(dictionary[strIdx][26]);

                    // Keyed the same way as every other table: by the integer from the row key,
                    // keeping the first row seen for each key.
                    key = int.Parse(strIdx);
                    if(!m_BossData.ContainsKey(key)){
                        m_BossData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_ChipData. Rows need 14 cells (indices 0 to 13), and every one is parsed as int.
    /// Cells 1 to 12 pair up as dataIdN then quantityIdN for N from 1 to 6, and cell 13 fills
    /// quantityId7.
    /// </summary>
    public void ReadChipData()
    {
        // 加载<Chip>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Chip"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            ChipData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.dataId1 = int.Parse(dictionary[strIdx][1]);
ExcelData.quantityId1 = int.Parse(dictionary[strIdx][2]);
ExcelData.dataId2 = int.Parse(dictionary[strIdx][3]);
ExcelData.quantityId2 = int.Parse(dictionary[strIdx][4]);
ExcelData.dataId3 = int.Parse(dictionary[strIdx][5]);
ExcelData.quantityId3 = int.Parse(dictionary[strIdx][6]);
ExcelData.dataId4 = int.Parse(dictionary[strIdx][7]);
ExcelData.quantityId4 = int.Parse(dictionary[strIdx][8]);
ExcelData.dataId5 = int.Parse(dictionary[strIdx][9]);
ExcelData.quantityId5 = int.Parse(dictionary[strIdx][10]);
ExcelData.dataId6 = int.Parse(dictionary[strIdx][11]);
ExcelData.quantityId6 = int.Parse(dictionary[strIdx][12]);
ExcelData.quantityId7 = int.Parse(dictionary[strIdx][13]);

                    key = int.Parse(strIdx);
                    if(!m_ChipData.ContainsKey(key)){
                        m_ChipData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_CompoundData. Rows need 16 cells (indices 0 to 15), all int. Cell 1 is lv and cell 2
    /// is quantityId1. From cell 3 on, the cells alternate dataIdN and quantityIdN for N from 2 to
    /// 7, e.g. cells 13 and 14 hold dataId7 and quantityId7, and cell 15 is goalId.
    /// </summary>
    public void ReadCompoundData()
    {
        // 加载<Compound>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Compound"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            CompoundData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.lv = int.Parse(dictionary[strIdx][1]);
ExcelData.quantityId1 = int.Parse(dictionary[strIdx][2]);
ExcelData.dataId2 = int.Parse(dictionary[strIdx][3]);
ExcelData.quantityId2 = int.Parse(dictionary[strIdx][4]);
ExcelData.dataId3 = int.Parse(dictionary[strIdx][5]);
ExcelData.quantityId3 = int.Parse(dictionary[strIdx][6]);
ExcelData.dataId4 = int.Parse(dictionary[strIdx][7]);
ExcelData.quantityId4 = int.Parse(dictionary[strIdx][8]);
ExcelData.dataId5 = int.Parse(dictionary[strIdx][9]);
ExcelData.quantityId5 = int.Parse(dictionary[strIdx][10]);
ExcelData.dataId6 = int.Parse(dictionary[strIdx][11]);
ExcelData.quantityId6 = int.Parse(dictionary[strIdx][12]);
ExcelData.dataId7 = int.Parse(dictionary[strIdx][13]);
ExcelData.quantityId7 = int.Parse(dictionary[strIdx][14]);
ExcelData.goalId = int.Parse(dictionary[strIdx][15]);

                    key = int.Parse(strIdx);
                    if(!m_CompoundData.ContainsKey(key)){
                        m_CompoundData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_ConsumerData. Rows need 12 cells (indices 0 to 11). Cells 0 to 8 are ints, with
    /// three item id and count pairs in cells 3 to 8. lasttime, ontime and endtime in cells 9 to 11
    /// stay raw strings.
    /// </summary>
    public void ReadConsumerData()
    {
        // 加载<Consumer>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Consumer"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            ConsumerData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.type = int.Parse(dictionary[strIdx][1]);
ExcelData.money = int.Parse(dictionary[strIdx][2]);
ExcelData.item1Id = int.Parse(dictionary[strIdx][3]);
ExcelData.number1 = int.Parse(dictionary[strIdx][4]);
ExcelData.item2Id = int.Parse(dictionary[strIdx][5]);
ExcelData.number2 = int.Parse(dictionary[strIdx][6]);
ExcelData.item3Id = int.Parse(dictionary[strIdx][7]);
ExcelData.number3 = int.Parse(dictionary[strIdx][8]);
ExcelData.lasttime = dictionary[strIdx][9];
ExcelData.ontime = dictionary[strIdx][10];
ExcelData.endtime = dictionary[strIdx][11];

                    key = int.Parse(strIdx);
                    if(!m_ConsumerData.ContainsKey(key)){
                        m_ConsumerData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_DragonNumberData. Rows need 22 cells (indices 0 to 21), all int. After id, lv,
    /// quality and type, cells 4 to 19 form eight obtainItemN and numberN pairs, so pair N sits at
    /// cells 2N+2 and 2N+3, e.g. pair 8 at 18 and 19. prompt and prompt1 close the row.
    /// </summary>
    public void ReadDragonNumberData()
    {
        // 加载<DragonNumber>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "DragonNumber"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            DragonNumberData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.lv = int.Parse(dictionary[strIdx][1]);
ExcelData.quality = int.Parse(dictionary[strIdx][2]);
ExcelData.type = int.Parse(dictionary[strIdx][3]);
ExcelData.obtainItem1 = int.Parse(dictionary[strIdx][4]);
ExcelData.number1 = int.Parse(dictionary[strIdx][5]);
ExcelData.obtainItem2 = int.Parse(dictionary[strIdx][6]);
ExcelData.number2 = int.Parse(dictionary[strIdx][7]);
ExcelData.obtainItem3 = int.Parse(dictionary[strIdx][8]);
ExcelData.number3 = int.Parse(dictionary[strIdx][9]);
ExcelData.obtainItem4 = int.Parse(dictionary[strIdx][10]);
ExcelData.number4 = int.Parse(dictionary[strIdx][11]);
ExcelData.obtainItem5 = int.Parse(dictionary[strIdx][12]);
ExcelData.number5 = int.Parse(dictionary[strIdx][13]);
ExcelData.obtainItem6 = int.Parse(dictionary[strIdx][14]);
ExcelData.number6 = int.Parse(dictionary[strIdx][15]);
ExcelData.obtainItem7 = int.Parse(dictionary[strIdx][16]);
ExcelData.number7 = int.Parse(dictionary[strIdx][17]);
ExcelData.obtainItem8 = int.Parse(dictionary[strIdx][18]);
ExcelData.number8 = int.Parse(dictionary[strIdx][19]);
ExcelData.prompt = int.Parse(dictionary[strIdx][20]);
ExcelData.prompt1 = int.Parse(dictionary[strIdx][21]);

                    key = int.Parse(strIdx);
                    if(!m_DragonNumberData.ContainsKey(key)){
                        m_DragonNumberData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_FollowerData, the widest table here. Rows need 76 cells (indices 0 to 75). Cells 1,
    /// 3, 4, 5 and 7 stay strings, cells 71 to 74 are floats, and every other cell is an int.
    /// </summary>
    public void ReadFollowerData()
    {
        // 加载<Follower>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Follower"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            FollowerData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.name = dictionary[strIdx][1];
ExcelData.sexType = int.Parse(dictionary[strIdx][2]);
ExcelData.cardID = dictionary[strIdx][3];
ExcelData.headID = dictionary[strIdx][4];
ExcelData.bustID = dictionary[strIdx][5];
ExcelData.religion = int.Parse(dictionary[strIdx][6]);
ExcelData.CEDes = dictionary[strIdx][7];
ExcelData.CEDuality = int.Parse(dictionary[strIdx][8]);
ExcelData.skillInitiative = int.Parse(dictionary[strIdx][9]);
ExcelData.effectID = int.Parse(dictionary[strIdx][10]);
ExcelData.forceValue = int.Parse(dictionary[strIdx][11]);
ExcelData.intellectValue = int.Parse(dictionary[strIdx][12]);
ExcelData.hpValue = int.Parse(dictionary[strIdx][13]);
ExcelData.defenseValue = int.Parse(dictionary[strIdx][14]);
ExcelData.summon = int.Parse(dictionary[strIdx][15]);
// Cells 16 to 48 form three groups of eleven cells, each a flyupSynthesis cell followed by ten
// flyup cells. So flyupSynthesis2 is at cell 27 and flyupSynthesis3 at cell 38, and in the first
// group flyupN sits at cell N+16, e.g. flyup10 at cell 26.
ExcelData.flyupSynthesis = int.Parse(dictionary[strIdx][16]);
ExcelData.flyup1 = int.Parse(dictionary[strIdx][17]);
ExcelData.flyup2 = int.Parse(dictionary[strIdx][18]);
ExcelData.flyup3 = int.Parse(dictionary[strIdx][19]);
ExcelData.flyup4 = int.Parse(dictionary[strIdx][20]);
ExcelData.flyup5 = int.Parse(dictionary[strIdx][21]);
ExcelData.flyup6 = int.Parse(dictionary[strIdx][22]);
ExcelData.flyup7 = int.Parse(dictionary[strIdx][23]);
ExcelData.flyup8 = int.Parse(dictionary[strIdx][24]);
ExcelData.flyup9 = int.Parse(dictionary[strIdx][25]);
ExcelData.flyup10 = int.Parse(dictionary[strIdx][26]);
ExcelData.flyupSynthesis2 = int.Parse(dictionary[strIdx][27]);
ExcelData.flyup11 = int.Parse(dictionary[strIdx][28]);
ExcelData.flyup12 = int.Parse(dictionary[strIdx][29]);
ExcelData.flyup13 = int.Parse(dictionary[strIdx][30]);
ExcelData.flyup14 = int.Parse(dictionary[strIdx][31]);
ExcelData.flyup15 = int.Parse(dictionary[strIdx][32]);
ExcelData.flyup16 = int.Parse(dictionary[strIdx][33]);
ExcelData.flyup17 = int.Parse(dictionary[strIdx][34]);
ExcelData.flyup18 = int.Parse(dictionary[strIdx][35]);
ExcelData.flyup19 = int.Parse(dictionary[strIdx][36]);
ExcelData.flyup20 = int.Parse(dictionary[strIdx][37]);
ExcelData.flyupSynthesis3 = int.Parse(dictionary[strIdx][38]);
ExcelData.flyup21 = int.Parse(dictionary[strIdx][39]);
ExcelData.flyup22 = int.Parse(dictionary[strIdx][40]);
ExcelData.flyup23 = int.Parse(dictionary[strIdx][41]);
ExcelData.flyup24 = int.Parse(dictionary[strIdx][42]);
ExcelData.flyup25 = int.Parse(dictionary[strIdx][43]);
ExcelData.flyup26 = int.Parse(dictionary[strIdx][44]);
ExcelData.flyup27 = int.Parse(dictionary[strIdx][45]);
ExcelData.flyup28 = int.Parse(dictionary[strIdx][46]);
ExcelData.flyup29 = int.Parse(dictionary[strIdx][47]);
ExcelData.flyup30 = int.Parse(dictionary[strIdx][48]);
// achievement1 to achievement8 fill cells 49 to 56 in order, then collection comes at 57 and three
// choose and pick pairs at 58 to 63.
ExcelData.achievement1 = int.Parse(dictionary[strIdx][49]);
ExcelData.achievement2 = int.Parse(dictionary[strIdx][50]);
ExcelData.achievement3 = int.Parse(dictionary[strIdx][51]);
ExcelData.achievement4 = int.Parse(dictionary[strIdx][52]);
ExcelData.achievement5 = int.Parse(dictionary[strIdx][53]);
ExcelData.achievement6 = int.Parse(dictionary[strIdx][54]);
ExcelData.achievement7 = int.Parse(dictionary[strIdx][55]);
ExcelData.achievement8 = int.Parse(dictionary[strIdx][56]);
ExcelData.collection = int.Parse(dictionary[strIdx][57]);
ExcelData.choose1 = int.Parse(dictionary[strIdx][58]);
ExcelData.pick1 = int.Parse(dictionary[strIdx][59]);
ExcelData.choose2 = int.Parse(dictionary[strIdx][60]);
ExcelData.pick2 = int.Parse(dictionary[strIdx][61]);
ExcelData.choose3 = int.Parse(dictionary[strIdx][62]);
ExcelData.pick3 = int.Parse(dictionary[strIdx][63]);
// Three SynthesisN and NumberN pairs occupy cells 64 to 69, and Product is cell 70.
ExcelData.Synthesis1 = int.Parse(dictionary[strIdx][64]);
ExcelData.Number1 = int.Parse(dictionary[strIdx][65]);
ExcelData.Synthesis2 = int.Parse(dictionary[strIdx][66]);
ExcelData.Number2 = int.Parse(dictionary[strIdx][67]);
ExcelData.Synthesis3 = int.Parse(dictionary[strIdx][68]);
ExcelData.Number3 = int.Parse(dictionary[strIdx][69]);
ExcelData.Product = int.Parse(dictionary[strIdx][70]);
// float.Parse is given the invariant culture, so a cell such as "1.5" reads the same under every
// device culture. The same applies to every float column in this file.
ExcelData.forceGrowth = float.Parse(dictionary[strIdx][71], CultureInfo.InvariantCulture);
ExcelData.defGrowth = float.Parse(dictionary[strIdx][72], CultureInfo.InvariantCulture);
ExcelData.hpGrowth = float.Parse(dictionary[strIdx][73], CultureInfo.InvariantCulture);
ExcelData.intGrowth = float.Parse(dictionary[strIdx][74], CultureInfo.InvariantCulture);
// transid at cell 75 is the last cell read, which sets the 76-cell minimum for every row of this
// table.
ExcelData.transid = int.Parse(dictionary[strIdx][75]);

                    key = int.Parse(strIdx);
                    if(!m_FollowerData.ContainsKey(key)){
                        m_FollowerData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_GamehelpData. Rows need 10 cells (indices 0 to 9). name1, name2 and content2 in
    /// cells 4, 6 and 7 stay strings; the rest are ints, ending with interface1 and interface2.
    /// </summary>
    public void ReadGamehelpData()
    {
        // 加载<Gamehelp>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Gamehelp"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            GamehelpData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.lv = int.Parse(dictionary[strIdx][1]);
ExcelData.type = int.Parse(dictionary[strIdx][2]);
ExcelData.classify = int.Parse(dictionary[strIdx][3]);
ExcelData.name1 = dictionary[strIdx][4];
ExcelData.array = int.Parse(dictionary[strIdx][5]);
ExcelData.name2 = dictionary[strIdx][6];
ExcelData.content2 = dictionary[strIdx][7];
ExcelData.interface1 = int.Parse(dictionary[strIdx][8]);
ExcelData.interface2 = int.Parse(dictionary[strIdx][9]);

                    key = int.Parse(strIdx);
                    if(!m_GamehelpData.ContainsKey(key)){
                        m_GamehelpData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_InitialData. Rows need 37 cells (indices 0 to 36). soul1 to soul3 in cells 9 to 11
    /// stay strings and every other cell read is an int.
    /// </summary>
    public void ReadInitialData()
    {
        // 加载<Initial>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Initial"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            InitialData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.lv = int.Parse(dictionary[strIdx][1]);
ExcelData.fight = int.Parse(dictionary[strIdx][2]);
// fight at cell 2 is followed directly by physical at cell 4. Cell 3 is passed over, so it may
// hold anything, even text.
ExcelData.physical = int.Parse(dictionary[strIdx][4]);
ExcelData.maxPhysical = int.Parse(dictionary[strIdx][5]);
ExcelData.gold = int.Parse(dictionary[strIdx][6]);
ExcelData.silver = int.Parse(dictionary[strIdx][7]);
ExcelData.luck = int.Parse(dictionary[strIdx][8]);
ExcelData.soul1 = dictionary[strIdx][9];
ExcelData.soul2 = dictionary[strIdx][10];
ExcelData.soul3 = dictionary[strIdx][11];
// The three count cells 12 to 14 follow the three soul strings in the same order.
ExcelData.soulCount1 = int.Parse(dictionary[strIdx][12]);
ExcelData.soulCount2 = int.Parse(dictionary[strIdx][13]);
ExcelData.sounCount3 = int.Parse(dictionary[strIdx][14]);
// Cells 15 to 36 hold eleven PropsN and NumberN pairs, with pair N at cells 2N+13 and 2N+14, e.g.
// pair 11 at 35 and 36.
ExcelData.Props1 = int.Parse(dictionary[strIdx][15]);
ExcelData.Number1 = int.Parse(dictionary[strIdx][16]);
ExcelData.Props2 = int.Parse(dictionary[strIdx][17]);
ExcelData.Number2 = int.Parse(dictionary[strIdx][18]);
ExcelData.Props3 = int.Parse(dictionary[strIdx][19]);
ExcelData.Number3 = int.Parse(dictionary[strIdx][20]);
ExcelData.Props4 = int.Parse(dictionary[strIdx][21]);
ExcelData.Number4 = int.Parse(dictionary[strIdx][22]);
ExcelData.Props5 = int.Parse(dictionary[strIdx][23]);
ExcelData.Number5 = int.Parse(dictionary[strIdx][24]);
ExcelData.Props6 = int.Parse(dictionary[strIdx][25]);
ExcelData.Number6 = int.Parse(dictionary[strIdx][26]);
ExcelData.Props7 = int.Parse(dictionary[strIdx][27]);
ExcelData.Number7 = int.Parse(dictionary[strIdx][28]);
ExcelData.Props8 = int.Parse(dictionary[strIdx][29]);
ExcelData.Number8 = int.Parse(dictionary[strIdx][30]);
ExcelData.Props9 = int.Parse(dictionary[strIdx][31]);
ExcelData.Number9 = int.Parse(dictionary[strIdx][32]);
ExcelData.Props10 = int.Parse(dictionary[strIdx][33]);
ExcelData.Number10 = int.Parse(dictionary[strIdx][34]);
ExcelData.Props11 = int.Parse(dictionary[strIdx][35]);
ExcelData.Number11 = int.Parse(dictionary[strIdx][36]);

                    key = int.Parse(strIdx);
                    if(!m_InitialData.ContainsKey(key)){
                        m_InitialData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_InsurgencyData. Rows need 8 cells (indices 0 to 7). cardIds and Background in cells
    /// 5 and 7 stay strings; the other six cells are ints.
    /// </summary>
    public void ReadInsurgencyData()
    {
        // 加载<Insurgency>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Insurgency"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            InsurgencyData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.lv = int.Parse(dictionary[strIdx][1]);
ExcelData.quality = int.Parse(dictionary[strIdx][2]);
ExcelData.obtainItem1 = int.Parse(dictionary[strIdx][3]);
ExcelData.number1 = int.Parse(dictionary[strIdx][4]);
ExcelData.cardIds = dictionary[strIdx][5];
ExcelData.formation = int.Parse(dictionary[strIdx][6]);
ExcelData.Background = dictionary[strIdx][7];

                    key = int.Parse(strIdx);
                    if(!m_InsurgencyData.ContainsKey(key)){
                        m_InsurgencyData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_LevelData. Rows need 28 cells (indices 0 to 27). quality, position and LV in cells 4
    /// to 6 are kept as strings; every other cell is an int, ending with six status cells at 22 to
    /// 27.
    /// </summary>
    public void ReadLevelData()
    {
        // 加载<Level>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Level"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            LevelData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.cost1 = int.Parse(dictionary[strIdx][1]);
ExcelData.cost2 = int.Parse(dictionary[strIdx][2]);
ExcelData.cost3 = int.Parse(dictionary[strIdx][3]);
ExcelData.quality = dictionary[strIdx][4];
ExcelData.position = dictionary[strIdx][5];
ExcelData.LV = dictionary[strIdx][6];
ExcelData.status = int.Parse(dictionary[strIdx][7]);
ExcelData.max = int.Parse(dictionary[strIdx][8]);
ExcelData.reply = int.Parse(dictionary[strIdx][9]);
// PlayerExp at cell 10 is followed by the five colour-named Exp cells at 11 to 15, in the order
// White, Green, Blue, Purple, Orange.
ExcelData.PlayerExp = int.Parse(dictionary[strIdx][10]);
ExcelData.WhiteExp = int.Parse(dictionary[strIdx][11]);
ExcelData.GreenExp = int.Parse(dictionary[strIdx][12]);
ExcelData.BlueExp = int.Parse(dictionary[strIdx][13]);
ExcelData.PurpleExp = int.Parse(dictionary[strIdx][14]);
ExcelData.OrangeExp = int.Parse(dictionary[strIdx][15]);
ExcelData.item = int.Parse(dictionary[strIdx][16]);
ExcelData.Num1 = int.Parse(dictionary[strIdx][17]);
ExcelData.Num2 = int.Parse(dictionary[strIdx][18]);
ExcelData.Recuperate = int.Parse(dictionary[strIdx][19]);
ExcelData.SpendIngot = int.Parse(dictionary[strIdx][20]);
ExcelData.Hurdles = int.Parse(dictionary[strIdx][21]);
ExcelData.Playerstatus = int.Parse(dictionary[strIdx][22]);
ExcelData.Breakstatus = int.Parse(dictionary[strIdx][23]);
ExcelData.Equipstatus = int.Parse(dictionary[strIdx][24]);
ExcelData.Strengstatus = int.Parse(dictionary[strIdx][25]);
ExcelData.Mosaicstatus = int.Parse(dictionary[strIdx][26]);
ExcelData.Skillstatus = int.Parse(dictionary[strIdx][27]);

                    key = int.Parse(strIdx);
                    if(!m_LevelData.ContainsKey(key)){
                        m_LevelData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Reads the Monster table. Rows need at least 28 cells (indices 0 to 27). Stats in cells 9 to
    /// 19 and 21 are floats parsed with the invariant culture.
    /// </summary>
    public void ReadMonsterData()
    {
        // 加载<Monster>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Monster"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            MonsterData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        // Cells 2, 4, 5 and 6 stay strings. The remaining cells from 0 to 8, and
                        // cells 22 to 27, are ints.
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.Lv = int.Parse(dictionary[strIdx][1]);
ExcelData.name = dictionary[strIdx][2];
ExcelData.sexType = int.Parse(dictionary[strIdx][3]);
ExcelData.cardID = dictionary[strIdx][4];
ExcelData.headID = dictionary[strIdx][5];
ExcelData.bustID = dictionary[strIdx][6];
ExcelData.effectID = int.Parse(dictionary[strIdx][7]);
ExcelData.quality = int.Parse(dictionary[strIdx][8]);
ExcelData.attack = float.Parse(dictionary[strIdx][9], CultureInfo.InvariantCulture);
ExcelData.defense = float.Parse(dictionary[strIdx][10], CultureInfo.InvariantCulture);
ExcelData.hp = float.Parse(dictionary[strIdx][11], CultureInfo.InvariantCulture);
ExcelData.quick = float.Parse(dictionary[strIdx][12], CultureInfo.InvariantCulture);
ExcelData.Hit = float.Parse(dictionary[strIdx][13], CultureInfo.InvariantCulture);
ExcelData.miss = float.Parse(dictionary[strIdx][14], CultureInfo.InvariantCulture);
ExcelData.critOdds = float.Parse(dictionary[strIdx][15], CultureInfo.InvariantCulture);
ExcelData.crit = float.Parse(dictionary[strIdx][16], CultureInfo.InvariantCulture);
ExcelData.Riot = float.Parse(dictionary[strIdx][17], CultureInfo.InvariantCulture);
ExcelData.damageReduction = float.Parse(dictionary[strIdx][18], CultureInfo.InvariantCulture);
ExcelData.Ignore = float.Parse(dictionary[strIdx][19], CultureInfo.InvariantCulture);
// Ignore at cell 19 is followed by linkage at cell 21, so cell 20 is never read and may hold
// anything.
ExcelData.linkage = float.Parse(dictionary[strIdx][21], CultureInfo.InvariantCulture);
ExcelData.martial1 = int.Parse(dictionary[strIdx][22]);
ExcelData.martial2 = int.Parse(dictionary[strIdx][23]);
ExcelData.martial3 = int.Parse(dictionary[strIdx][24]);
ExcelData.martial4 = int.Parse(dictionary[strIdx][25]);
ExcelData.status = int.Parse(dictionary[strIdx][26]);
ExcelData.religion = int.Parse(dictionary[strIdx][27]);

                    key = int.Parse(strIdx);
                    if(!m_MonsterData.ContainsKey(key)){
                        m_MonsterData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_NameData. Rows need 5 cells (indices 0 to 4). Only id is parsed; before, middle,
    /// after and last keep the raw cell text.
    /// </summary>
    public void ReadNameData()
    {
        // 加载<Name>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Name"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            NameData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.before = dictionary[strIdx][1];
ExcelData.middle = dictionary[strIdx][2];
ExcelData.after = dictionary[strIdx][3];
ExcelData.last = dictionary[strIdx][4];

                    key = int.Parse(strIdx);
                    if(!m_NameData.ContainsKey(key)){
                        m_NameData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_NewPlacementData. Rows need 27 cells (indices 0 to 26). Cells 10, 13 to 15, 17, 18,
    /// 23 and 24 stay strings, the last two cells are floats, and the rest are ints.
    /// </summary>
    public void ReadNewPlacementData()
    {
        // 加载<NewPlacement>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "NewPlacement"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            NewPlacementData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.partitioning = int.Parse(dictionary[strIdx][1]);
ExcelData.classify = int.Parse(dictionary[strIdx][2]);
ExcelData.priority = int.Parse(dictionary[strIdx][3]);
ExcelData.type = int.Parse(dictionary[strIdx][4]);
ExcelData.terms1 = int.Parse(dictionary[strIdx][5]);
ExcelData.terms2 = int.Parse(dictionary[strIdx][6]);
ExcelData.record = int.Parse(dictionary[strIdx][7]);
ExcelData.step = int.Parse(dictionary[strIdx][8]);
ExcelData.dialogue = int.Parse(dictionary[strIdx][9]);
ExcelData.des = dictionary[strIdx][10];
ExcelData.direction = int.Parse(dictionary[strIdx][11]);
ExcelData.effects = int.Parse(dictionary[strIdx][12]);
ExcelData.interface1 = dictionary[strIdx][13];
ExcelData.hide = dictionary[strIdx][14];
ExcelData.button1 = dictionary[strIdx][15];
ExcelData.uitype = int.Parse(dictionary[strIdx][16]);
ExcelData.buttonname = dictionary[strIdx][17];
ExcelData.table = dictionary[strIdx][18];
ExcelData.childindex = int.Parse(dictionary[strIdx][19]);
// contentposx and contentposy go through int.Parse, so a cell such as "12.5" throws
// FormatException rather than being rounded.
ExcelData.contentposx = int.Parse(dictionary[strIdx][20]);
ExcelData.contentposy = int.Parse(dictionary[strIdx][21]);
ExcelData.istab = int.Parse(dictionary[strIdx][22]);
ExcelData.btnfxname = dictionary[strIdx][23];
// delaytime keeps the raw cell text. Only cells 25 and 26 become floats.
ExcelData.delaytime = dictionary[strIdx][24];
ExcelData.btnfxname_multiple_x = float.Parse(dictionary[strIdx][25], CultureInfo.InvariantCulture);
ExcelData.btnfxname_multiple_y = float.Parse(dictionary[strIdx][26], CultureInfo.InvariantCulture);

                    key = int.Parse(strIdx);
                    if(!m_NewPlacementData.ContainsKey(key)){
                        m_NewPlacementData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_PromptData. Rows need 4 cells (indices 0 to 3): an int id, two raw text cells, and
    /// an int type.
    /// </summary>
    public void ReadPromptData()
    {
        // 加载<Prompt>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Prompt"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            PromptData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.des = dictionary[strIdx][1];
ExcelData.dess = dictionary[strIdx][2];
ExcelData.type = int.Parse(dictionary[strIdx][3]);

                    key = int.Parse(strIdx);
                    if(!m_PromptData.ContainsKey(key)){
                        m_PromptData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_PropData. Rows need 25 cells (indices 0 to 24). Cells 1, 2, 3, 7, 8 and 9 stay
    /// strings, isBind at 7 included; the rest are ints.
    /// </summary>
    public void ReadPropData()
    {
        // 加载<Prop>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Prop"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            PropData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.SmallIconId = dictionary[strIdx][1];
ExcelData.largeIconsId = dictionary[strIdx][2];
ExcelData.name = dictionary[strIdx][3];
ExcelData.quality = int.Parse(dictionary[strIdx][4]);
ExcelData.cType = int.Parse(dictionary[strIdx][5]);
ExcelData.uLevel = int.Parse(dictionary[strIdx][6]);
ExcelData.isBind = dictionary[strIdx][7];
ExcelData.des = dictionary[strIdx][8];
ExcelData.gateWay = dictionary[strIdx][9];
ExcelData.price = int.Parse(dictionary[strIdx][10]);
ExcelData.auctionPrice = int.Parse(dictionary[strIdx][11]);
ExcelData.collection = int.Parse(dictionary[strIdx][12]);
// Each PropertyN takes three cells: the property, its value and its using cell. Property1 and
// Property2 sit at 13 to 18, but Property3 sits at 21 to 23, after itemid and appear at 19 and 20.
ExcelData.Property1 = int.Parse(dictionary[strIdx][13]);
ExcelData.Property1value = int.Parse(dictionary[strIdx][14]);
ExcelData.Property1using = int.Parse(dictionary[strIdx][15]);
ExcelData.Property2 = int.Parse(dictionary[strIdx][16]);
ExcelData.Property2value = int.Parse(dictionary[strIdx][17]);
ExcelData.Property2using = int.Parse(dictionary[strIdx][18]);
ExcelData.itemid = int.Parse(dictionary[strIdx][19]);
ExcelData.appear = int.Parse(dictionary[strIdx][20]);
ExcelData.Property3 = int.Parse(dictionary[strIdx][21]);
ExcelData.Property3value = int.Parse(dictionary[strIdx][22]);
ExcelData.Property3using = int.Parse(dictionary[strIdx][23]);
ExcelData.Concisely = int.Parse(dictionary[strIdx][24]);

                    key = int.Parse(strIdx);
                    if(!m_PropData.ContainsKey(key)){
                        m_PropData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_RechargeData. Rows need 45 cells (indices 0 to 44). Cells 3, 4, 5, 7, 10, 13, 16 and
    /// 22 stay strings and all others go through int.Parse. This includes item5Name at cell 19,
    /// which must therefore hold a number, while item1Name to item4Name are kept as text.
    /// </summary>
    public void ReadRechargeData()
    {
        // 加载<Recharge>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Recharge"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            RechargeData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.Ingot = int.Parse(dictionary[strIdx][1]);
ExcelData.type = int.Parse(dictionary[strIdx][2]);
ExcelData.icon = dictionary[strIdx][3];
ExcelData.Background = dictionary[strIdx][4];
ExcelData.text = dictionary[strIdx][5];
ExcelData.vip = int.Parse(dictionary[strIdx][6]);
// Items 1 to 5 each take three cells (name, id and count) starting at cell 7, so item N begins at
// cell 3N+4, e.g. item 5 at cells 19 to 21.
ExcelData.item1Name = dictionary[strIdx][7];
ExcelData.item1Id = int.Parse(dictionary[strIdx][8]);
ExcelData.item1Num = int.Parse(dictionary[strIdx][9]);
ExcelData.item2Name = dictionary[strIdx][10];
ExcelData.item2Id = int.Parse(dictionary[strIdx][11]);
ExcelData.item2Num = int.Parse(dictionary[strIdx][12]);
ExcelData.item3Name = dictionary[strIdx][13];
ExcelData.item3Id = int.Parse(dictionary[strIdx][14]);
ExcelData.item3Num = int.Parse(dictionary[strIdx][15]);
ExcelData.item4Name = dictionary[strIdx][16];
ExcelData.item4Id = int.Parse(dictionary[strIdx][17]);
ExcelData.item4Num = int.Parse(dictionary[strIdx][18]);
ExcelData.item5Name = int.Parse(dictionary[strIdx][19]);
ExcelData.item5Id = int.Parse(dictionary[strIdx][20]);
ExcelData.item5Num = int.Parse(dictionary[strIdx][21]);
ExcelData.function = dictionary[strIdx][22];
ExcelData.status = int.Parse(dictionary[strIdx][23]);
// Seven rechargeN, receiveN and rewardN triples fill cells 24 to 44, with triple N starting at
// cell 3N+21, e.g. triple 7 at 42 to 44.
ExcelData.recharge1 = int.Parse(dictionary[strIdx][24]);
ExcelData.receive1 = int.Parse(dictionary[strIdx][25]);
ExcelData.reward1 = int.Parse(dictionary[strIdx][26]);
ExcelData.recharge2 = int.Parse(dictionary[strIdx][27]);
ExcelData.receive2 = int.Parse(dictionary[strIdx][28]);
ExcelData.reward2 = int.Parse(dictionary[strIdx][29]);
ExcelData.recharge3 = int.Parse(dictionary[strIdx][30]);
ExcelData.receive3 = int.Parse(dictionary[strIdx][31]);
ExcelData.reward3 = int.Parse(dictionary[strIdx][32]);
ExcelData.recharge4 = int.Parse(dictionary[strIdx][33]);
ExcelData.receive4 = int.Parse(dictionary[strIdx][34]);
ExcelData.reward4 = int.Parse(dictionary[strIdx][35]);
ExcelData.recharge5 = int.Parse(dictionary[strIdx][36]);
ExcelData.receive5 = int.Parse(dictionary[strIdx][37]);
ExcelData.reward5 = int.Parse(dictionary[strIdx][38]);
ExcelData.recharge6 = int.Parse(dictionary[strIdx][39]);
ExcelData.receive6 = int.Parse(dictionary[strIdx][40]);
ExcelData.reward6 = int.Parse(dictionary[strIdx][41]);
ExcelData.recharge7 = int.Parse(dictionary[strIdx][42]);
ExcelData.receive7 = int.Parse(dictionary[strIdx][43]);
ExcelData.reward7 = int.Parse(dictionary[strIdx][44]);

                    key = int.Parse(strIdx);
                    if(!m_RechargeData.ContainsKey(key)){
                        m_RechargeData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_RegistrationData. Rows need 5 cells (indices 0 to 4), and all are parsed as int,
    /// Retroactivename included.
    /// </summary>
    public void ReadRegistrationData()
    {
        // 加载<Registration>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Registration"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            RegistrationData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.vip = int.Parse(dictionary[strIdx][1]);
ExcelData.item1Id = int.Parse(dictionary[strIdx][2]);
ExcelData.number1 = int.Parse(dictionary[strIdx][3]);
ExcelData.Retroactivename = int.Parse(dictionary[strIdx][4]);

                    key = int.Parse(strIdx);
                    if(!m_RegistrationData.ContainsKey(key)){
                        m_RegistrationData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_RewardData. Rows need 5 cells (indices 0 to 4), and all are ints.
    /// </summary>
    public void ReadRewardData()
    {
        // 加载<Reward>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Reward"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            RewardData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.lv = int.Parse(dictionary[strIdx][1]);
ExcelData.Ingot = int.Parse(dictionary[strIdx][2]);
ExcelData.vip = int.Parse(dictionary[strIdx][3]);
ExcelData.Demand = int.Parse(dictionary[strIdx][4]);

                    key = int.Parse(strIdx);
                    if(!m_RewardData.ContainsKey(key)){
                        m_RewardData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_ShopData. Rows need 8 cells (indices 0 to 7). name and des in cells 2 and 3 stay
    /// strings; the other six cells are ints.
    /// </summary>
    public void ReadShopData()
    {
        // 加载<Shop>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Shop"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            ShopData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.type = int.Parse(dictionary[strIdx][1]);
ExcelData.name = dictionary[strIdx][2];
ExcelData.des = dictionary[strIdx][3];
ExcelData.price = int.Parse(dictionary[strIdx][4]);
ExcelData.status = int.Parse(dictionary[strIdx][5]);
ExcelData.value = int.Parse(dictionary[strIdx][6]);
ExcelData.vip = int.Parse(dictionary[strIdx][7]);

                    key = int.Parse(strIdx);
                    if(!m_ShopData.ContainsKey(key)){
                        m_ShopData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_SkillData. Rows need 34 cells (indices 0 to 33). Cell 12 is never read, so
    /// skillType, skillclass and skillshow at 9 to 11 are followed directly by the term cells at 13
    /// to 15.
    /// </summary>
    public void ReadSkillData()
    {
        // 加载<Skill>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Skill"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            SkillData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.name = dictionary[strIdx][1];
ExcelData.LV = int.Parse(dictionary[strIdx][2]);
ExcelData.description = dictionary[strIdx][3];
// m_atk1, FontID and the three termNId cells stay raw strings. Before cell 16 the ints are id, LV,
// distance, itemid, nextid and cells 9 to 11.
ExcelData.m_atk1 = dictionary[strIdx][4];
ExcelData.distance = int.Parse(dictionary[strIdx][5]);
ExcelData.itemid = int.Parse(dictionary[strIdx][6]);
ExcelData.nextid = int.Parse(dictionary[strIdx][7]);
ExcelData.FontID = dictionary[strIdx][8];
ExcelData.skillType = int.Parse(dictionary[strIdx][9]);
ExcelData.skillclass = int.Parse(dictionary[strIdx][10]);
ExcelData.skillshow = int.Parse(dictionary[strIdx][11]);
ExcelData.term1Id = dictionary[strIdx][13];
ExcelData.term2Id = dictionary[strIdx][14];
ExcelData.term3Id = dictionary[strIdx][15];
// Trigger and skilltime (cell 22) are floats parsed with the invariant culture. The
// animation-related columns from cell 21 on stay as raw strings.
ExcelData.Trigger = float.Parse(dictionary[strIdx][16], CultureInfo.InvariantCulture);
ExcelData.skillType2 = int.Parse(dictionary[strIdx][17]);
ExcelData.m_atk2 = dictionary[strIdx][18];
// skillType2, skilltext and skillAoe at cells 17, 19 and 20 are the last int cells in the row;
// m_atk2 at cell 18 is text.
ExcelData.skilltext = int.Parse(dictionary[strIdx][19]);
ExcelData.skillAoe = int.Parse(dictionary[strIdx][20]);
ExcelData.skillMove = dictionary[strIdx][21];
ExcelData.skilltime = float.Parse(dictionary[strIdx][22], CultureInfo.InvariantCulture);
ExcelData.skillName = dictionary[strIdx][23];
ExcelData.skillChild = dictionary[strIdx][24];
ExcelData.skillChildType_0 = dictionary[strIdx][25];
ExcelData.skillChildType_1 = dictionary[strIdx][26];
ExcelData.skillChildType_2 = dictionary[strIdx][27];
ExcelData.skillSpeen = dictionary[strIdx][28];
ExcelData.skillRota = dictionary[strIdx][29];
ExcelData.skillRotaParticle = dictionary[strIdx][30];
ExcelData.skillPlayTwo = dictionary[strIdx][31];
ExcelData.skillPos = dictionary[strIdx][32];
ExcelData.skillTweenType = dictionary[strIdx][33];

                    key = int.Parse(strIdx);
                    if(!m_SkillData.ContainsKey(key)){
                        m_SkillData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_ToggleData. Rows need 54 cells (indices 0 to 53). name, Des, Background, the three
    /// cardIds cells and giftItemIds (cells 1, 2, 8, 44 to 46 and 51) stay strings, and all other
    /// cells are ints.
    /// </summary>
    public void ReadToggleData()
    {
        // 加载<Toggle>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Toggle"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            ToggleData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.name = dictionary[strIdx][1];
ExcelData.Des = dictionary[strIdx][2];
ExcelData.MonsterID = int.Parse(dictionary[strIdx][3]);
ExcelData.physicaldemands = int.Parse(dictionary[strIdx][4]);
ExcelData.frequency = int.Parse(dictionary[strIdx][5]);
ExcelData.Level = int.Parse(dictionary[strIdx][6]);
ExcelData.parentCrossing = int.Parse(dictionary[strIdx][7]);
ExcelData.Background = dictionary[strIdx][8];
ExcelData.order = int.Parse(dictionary[strIdx][9]);
ExcelData.isElite = int.Parse(dictionary[strIdx][10]);
// Cells 11 to 43 hold eleven drop triples of item, count and rate, with triple N starting at cell
// 3N+8, e.g. triple 11 at 41 to 43. The item fields of triples 4 and 5 are obtainItem42 and
// obtainItem52.
ExcelData.obtainItem1 = int.Parse(dictionary[strIdx][11]);
ExcelData.item1Num = int.Parse(dictionary[strIdx][12]);
ExcelData.item1Rate = int.Parse(dictionary[strIdx][13]);
ExcelData.obtainItem2 = int.Parse(dictionary[strIdx][14]);
ExcelData.item2Num = int.Parse(dictionary[strIdx][15]);
ExcelData.item2Rate = int.Parse(dictionary[strIdx][16]);
ExcelData.obtainItem3 = int.Parse(dictionary[strIdx][17]);
ExcelData.item3Num = int.Parse(dictionary[strIdx][18]);
ExcelData.item3Rate = int.Parse(dictionary[strIdx][19]);
ExcelData.obtainItem42 = int.Parse(dictionary[strIdx][20]);
ExcelData.item4Num = int.Parse(dictionary[strIdx][21]);
ExcelData.item4Rate = int.Parse(dictionary[strIdx][22]);
ExcelData.obtainItem52 = int.Parse(dictionary[strIdx][23]);
ExcelData.item5Num = int.Parse(dictionary[strIdx][24]);
ExcelData.item5Rate = int.Parse(dictionary[strIdx][25]);
ExcelData.obtainItem6 = int.Parse(dictionary[strIdx][26]);
ExcelData.item6Num = int.Parse(dictionary[strIdx][27]);
ExcelData.item6Rate = int.Parse(dictionary[strIdx][28]);
ExcelData.obtainItem7 = int.Parse(dictionary[strIdx][29]);
ExcelData.item7Num = int.Parse(dictionary[strIdx][30]);
ExcelData.item7Rate = int.Parse(dictionary[strIdx][31]);
ExcelData.obtainItem8 = int.Parse(dictionary[strIdx][32]);
ExcelData.item8Num = int.Parse(dictionary[strIdx][33]);
ExcelData.item8Rate = int.Parse(dictionary[strIdx][34]);
ExcelData.obtainItem9 = int.Parse(dictionary[strIdx][35]);
ExcelData.item9Num = int.Parse(dictionary[strIdx][36]);
ExcelData.item9Rate = int.Parse(dictionary[strIdx][37]);
ExcelData.obtainItem10 = int.Parse(dictionary[strIdx][38]);
ExcelData.item10Num = int.Parse(dictionary[strIdx][39]);
ExcelData.item10Rate = int.Parse(dictionary[strIdx][40]);
ExcelData.obtainItem11 = int.Parse(dictionary[strIdx][41]);
ExcelData.item11Num = int.Parse(dictionary[strIdx][42]);
ExcelData.item11Rate = int.Parse(dictionary[strIdx][43]);
ExcelData.cardIds = dictionary[strIdx][44];
ExcelData.cardIds2 = dictionary[strIdx][45];
ExcelData.cardIds3 = dictionary[strIdx][46];
// formation, obtainMoney, EXP and FollowerEXP follow at cells 47 to 50, and fall and Dropmode at
// 52 and 53 are the last cells read.
ExcelData.formation = int.Parse(dictionary[strIdx][47]);
ExcelData.obtainMoney = int.Parse(dictionary[strIdx][48]);
ExcelData.EXP = int.Parse(dictionary[strIdx][49]);
ExcelData.FollowerEXP = int.Parse(dictionary[strIdx][50]);
ExcelData.giftItemIds = dictionary[strIdx][51];
ExcelData.fall = int.Parse(dictionary[strIdx][52]);
ExcelData.Dropmode = int.Parse(dictionary[strIdx][53]);

                    key = int.Parse(strIdx);
                    if(!m_ToggleData.ContainsKey(key)){
                        m_ToggleData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_ToggleChapterData. Rows need 47 cells (indices 0 to 46). Cells 3 to 38 are twelve
    /// head, positions and dialogue triples, with triple N starting at cell 3N. dialogue1 to
    /// dialogue10 stay strings, but dialogue11 and dialogue12 at cells 35 and 38 go through
    /// int.Parse and must be numeric.
    /// </summary>
    public void ReadToggleChapterData()
    {
        // 加载<ToggleChapter>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "ToggleChapter"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            ToggleChapterData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.name = dictionary[strIdx][1];
ExcelData.des = dictionary[strIdx][2];
ExcelData.head1 = int.Parse(dictionary[strIdx][3]);
ExcelData.positions1 = int.Parse(dictionary[strIdx][4]);
ExcelData.dialogue1 = dictionary[strIdx][5];
ExcelData.head2 = int.Parse(dictionary[strIdx][6]);
ExcelData.positions2 = int.Parse(dictionary[strIdx][7]);
ExcelData.dialogue2 = dictionary[strIdx][8];
ExcelData.head3 = int.Parse(dictionary[strIdx][9]);
ExcelData.positions3 = int.Parse(dictionary[strIdx][10]);
ExcelData.dialogue3 = dictionary[strIdx][11];
ExcelData.head4 = int.Parse(dictionary[strIdx][12]);
ExcelData.positions4 = int.Parse(dictionary[strIdx][13]);
ExcelData.dialogue4 = dictionary[strIdx][14];
ExcelData.head5 = int.Parse(dictionary[strIdx][15]);
ExcelData.positions5 = int.Parse(dictionary[strIdx][16]);
ExcelData.dialogue5 = dictionary[strIdx][17];
ExcelData.head6 = int.Parse(dictionary[strIdx][18]);
ExcelData.positions6 = int.Parse(dictionary[strIdx][19]);
ExcelData.dialogue6 = dictionary[strIdx][20];
ExcelData.head7 = int.Parse(dictionary[strIdx][21]);
ExcelData.positions7 = int.Parse(dictionary[strIdx][22]);
ExcelData.dialogue7 = dictionary[strIdx][23];
ExcelData.head8 = int.Parse(dictionary[strIdx][24]);
ExcelData.positions8 = int.Parse(dictionary[strIdx][25]);
ExcelData.dialogue8 = dictionary[strIdx][26];
ExcelData.head9 = int.Parse(dictionary[strIdx][27]);
ExcelData.positions9 = int.Parse(dictionary[strIdx][28]);
ExcelData.dialogue9 = dictionary[strIdx][29];
ExcelData.head10 = int.Parse(dictionary[strIdx][30]);
ExcelData.positions10 = int.Parse(dictionary[strIdx][31]);
ExcelData.dialogue10 = dictionary[strIdx][32];
ExcelData.head11 = int.Parse(dictionary[strIdx][33]);
ExcelData.positions11 = int.Parse(dictionary[strIdx][34]);
ExcelData.dialogue11 = int.Parse(dictionary[strIdx][35]);
ExcelData.head12 = int.Parse(dictionary[strIdx][36]);
ExcelData.positions12 = int.Parse(dictionary[strIdx][37]);
ExcelData.dialogue12 = int.Parse(dictionary[strIdx][38]);
// After the triples come Toggle at 39, three obtainItem and count pairs at 40 to 45, and
// togglenumber at 46, all ints.
ExcelData.Toggle = int.Parse(dictionary[strIdx][39]);
ExcelData.obtainItem1 = int.Parse(dictionary[strIdx][40]);
ExcelData.item1Num = int.Parse(dictionary[strIdx][41]);
ExcelData.obtainItem2 = int.Parse(dictionary[strIdx][42]);
ExcelData.item2Num = int.Parse(dictionary[strIdx][43]);
ExcelData.obtainItem3 = int.Parse(dictionary[strIdx][44]);
ExcelData.item3Num = int.Parse(dictionary[strIdx][45]);
ExcelData.togglenumber = int.Parse(dictionary[strIdx][46]);

                    key = int.Parse(strIdx);
                    if(!m_ToggleChapterData.ContainsKey(key)){
                        m_ToggleChapterData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_TreasureBData. Rows need 5 cells (indices 0 to 4): des at cell 1 is text and the
    /// other four cells are ints.
    /// </summary>
    public void ReadTreasureBData()
    {
        // 加载<TreasureB>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "TreasureB"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            TreasureBData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.des = dictionary[strIdx][1];
ExcelData.typeclass = int.Parse(dictionary[strIdx][2]);
ExcelData.lv = int.Parse(dictionary[strIdx][3]);
ExcelData.type = int.Parse(dictionary[strIdx][4]);

                    key = int.Parse(strIdx);
                    if(!m_TreasureBData.ContainsKey(key)){
                        m_TreasureBData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_UniqueSkillData. Rows need 8 cells (indices 0 to 7). SmallIconId and name at cells 2
    /// and 3 stay strings; the rest are ints, with nextid at cell 7 read last.
    /// </summary>
    public void ReadUniqueSkillData()
    {
        // 加载<UniqueSkill>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "UniqueSkill"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            UniqueSkillData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.lv = int.Parse(dictionary[strIdx][1]);
ExcelData.SmallIconId = dictionary[strIdx][2];
ExcelData.name = dictionary[strIdx][3];
ExcelData.Property1 = int.Parse(dictionary[strIdx][4]);
ExcelData.Property1value = int.Parse(dictionary[strIdx][5]);
ExcelData.exp = int.Parse(dictionary[strIdx][6]);
ExcelData.nextid = int.Parse(dictionary[strIdx][7]);

                    key = int.Parse(strIdx);
                    if(!m_UniqueSkillData.ContainsKey(key)){
                        m_UniqueSkillData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_UpdateInfoData. Rows need only 2 cells, the smallest count the Length &gt; 1 test
    /// lets through, so every row that passes that test is complete. Neither cell is parsed: type
    /// and content stay strings.
    /// </summary>
    public void ReadUpdateInfoData()
    {
        // 加载<UpdateInfo>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "UpdateInfo"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            UpdateInfoData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.type = dictionary[strIdx][0];
ExcelData.content = dictionary[strIdx][1];

                    // The entry has no id field, so the parsed row key is the only number tied to
                    // it. The key must still be an integer string, or int.Parse throws and loading
                    // stops here.
                    key = int.Parse(strIdx);
                    if(!m_UpdateInfoData.ContainsKey(key)){
                        m_UpdateInfoData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_VipData. Rows need 31 cells (indices 0 to 30). intensify at cell 2 and text1 to
    /// text8 at 21 to 28 stay strings, combo1 and combo2 are floats, and the rest are ints.
    /// </summary>
    public void ReadVipData()
    {
        // 加载<Vip>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Vip"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            VipData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.lv = int.Parse(dictionary[strIdx][1]);
ExcelData.intensify = dictionary[strIdx][2];
ExcelData.fight = int.Parse(dictionary[strIdx][3]);
// disciple comes from cell 6 right after fight at cell 3, so cells 4 and 5 are never read. Cells 8
// and 9 are likewise skipped between moving and combo1.
ExcelData.disciple = int.Parse(dictionary[strIdx][6]);
ExcelData.moving = int.Parse(dictionary[strIdx][7]);
// combo1 and combo2 are floats parsed with the invariant culture.
ExcelData.combo1 = float.Parse(dictionary[strIdx][10], CultureInfo.InvariantCulture);
ExcelData.combo2 = float.Parse(dictionary[strIdx][11], CultureInfo.InvariantCulture);
ExcelData.consume = int.Parse(dictionary[strIdx][12]);
ExcelData.Minconsume = int.Parse(dictionary[strIdx][13]);
// present1 to present3 and their counts fill cells 14 to 19, while present4 and Number4 sit at the
// very end, cells 29 and 30, after the eight text cells.
ExcelData.present1 = int.Parse(dictionary[strIdx][14]);
ExcelData.Number1 = int.Parse(dictionary[strIdx][15]);
ExcelData.present2 = int.Parse(dictionary[strIdx][16]);
ExcelData.Number2 = int.Parse(dictionary[strIdx][17]);
ExcelData.present3 = int.Parse(dictionary[strIdx][18]);
ExcelData.Number3 = int.Parse(dictionary[strIdx][19]);
ExcelData.DragonNumber = int.Parse(dictionary[strIdx][20]);
ExcelData.text1 = dictionary[strIdx][21];
ExcelData.text2 = dictionary[strIdx][22];
ExcelData.text3 = dictionary[strIdx][23];
ExcelData.text4 = dictionary[strIdx][24];
ExcelData.text5 = dictionary[strIdx][25];
ExcelData.text6 = dictionary[strIdx][26];
ExcelData.text7 = dictionary[strIdx][27];
ExcelData.text8 = dictionary[strIdx][28];
ExcelData.present4 = int.Parse(dictionary[strIdx][29]);
ExcelData.Number4 = int.Parse(dictionary[strIdx][30]);

                    key = int.Parse(strIdx);
                    if(!m_VipData.ContainsKey(key)){
                        m_VipData.Add(key, ExcelData);
                    }
}
                }


            }

            }

    /// <summary>
    /// Fills m_WorthData, the last table LoadAllLocalData loads. Rows need 8 cells (indices 0 to
    /// 7). des at cell 3 and lv at cell 7 stay strings; the other six cells are ints.
    /// </summary>
    public void ReadWorthData()
    {
        // 加载<Worth>中的数据
        if (OneSingleFileTransformClass.Instance().SetupPath(m_RootPath + "Worth"))
        {
            Dictionary<string, string[]> dictionary = OneSingleFileTransformClass.Instance().ReadAllFromDisk();
            int key = 0;
            WorthData ExcelData;
                foreach(string strIdx in dictionary.Keys)
                {
                    if(dictionary[strIdx] != null && dictionary[strIdx].Length > 1)
                    {
                        ExcelData.id = int.Parse(dictionary[strIdx][0]);
ExcelData.type = int.Parse(dictionary[strIdx][1]);
ExcelData.quality = int.Parse(dictionary[strIdx][2]);
ExcelData.des = dictionary[strIdx][3];
ExcelData.baselinevalues = int.Parse(dictionary[strIdx][4]);
ExcelData.levelup = int.Parse(dictionary[strIdx][5]);
ExcelData.breakout = int.Parse(dictionary[strIdx][6]);
ExcelData.lv = dictionary[strIdx][7];

                    key = int.Parse(strIdx);
                    if(!m_WorthData.ContainsKey(key)){
                        // Once this returns, GetWorthDic and GetWorthData read this same
                        // dictionary. GetWorthData throws KeyNotFoundException for any id not
                        // added here, including ids skipped as duplicates or held in short rows.
                        m_WorthData.Add(key, ExcelData);
                    }
}
                }


            }

            }


    // Managers gettors
    public Dictionary<int, ActivityData> GetActivityDic() { return m_ActivityData; }
    // Retrieve id data
    public ActivityData GetActivityData(int id) { return m_ActivityData[id]; }
    // Managers gettors
    public Dictionary<int, BossData> GetBossDic() { return m_BossData; }
    // Retrieve id data
    public BossData GetBossData(int id) { return m_BossData[id]; }
    // Managers gettors
    public Dictionary<int, ChipData> GetChipDic() { return m_ChipData; }
    // Retrieve id data
    public ChipData GetChipData(int id) { return m_ChipData[id]; }
    // Managers gettors
    public Dictionary<int, CompoundData> GetCompoundDic() { return m_CompoundData; }
    // Retrieve id data
    public CompoundData GetCompoundData(int id) { return m_CompoundData[id]; }
    // Managers gettors
    public Dictionary<int, ConsumerData> GetConsumerDic() { return m_ConsumerData; }
    // Retrieve id data
    public ConsumerData GetConsumerData(int id) { return m_ConsumerData[id]; }
    // Managers gettors
    public Dictionary<int, DragonNumberData> GetDragonNumberDic() { return m_DragonNumberData; }
    // Retrieve id data
    public DragonNumberData GetDragonNumberData(int id) { return m_DragonNumberData[id]; }
    // Managers gettors
    public Dictionary<int, FollowerData> GetFollowerDic() { return m_FollowerData; }
    // Retrieve id data
    public FollowerData GetFollowerData(int id) { return m_FollowerData[id]; }
    // Managers gettors
    public Dictionary<int, GamehelpData> GetGamehelpDic() { return m_GamehelpData; }
    // Retrieve id data
    public GamehelpData GetGamehelpData(int id) { return m_GamehelpData[id]; }
    // Managers gettors
    public Dictionary<int, InitialData> GetInitialDic() { return m_InitialData; }
    // Retrieve id data
    public InitialData GetInitialData(int id) { return m_InitialData[id]; }
    // Managers gettors
    public Dictionary<int, InsurgencyData> GetInsurgencyDic() { return m_InsurgencyData; }
    // Retrieve id data
    public InsurgencyData GetInsurgencyData(int id) { return m_InsurgencyData[id]; }
    // Managers gettors
    public Dictionary<int, LevelData> GetLevelDic() { return m_LevelData; }
    // Retrieve id data
    public LevelData GetLevelData(int id) { return m_LevelData[id]; }
    // Managers gettors
    public Dictionary<int, MonsterData> GetMonsterDic() { return m_MonsterData; }
    // Retrieve id data
    public MonsterData GetMonsterData(int id) { return m_MonsterData[id]; }
    // Managers gettors
    public Dictionary<int, NameData> GetNameDic() { return m_NameData; }
    // Retrieve id data
    public NameData GetNameData(int id) { return m_NameData[id]; }
    // Managers gettors
    public Dictionary<int, NewPlacementData> GetNewPlacementDic() { return m_NewPlacementData; }
    // Retrieve id data
    public NewPlacementData GetNewPlacementData(int id) { return m_NewPlacementData[id]; }
    // Managers gettors
    public Dictionary<int, PromptData> GetPromptDic() { return m_PromptData; }
    // Retrieve id data
    public PromptData GetPromptData(int id) { return m_PromptData[id]; }
    // Managers gettors
    public Dictionary<int, PropData> GetPropDic() { return m_PropData; }
    // Retrieve id data
    public PropData GetPropData(int id) { return m_PropData[id]; }
    // Managers gettors
    public Dictionary<int, RechargeData> GetRechargeDic() { return m_RechargeData; }
    // Retrieve id data
    public RechargeData GetRechargeData(int id) { return m_RechargeData[id]; }
    // Managers gettors
    public Dictionary<int, RegistrationData> GetRegistrationDic() { return m_RegistrationData; }
    // Retrieve id data
    public RegistrationData GetRegistrationData(int id) { return m_RegistrationData[id]; }
    // Managers gettors
    public Dictionary<int, RewardData> GetRewardDic() { return m_RewardData; }
    // Retrieve id data
    public RewardData GetRewardData(int id) { return m_RewardData[id]; }
    // Managers gettors
    public Dictionary<int, ShopData> GetShopDic() { return m_ShopData; }
    // Retrieve id data
    public ShopData GetShopData(int id) { return m_ShopData[id]; }
    // Managers gettors
    public Dictionary<int, SkillData> GetSkillDic() { return m_SkillData; }
    // Retrieve id data
    public SkillData GetSkillData(int id) { return m_SkillData[id]; }
    // Managers gettors
    public Dictionary<int, ToggleData> GetToggleDic() { return m_ToggleData; }
    // Retrieve id data
    public ToggleData GetToggleData(int id) { return m_ToggleData[id]; }
    // Managers gettors
    public Dictionary<int, ToggleChapterData> GetToggleChapterDic() { return m_ToggleChapterData; }
    // Retrieve id data
    public ToggleChapterData GetToggleChapterData(int id) { return m_ToggleChapterData[id]; }
    // Managers gettors
    public Dictionary<int, TreasureBData> GetTreasureBDic() { return m_TreasureBData; }
    // Retrieve id data
    public TreasureBData GetTreasureBData(int id) { return m_TreasureBData[id]; }
    // Managers gettors
    public Dictionary<int, UniqueSkillData> GetUniqueSkillDic() { return m_UniqueSkillData; }
    // Retrieve id data
    public UniqueSkillData GetUniqueSkillData(int id) { return m_UniqueSkillData[id]; }
    // Managers gettors
    public Dictionary<int, UpdateInfoData> GetUpdateInfoDic() { return m_UpdateInfoData; }
    // Retrieve id data
    public UpdateInfoData GetUpdateInfoData(int id) { return m_UpdateInfoData[id]; }
    // Managers gettors
    public Dictionary<int, VipData> GetVipDic() { return m_VipData; }
    // Retrieve id data
    public VipData GetVipData(int id) { return m_VipData[id]; }
    // Managers gettors
    public Dictionary<int, WorthData> GetWorthDic() { return m_WorthData; }
    // Retrieve id data
    public WorthData GetWorthData(int id) { return m_WorthData[id]; }
    
}
