/*
 * Downloads a list of asset files into an AssetUpdate folder under persistentDataPath and reports
 * the overall progress. DownLoadAsset is a coroutine that walks the list, drops entries it does
 * not need, fetches the rest with WWW and writes them to disk. GetLoadProgress reads the in-flight
 * www and blength to add the current file's partial bytes. Both use the shared UpdateVo singleton:
 * down is the running count of finished bytes, and length is the total it is divided by.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System;
using System.IO;

public class DownAssetbundles
{
    private List<IDictionary<string, string>> fileInfos;
    private WWW www;
    public int errorCount;
    public long blength;
    private float progress=0;


    /// <summary>
    /// The caller's list is used directly, not copied, so handled entries are removed from it.
    /// Whatever is left at the end, such as rejected names or failed downloads, decides between the
    /// fail and succ logs.
    /// </summary>
    public IEnumerator  DownLoadAsset(List<IDictionary<string, string>> _fileInfos)
    {
        this.fileInfos = _fileInfos;
        this.progress = 0;
        
        // Walks backwards so that removing the current entry never shifts entries not yet visited.
        for (int i = fileInfos.Count - 1; i >= 0; i--)
        {
            var fileInfo = fileInfos[i];
            if (float.Parse(fileInfo["version"], CultureInfo.InvariantCulture) <= float.Parse(LoadConfigData.GetInst().GetPath("version"), CultureInfo.InvariantCulture))
            {                
                this.fileInfos.Remove(fileInfos[i]);
                continue;
            }

            string filePath = Application.persistentDataPath + "/AssetUpdate";
            string fileName = "/"+fileInfo["name"];
            // Rejects a name whose full path falls outside the AssetUpdate folder, for example one
            // containing ../; it counts as an error and stays in the list.
            if (!Path.GetFullPath(filePath + fileName).StartsWith(Path.GetFullPath(filePath) + Path.DirectorySeparatorChar))
            {
                errorCount++;
                continue;
            }
            blength = long.Parse(fileInfo["length"].ToString());
            if (File.Exists(filePath + fileName ))
            {
                // A copy created today counts as done and its length is added to down; an older
                // copy is deleted and fetched again.
                if (DateTime.Now.Date == File.GetCreationTime(filePath + fileName).Date)//当天更新的文件不需要更新
                {
                    fileInfos.Remove(fileInfo);
                    Manager<UpdateVo>.GetIns().down = Manager<UpdateVo>.GetIns().down + blength;
                    continue;
                }
                else
                    File.Delete(filePath + fileName);
            }
            GDebug.Log5(i + "  down " + Manager<UpdateVo>.GetIns().filePath + "/" + fileInfo["name"]);
            www = new WWW(Manager<UpdateVo>.GetIns().filePath + "/" + fileInfo["name"]);
            yield return www; 

            if (null != www.error)
            {
                errorCount++;
                continue;
            }

            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            
            File.WriteAllBytes(filePath + fileName, www.bytes);
               
            fileInfos.Remove(fileInfo);
            Manager<UpdateVo>.GetIns().down = Manager<UpdateVo>.GetIns().down + blength;
          
		}
		
		if (fileInfos.Count > 0)
		{
		    GDebug.Log1("download fail!");
		}
		else
		{
            GDebug.Log1("download succ!");
		}
    }
    public float GetLoadProgress()
    {
        float ldata;

        if (null != www&&www.progress<1)
        {
            // While a file is loading, its partial bytes are added: down 300, blength 200,
            // progress 0.5 and length 1000 give (300+100)/1000 = 0.4.
            ldata = ((Manager<UpdateVo>.GetIns().down*1f + blength * www.progress) / Manager<UpdateVo>.GetIns().length*1f);
        }
        else
        {
            ldata = (Manager<UpdateVo>.GetIns().down *1f/ Manager<UpdateVo>.GetIns().length*1f);
        }

        // Keeps the highest value seen since DownLoadAsset reset it to 0, so the bar does not move
        // back when one file ends and the next begins.
        if (ldata > this.progress)
        {
            this.progress = ldata;
        }

        return progress;
    }
}
