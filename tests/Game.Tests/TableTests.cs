using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The design tables: ExcelData's .pack files and BaseData's JSON tables.</summary>
public class TableTests
{
    /// <summary>Writes a table in the form OneSingleFileTransformClass reads: name, the count of rows
    /// whose id isn't "-1", columns, then the cells.</summary>
    static void WritePack(string path, string[][] rows)
    {
        using (BinaryWriter w = new BinaryWriter(File.Create(path + ".pack"), System.Text.Encoding.UTF8))
        {
            w.Write(Path.GetFileName(path));
            w.Write(rows.Count(r => r[0] != "-1"));
            w.Write(rows[0].Length);
            foreach (string[] row in rows)
                foreach (string cell in row) w.Write(cell);
        }
    }

    [Fact]
    public void ExcelDataLoadsThePackFilesAndLeavesAMissingTableEmpty()
    {
        string assets = Path.Combine(Path.GetTempPath(), "tables-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(assets, "StreamingAssets", "ExcelData"));
        string dataPath = Application.dataPath;
        Application.dataPath = assets;
        string[] row = { "7", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "on", "off", "13" };
        string[] skipped = (string[])row.Clone();
        skipped[0] = "-1";
        WritePack(Path.Combine(assets, "StreamingAssets", "ExcelData", "Activity"), new[] { skipped, row });

        ExcelData data = new ExcelData();   // not the game's own: the jobs share that
        Assert.True(data.InitContainer());
        // Boss, the next table, has no file: reading stops there, as LoadAllLocalData's comment says.
        Assert.Throws<FileNotFoundException>(() => data.LoadAllLocalData());
        Application.dataPath = dataPath;

        ActivityData activity = data.GetActivityData(7);
        Assert.Single(data.GetActivityDic());
        Assert.Equal(1, activity.type);
        Assert.Equal("off", activity.EndTime);
        Assert.Equal(13, activity.date1);
        Assert.Empty(data.GetBossDic());
    }

    static DataStore Store(params string[] tables)
    {
        DataStore store = new DataStore();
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
        Assert.NotNull(data.GetMixData(901202));

        Exception e = Assert.Throws<Exception>(() => data.SetExcelData(Store(
            "{'LevelTable':[{'id':901301},{'id':901302},{'id':901301},{'id':901302}]}")));
        Assert.Equal("LevelTable表 Id 重复:901301,901302,", e.Message);
        Assert.NotNull(data.GetMixData(901302));
    }
}
