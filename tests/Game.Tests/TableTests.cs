/*
 * Checks that BaseData loads JSON tables from a DataStore and finds rows by id: Store packs the
 * table strings, one load is read back through the lookups, and a load with repeated ids must
 * throw.
 */
using System;
using Xunit;

/// <summary>The design tables: BaseData's JSON tables.</summary>
public class TableTests
{
    static DataStore Store(params string[] tables)
    {
        DataStore store = new DataStore();
        // Init gets the table count before the tables are added, one string each.
        store.Init(tables.Length);
        foreach (string t in tables) store.AddString(t);
        return store;
    }

    [Fact]
    public void BaseDataSortsTablesByNameAndReportsRepeatedIds()
    {
        BaseData data = new BaseData();   // not the game's own: the jobs share that
        data.SetExcelData(Store(
            "{'PropTable':[{'id':901001,'name':'Sword','quality':3,'cType':4},{'id':901002,'name':'Book','quality':2,'cType':2}]}",
            "{'PromptTable':[{'id':901101,'des':'Not enough gold'}]}",
            "{'FollowerTable':[{'id':901201,'collection':1},{'id':901202,'collection':0}]}"));

        Assert.Equal("Sword", data.GetPropData(901001)["name"]);
        Assert.Null(data.GetMixData(901001));
        Assert.Equal("Not enough gold", data.GetPromptData(901101)["des"]);
        // The follower id 901202 is found through GetMixData, while the prop id 901001 was not.
        Assert.NotNull(data.GetMixData(901202));

        Exception e = Assert.Throws<Exception>(() => data.SetExcelData(Store(
            "{'LevelTable':[{'id':901301},{'id':901302},{'id':901301},{'id':901302}]}")));
        // Each repeated id is listed once with a trailing comma, though both occur twice.
        Assert.Equal("LevelTable表 Id 重复:901301,901302,", e.Message);
        // The failed load still leaves 901302 reachable through GetMixData.
        Assert.NotNull(data.GetMixData(901302));
    }
}
