/*
 * Singleton that holds rows of strings in AllData, each keyed by its first cell, and stores them
 * in a binary file of length-prefixed UTF-8 strings and integers. ReadAllFromDisk loads from
 * m_ResPath, either from a disk file or from a resource asset depending on Mode, and sets the
 * static nRows and nColumns. Modify and Delete use those counts and rewrite the whole file at
 * strPath after each change, so ReadAllFromDisk has to run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class OneSingleFileTransformClass
{
	public enum EMode
	{
		DiskPath,
		ResourcesPath
	}

	public EMode Mode;

	private string m_ResPath;

	public static int nJudge = 1;

	private static OneSingleFileTransformClass ms_Inst;
	
	//存放总数据
	private Dictionary<string, string[]> AllData = new Dictionary< string, string[] >();

	
	//文件操作对象
	private FileStream fs;  

	//流
	private Stream stream;

	//写的
	private BinaryWriter binWriter; 

	//读的
	private BinaryReader binReader; 

	//转换器 
	private System.Text.Encoding encoding = System.Text.Encoding.UTF8;

	public string strPath = string.Empty;

	private  OneSingleFileTransformClass()
	{

	}


	public static OneSingleFileTransformClass Instance()
	{
		if( ms_Inst == null )
			ms_Inst = new OneSingleFileTransformClass();
		return ms_Inst;
	}

	//设置路径
	public bool SetupPath(string path)
	{
		// SetupPath appends ".pack"; SetupResPath uses the path as given.
		m_ResPath = path + ".pack";
		return true;
	}

	public void SetupResPath( string path )
	{
		m_ResPath = path;
	}
	

	/// <summary>
	/// Every write deletes and recreates strPath, not m_ResPath, as a file-name string, a row count,
	/// a column count, then each row's cells.
	/// </summary>
	public bool Modify(string strID, string[] strOneRow){
		// For an existing ID, the first nColumns cells of the stored array are overwritten in
		// place, so strOneRow must hold at least nColumns cells.
		if(AllData.ContainsKey(strID))
		{
            for (int nIndex = 0; nIndex < nColumns; nIndex++)
            {
                AllData[strID][nIndex] = strOneRow[nIndex];
            }
					
			
			// FileMode.CreateNew fails if the file already exists, so the deletion just before it
			// is required.
			File.Delete(strPath);
			fs = new FileStream(strPath,FileMode.CreateNew, FileAccess.Write);
			binWriter = new BinaryWriter(fs, encoding);
            binWriter.Write(Path.GetFileName(strPath));
            binWriter.Write(nRows);
			binWriter.Write(nColumns);

            foreach (KeyValuePair<string, string[]> kvp in AllData)
            {
                for (int nIndex = 0; nIndex < nColumns; nIndex++)
                {
                    binWriter.Write(AllData[kvp.Key][nIndex]);
                }
            }
			binWriter.Close();
			fs.Close();
			return true;
		}
		else
		{
			// A new ID stores the caller's array itself, so the caller's later changes to it show
			// up in AllData. nRows grows by one before it is written.
			AllData.Add(strID, strOneRow);
			File.Delete(strPath);
			fs = new FileStream(strPath,FileMode.CreateNew, FileAccess.Write);
			binWriter = new BinaryWriter(fs, encoding);
			binWriter.Write(Path.GetFileName(strPath));
			binWriter.Write(++nRows);
			binWriter.Write(nColumns);
            foreach (KeyValuePair<string, string[]> kvp in AllData)
            {
                for (int nIndex = 0; nIndex < nColumns; nIndex++)
                {
                    binWriter.Write(AllData[kvp.Key][nIndex]);
                }
            }
			binWriter.Close();
			fs.Close();
			return true;
		}		
	}	
	
	public bool Delete(string strID)
	{
		if(AllData.ContainsKey(strID))
		{
			AllData.Remove(strID);
			
			File.Delete(strPath);
			fs = new FileStream(strPath,FileMode.CreateNew, FileAccess.Write);
			binWriter = new BinaryWriter(fs, encoding);
            binWriter.Write(Path.GetFileName(strPath));
            // nRows shrinks by one, matching the removed row, before the header is written.
            binWriter.Write(-- nRows);
			binWriter.Write(nColumns);
             foreach (KeyValuePair<string, string[]> kvp in AllData)
             {
                 for (int nIndex = 0; nIndex < nColumns; nIndex++)
                 {
                     binWriter.Write(AllData[kvp.Key][nIndex]);
                 }
             }
			binWriter.Close();
			fs.Close();
			return true;		
		}
		
		return false;
	}
	
	public  string[] ReadItem(string strID)
	{
        // A known ID returns a copy of its first nColumns cells. An unknown ID returns ten empty
        // strings, whatever nColumns is.
        string[] strRet = new string[nColumns];
		if(AllData.ContainsKey(strID))
		{
            for (int i = 0; i < nColumns; i++)
            {
				strRet[i] = AllData[strID][i];
			}
			
		}
		else 
		{
            strRet = new string[10];
            for (int i = 0; i < 10; i++)
            {
				// 添加初始值
				strRet[i] = string.Empty;
            }
		}

		return strRet;
	}

	/// <summary>
	/// These counts are static, so all instances share them. ReadAllFromDisk sets them, and Modify
	/// and Delete change them.
	/// </summary>
	static int nColumns;
	static int nRows;
	
	public Dictionary<string, string[]> ReadAllFromDisk()
	{
		TextAsset ta = null;
		AllData.Clear();

		if( Mode == EMode.DiskPath )
		{
			//读取
			stream = new FileStream(m_ResPath, FileMode.Open, FileAccess.Read); 
		}
		else
		{
            Debug.Log("ResPath:" + m_ResPath);
            if(File.Exists(m_ResPath))
            {
                Debug.Log("Exist");
            }

			ta = (TextAsset)Resources.LoadAssetAtPath(m_ResPath,typeof(TextAsset));
			Debug.Log(ta);
			// In ResourcesPath mode the TextAsset's bytes are read through a MemoryStream, and the
			// asset is unloaded after parsing.
			stream = new MemoryStream(ta.bytes); 
		}

		binReader = new BinaryReader(stream, encoding);
        
		// The stored file name is read only to move past it.
		string strFileName = binReader.ReadString();
        nRows = binReader.ReadInt32();
        nColumns = binReader.ReadInt32();
        for(int nRowCount = 0; nRowCount < nRows; nRowCount++)
        {
            string[] strOneRow = new string[nColumns];
            for (int nIndex = 0; nIndex < nColumns; nIndex++)
            {
                strOneRow[nIndex] = binReader.ReadString();
            }
            // A row whose first cell is "-1" is skipped, and nRowCount steps back so the row does
            // not count toward nRows. For example, a header count of 2 over rows A, "-1", B reads
            // all three rows and keeps A and B. For a repeated first cell, the first row wins.
            if (strOneRow[0].Equals("-1"))
                nRowCount--;
            else
            {
                if (!AllData.ContainsKey(strOneRow[0]))
                    AllData.Add(strOneRow[0], strOneRow);
            }
        }
		binReader.Close();
		stream.Close();
        if ( Mode == EMode.ResourcesPath )
		    Resources.UnloadAsset( ta );
		return AllData;
	}
}
