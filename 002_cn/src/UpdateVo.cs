/*
 * Update package record: version, update flag, download and total sizes, package path, per-file
 * info maps and config key-value pairs.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpdateVo : Manager<UpdateVo>
{
	public float version;
	public bool isupdate;
	public long down;				//需要下载文件的大小
	public long length;             //totallength  
    public string filePath;//更新包路径
    public List<Dictionary<string, string>> fileInfos = new List<Dictionary<string, string>>();//更新包文件
    public Dictionary<string, string> config_infos = new Dictionary<string, string>();//配置文件中的信息
}
