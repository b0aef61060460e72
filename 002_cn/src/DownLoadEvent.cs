/*
 * Downloads the update files listed by the UpdateVo manager into the AssetUpdate folder under
 * persistent data, then one config file, while driving a progress bar. When downloads fail it
 * offers a retry panel. Start wires the retry button and schedules ReadyStart, which starts the
 * DownLoadAsset coroutine, and a repeating GetDataCircle polls GetLoadProgress every 0.1 s to
 * redraw the bar. The coroutine adds each file's length to the manager's down counter as files are
 * written or reused, and GetLoadProgress divides that counter by the manager's total length. When
 * the ratio reaches 1, Load_CallBack hands off and the window closes a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;


public class DownLoadEvent : BaseEvent
 {
	
    	/// <summary>
    	/// The request in flight. GetLoadProgress reads its progress to credit the partly
    	/// downloaded file, and DownLoadAgain clears it.
    	/// </summary>
    	WWW www;
	
    	/// <summary>
    	/// Fraction shown on the bar, from 0 to 1. GetLoadProgress only ever raises it, so the bar
    	/// never moves back.
    	/// </summary>
    	private float progress;
    	private int zongPercent;
    	private int idx;
	
    	private UISlider zongProgress;
    	private UISprite zongProgressIcon;
    	private UILabel zongProgressPercentage;
	
    	private GameObject downLoadAgain;
    	private GameObject downLoadProg;
	
    	/// <summary>
    	/// Counts DownLoadAsset calls since the last retry. Each call adds one, and the count
    	/// decides whether another pass may start.
    	/// </summary>
    	public int  downCount;
    	private  int      errorCount;
    	/// <summary>
    	/// Set before each request so GetLoadProgress can turn the request's progress into bytes of
    	/// the total.
    	/// </summary>
    	private long blength;       // length of per file
    	private  WWW      imgwww;

	/// <summary>
	/// Cleared once progress reaches 1, so GetDataCircle stops redrawing and Load_CallBack runs
	/// only once. DownLoadAgain sets it again.
	/// </summary>
	bool enabledUpdate =true;
    /// <summary>
    /// Set false once the config file is written or reused, and set back to true by DownLoadAgain.
    /// </summary>
    bool isDownConfig = true;//是否下config
	/// <summary>
	/// Finds the bar, label, icon and both panels by fixed child paths, so renaming those nodes
	/// leaves null references. It adds a UIButtonMessage to the retry button if there is none and
	/// points it at DownLoadAgain. Downloading starts 0.5 s later, while polling starts at once.
	/// </summary>
	void Start()
	{
        zongProgress            = this.gameObject.transform.Find("Panel/Bottom/frontObject/DownLoad_Obj_Load/DownLoad_Sld_Progress").GetComponent<UISlider>();
		zongProgressPercentage  = this.gameObject.transform.Find("Panel/Bottom/frontObject/DownLoad_Obj_Load/DownLoad_Lbl_CirProgress").GetComponent<UILabel>();
        zongProgressIcon        = this.gameObject.transform.Find("Panel/Bottom/frontObject/DownLoad_Obj_Load/DownLoad_Sprt_Progress").GetComponent<UISprite>();
		downLoadAgain           = this.gameObject.transform.Find("Panel/Bottom/frontObject/DownLoad_fail").gameObject;
		downLoadProg            = this.gameObject.transform.Find("Panel/Bottom/frontObject/DownLoad_Obj_Load").gameObject;
		GameObject button = this.gameObject.transform.Find("Panel/Bottom/frontObject/DownLoad_fail/DownLoad_again").gameObject;
		UIButtonMessage msg = button.GetComponent<UIButtonMessage>();
		if(msg == null)
		{
			msg =button.AddComponent("UIButtonMessage") as UIButtonMessage;
		}
		msg.target = this.gameObject;
		msg.functionName = "DownLoadAgain";

		Invoke("ReadyStart",0.5f);
		Utility.GetRoot().SendMessage("fadeIn");


		StartCoroutine(ShowPadBorder());
		InvokeRepeating("GetDataCircle",0,0.1f);

	}    
	
	IEnumerator ShowPadBorder()
	{
		yield return new WaitForSeconds(0.3f);
		GameTools.GetMain().GetComponent<Main>().ShowPadBorder();
	}
	/// <summary>
	/// When imgwww holds an asset bundle, it is unloaded together with its loaded objects.
	/// </summary>
	public override void Close()
	{
		base.Close();
		if (imgwww != null && imgwww.assetBundle != null)
		{
			imgwww.assetBundle.Unload(true);
		}
	}
    private void GetDataCircle()
    {
        if (!enabledUpdate)
        {
            return;
        }
        loadZongProgress();
    }
	
	private void ReadyStart()
	{
		LoadImg();
	}
	
	void LoadImg()
	{
		downLoadAgain.SetActive(false);
		downLoadProg.SetActive(true);
		BeginLoad ();
	}
	
	/// <summary>
	/// When Utility.IsDebug is set, no download starts.
	/// </summary>
	void BeginLoad()
	{
		if(!Utility.IsDebug)
		{
			StartCoroutine(DownLoadAsset(Manager<UpdateVo>.GetIns().fileInfos)); //将要更新的资源文件一个一个下载
			
		}
		
	}
	/// <summary>
	/// Reached from loadZongProgress when progress reaches 1. It asks the root object to read the
	/// updated config at once and closes this window a second later through fadeOut.
	/// </summary>
	public void Load_CallBack()
	{
		Invoke("fadeOut",1f);
		Utility.GetRoot().SendMessage("ReadConfigUpdate");
        
	}
	private void fadeOut()
	{
		Utility.GetRoot().SendMessage("fadeOut");
         WndMgr.Instance().CloseWnd(WndID.WND_ID_DOWNLOAD );
	}
    /// <summary>
    /// The icon's x runs from -190 at progress 0 to 215 at progress 1, so at 0.5 it sits at 12.5.
    /// The percent is truncated, so 0.987 shows as 98%.
    /// </summary>
    public void loadZongProgress()
    {
        GetLoadProgress();
        if (progress >= 1)
        {
            TweenScale.Begin(zongProgressIcon.gameObject, 0.05f, new Vector3(220, 120, 1.5f));
            GameObject star = PrefabMgr.Instance().GetPrefab("particle_spark1");//spark1
            // Clearing the flag here stops later polls, so Load_CallBack is not called again.
            enabledUpdate = false;
            progress = 1;
            Load_CallBack();
        }
		zongProgress.sliderValue = progress;
        zongProgressIcon.transform.localPosition = new Vector3(-190 + 405 * progress, zongProgressIcon.transform.localPosition.y,zongProgressIcon.transform.localPosition.z);

        zongPercent = (int)(progress * 100);
        zongProgressPercentage.text = zongPercent.ToString() + "%";

    }
    private void FadeOut()
    {
        TweenColor.Begin(zongProgressIcon.gameObject, 0.1f, new Color(0,0,0,0));
    }
    /// <summary>
    /// Walks the list from the end, so removing the current entry never shifts an index still to be
    /// visited. Written or reused files are removed from the list it was given and counted in down,
    /// while failed ones stay in it. With the list empty, the config file named in config_infos
    /// goes through the same steps once.
    /// </summary>
    public IEnumerator DownLoadAsset(List<Dictionary<string, string>> _fileInfos)
    {
        downCount++;
        List<Dictionary<string, string>> fileInfos = _fileInfos;
        for (int i = fileInfos.Count - 1; i >= 0; i--)
        {
            Dictionary<string, string> fileInfo = fileInfos[i];
            string filePath = Application.persistentDataPath + "/AssetUpdate";
            string fileName = "/" + fileInfo["name"];
            // Set before the checks so that GetLoadProgress weights the coming request with this
            // file's length.
            blength = long.Parse(fileInfo["length"].ToString());
            // A name that resolves outside AssetUpdate, such as one containing ../, is counted as
            // an error and left in the list, so it fails on every pass.
            if (!IsInsideFolder(filePath, fileName))
            {
                errorCount++;
                continue;
            }
            if (File.Exists(filePath + fileName))
            {
                // A local copy is reused only if it was created today. Any other copy is deleted
                // and downloaded again.
                if (DateTime.Now.Date == File.GetCreationTime(filePath + fileName).Date)
                {
                    fileInfos.Remove(fileInfo);
                    Manager<UpdateVo>.GetIns().down += blength;
                    continue;
                }
                else
                {
                    File.Delete(filePath + fileName);
                }

            }
            GDebug.Log5(i + "  down " + Manager<UpdateVo>.GetIns().filePath + "/" + fileInfo["name"]);
            // The source is the manager's filePath joined with the file name.
            www = new WWW(Manager<UpdateVo>.GetIns().filePath + "/" + fileInfo["name"]);
            yield return www;
            // A failed file stays in the list and is tried again on the next pass.
            if (www.error != null)
            {
                errorCount++;
                
            }
            else
            {
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
                // WriteAllBytes replaces any file already at this path.
                File.WriteAllBytes(filePath + fileName, www.bytes);    //存储文件到本地
                fileInfos.Remove(fileInfo);
                Manager<UpdateVo>.GetIns().down += blength;
            }
        }
        if (fileInfos.Count >0)
        {
            // With downCount at 1 and 2 another pass starts, and at 3 the coroutine gives up. Each
            // file is therefore tried at most three times before the retry panel appears 2 s
            // later.
            if (downCount < 3)
            {
                StartCoroutine(DownLoadAsset(fileInfos));
            }
            else
            {
                GDebug.Log3("download fail!");
                Invoke("ShowAgain", 2.0f);
            }
        }
        else
        {
            // Reached only when no listed file is left. Once isDownConfig is false, a later pass
            // skips the config step.
            if (isDownConfig)
            {
                string filePath = Application.persistentDataPath + "/AssetUpdate";
                string fileName = "/" + Manager<UpdateVo>.GetIns().config_infos["name"];
                blength = long.Parse(Manager<UpdateVo>.GetIns().config_infos["length"].ToString());
                // Unlike the listed files, a config name outside the folder ends the coroutine and
                // schedules the retry panel.
                if (!IsInsideFolder(filePath, fileName))
                {
                    errorCount++;
                    GDebug.Log3("download fail!");
                    Invoke("ShowAgain", 2.0f);
                    yield break;
                }
                if (File.Exists(filePath + fileName))
                {
                    // A copy created today completes the config step without downloading.
                    if (DateTime.Now.Date == File.GetCreationTime(filePath + fileName).Date)
                    {
                        Manager<UpdateVo>.GetIns().down += blength;
                        isDownConfig=false;
                        GDebug.Log5("download succ!");
                        yield break;
                    }
                    else
                    {
                        File.Delete(filePath + fileName);
                    }

                }
                GDebug.Log5("finaly  down " + Manager<UpdateVo>.GetIns().filePath + "/" + Manager<UpdateVo>.GetIns().config_infos["name"]);
                www = new WWW(Manager<UpdateVo>.GetIns().filePath + "/" + Manager<UpdateVo>.GetIns().config_infos["name"]);

                yield return www;
                if (www.error != null)
                {
                    errorCount++;
                    GDebug.Log3("download fail!"); 
                    // A config failure goes straight to the retry panel and is not retried
                    // automatically.
                    Invoke("ShowAgain", 2.0f);
                }
                else
                {
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                    File.WriteAllBytes(filePath + fileName, www.bytes);    //存储文件到本地
                    Manager<UpdateVo>.GetIns().down += blength;
                    isDownConfig = false;
                    GDebug.Log5("download succ!");
                }
            }
        }

    }
    private void GetLoadProgress()
    {
		float p;

        if (www != null && www.progress < 1)
        {
            p = (Manager<UpdateVo>.GetIns().down * 1f + blength * www.progress) / Manager<UpdateVo>.GetIns().length * 1f;
        }
        else
        {
            p = Manager<UpdateVo>.GetIns().down * 1f / Manager<UpdateVo>.GetIns().length * 1f;
        }
		// Keeping the larger value stops the bar from dropping when a request fails and its
		// partial bytes are no longer counted.
		if(p > progress)
		{
			progress = p;
		}

    }
    /// <summary>
    /// Resolves both paths and checks that the file lies under the folder plus a trailing
    /// separator. The separator keeps a sibling folder such as AssetUpdate2 from matching. The
    /// comparison is ordinal, so it is case-sensitive.
    /// </summary>
    private static bool IsInsideFolder(string folder, string fileName)
    {
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(folder + fileName);
        return full.StartsWith(root, StringComparison.Ordinal);
    }
    private void ShowAgain()
    {
        downLoadAgain.SetActive(true);
        downLoadProg.SetActive(false);
    }
    /// <summary>
    /// Target of the retry button. It resets the call counter, the current request, blength and the
    /// config flag, then resumes polling. The manager's down counter is left as it is.
    /// </summary>
    private void DownLoadAgain()
    {
        GDebug.Log5("DownLoad Again~~~~"); 
        www = null;
        downCount = 0;
        blength = 0;
        isDownConfig = true;
        enabledUpdate = true;
        downLoadAgain.SetActive(false);
        downLoadProg.SetActive(true);
       BeginLoad();
    }
}
