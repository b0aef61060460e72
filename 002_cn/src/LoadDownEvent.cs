/*
 * Drives the loading screen's two progress bars while the Loader first downloads packs and then
 * loads base data. Start finds the bar widgets, starts polling GetDataCircle every 0.1 seconds and
 * schedules BeginLoad for 0.5 seconds later. Each load step hands the Loader the name of the next
 * callback, so AllPack_Callback leads to LoadBaseData_CallBack. That last callback closes the
 * screen through DelayDisplay at once, or sets waitprogress when the smoothed total bar is still
 * below 1. In that case loadZongProgress calls DelayDisplay when the bar reaches exactly 1, and
 * fadeOut then closes this window and opens the next ones.
 */
using UnityEngine;

public class LoadDownEvent : BaseEvent
{
    //zongProgress为整个加载进度条component，currentProgress为小进度条

    //loaderProgress为loader中获取的进度，progress_smooth表示平滑进度，startProgress表示进度条起始进度，progress表示表示小进度条进度，
    //startTimeStamp表示进度条走动起始时间
    private float loaderProgress, startProgress, progress, progress_smooth;
    /// <summary>
    /// Time.time at Start, used as the origin for the smoothed total progress.
    /// </summary>
    private float startTimeStamp;

    //zongPercent表示整个进度百分比，currentPercent表示小进度条百分比,defaultTime表示平滑效果时间
    private int zongPercent, currentPercent, defaultTime = 1;

    //平滑效果
    private bool waitprogress = false;

    //小进度条
    private UISlider currentProgress;

    //整个进度条
    private UISlider zongProgress;

    private UISprite currentProgressIcon, zongProgressIcon;
    //currentProgressPercentage为小进度条上的百分比数值
    //zongProgressPercentage为整个进度条上的百分比数值
    private UILabel currentProgressPercentage, zongProgressPercentage,currentProgressLabel,zongProgressLabel;

    private Loader loader;

    private WWW www;
    // Use this for initialization

    void Start()
    {
        // If this is null, both progress methods keep their previous values and only redraw them.
        loader = GameTools.GetMain().GetComponent<Loader>();

        currentProgress = (gameObject.transform.Find("AnchorBottom/LoadDown_2D/GameObject/LoadDown_ProgressBar_Current")).GetComponent<UISlider>();
        currentProgressPercentage = (gameObject.transform.Find("AnchorBottom/LoadDown_2D/GameObject/LoadDown_CurrentJdLabel_percentage")).GetComponent <UILabel >();
        currentProgressLabel = (gameObject.transform.Find("AnchorBottom/LoadDown_2D/GameObject/CurrentJdLabel")).GetComponent<UILabel>();
        currentProgressIcon = (gameObject.transform.Find("AnchorBottom/LoadDown_2D/GameObject/LoadDown_ProgessBar_Current_gb")).GetComponent<UISprite>();

        zongProgress = (gameObject.transform.Find("AnchorBottom/LoadDown_2D/GameObject/LoadDown_ProgressBar_Zong")).GetComponent< UISlider >();
        zongProgressPercentage = (gameObject.transform.Find("AnchorBottom/LoadDown_2D/GameObject/LoadDown_ZongJdLabel_percentage")).GetComponent<UILabel>();
        zongProgressLabel = (gameObject.transform.Find("AnchorBottom/LoadDown_2D/GameObject/ZongJdLabel")).GetComponent<UILabel>();
        zongProgressIcon = (gameObject.transform.Find("AnchorBottom/LoadDown_2D/GameObject/LoadDown_ProgessBar_Zong_gb")).GetComponent<UISprite>();

        // Loading starts 0.5 seconds in, but polling starts at once (delay 0) and repeats every
        // 0.1 seconds.
        Invoke("BeginLoad", 0.5f);

        startTimeStamp = Time.time;
        InvokeRepeating("GetDataCircle", 0, 0.1f);
    }

    void GetDataCircle()
    {
        loadZongProgress();
        loadCurrentProgress();
    }


    /// <summary>
    /// Zero-duration tweens to alpha 0 hide both labels, both percentages and both icons instantly.
    /// </summary>
    void dispWnd()
    {
        TweenAlpha.Begin((currentProgressLabel).gameObject, 0, 0);
        TweenAlpha.Begin((zongProgressLabel).gameObject, 0, 0);

        TweenAlpha.Begin((currentProgressPercentage).gameObject, 0, 0);
        TweenAlpha.Begin((zongProgressPercentage).gameObject, 0, 0);

        TweenAlpha.Begin((currentProgressIcon).gameObject, 0, 0);
        TweenAlpha.Begin((zongProgressIcon).gameObject, 0, 0);
    }
    void BeginLoad()
    {
        Utility.GetRoot().SendMessage("fadeIn");
        // Debug mode skips the pack download and the pad border and goes straight to the base data
        // step.
        if (Utility.IsDebug)
        {
            AllPack_Callback();
            return;
        }
        // The callback is passed by name as a string, so renaming AllPack_Callback breaks the
        // chain.
        StartCoroutine(loader.LoadAllPack(gameObject, "AllPack_Callback"));

        StartCoroutine(ShowPadBorder());
    }

    /// <summary>
    /// Waits 0.3 seconds after loading starts, then asks Main to show the pad border.
    /// </summary>
    System.Collections.IEnumerator ShowPadBorder()
    {
        yield return new WaitForSeconds(0.3f);
        GameTools.GetMain().GetComponent<Main>().ShowPadBorder();
    }
    public void AllPack_Callback()//下载完成艺术字和函数数据后Loader调用
    {
        // Second load step; its completion callback is also named by string.
        StartCoroutine(loader.LoadExcelBaseData(gameObject, "LoadBaseData_CallBack"));
    }
    public void LoadBaseData_CallBack()//加载EXCEL完成回调
    {
        if (Utility.IsDebug)
        {
            DelayDisplay();
            return;
        }
        // Closing early would hide the bar before it visibly fills, so closing is deferred until
        // loadZongProgress sees the bar at 1.
        if (progress_smooth < 1f)
            waitprogress = true;
        else
        {
            DelayDisplay();
        }
    }

    //延迟关闭进度条界面
    void DelayDisplay()
    {
        // The local fadeOut method runs 0.75 seconds later, while the root receives its own
        // fadeOut message immediately.
        Invoke("fadeOut", 0.75f);
        Utility.GetRoot().SendMessage("fadeOut");
    }

    void fadeOut()
    {
        if (GameObject.Find("GameLogo") != null)
        {
            Destroy(GameObject.Find("GameLogo"));
        }
        // Closes this loading window, opens the update-info and first-login windows, then
        // registers local notifications.
        WndMgr.Instance().CloseWnd(WndID.WND_ID_LOAD_DOWNLOAD);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_UpdateInfoWnd);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_FIRSTLOGIN);
        Utility.GetRoot().GetComponent<Main>().RegisterLocalNotify();
    }

    public void loadCurrentProgress()
    {
        if (loader != null)
        {
            progress = loader.GetLoadProgress();
        }
        currentProgress.sliderValue = progress;
        (currentProgressIcon).transform.localPosition =
            new Vector3(-209f + 409f * (progress), (currentProgressIcon).transform.localPosition.y, (currentProgressIcon).transform.localPosition.z);
        // The cast truncates, so 0.999 shows as 99%.
        currentPercent = (int)(progress * 100);
        currentProgressPercentage.text = currentPercent.ToString() + "%";
    }

    //平滑调用进度
    public void loadZongProgress()
    {
        if (loader != null)
        {
            // Example: startProgress 0, 0.4 s elapsed, defaultTime 1 gives 0.4. If the loader
            // reports 0.3, the value is capped to 0.3.
            float time = Time.time - startTimeStamp;
            progress_smooth = startProgress + time / defaultTime;
            loaderProgress = loader.GetTotalProgress();
            if (progress_smooth > loaderProgress)
                progress_smooth = loaderProgress;

        }
        // Values above 1 skip the UI update entirely.
        if (progress_smooth > 1f)
            return;

        // Only an exact 1 triggers the deferred close. Clearing waitprogress first makes
        // DelayDisplay run once.
        if (progress_smooth == 1f && waitprogress)
        {
            waitprogress = false;
            DelayDisplay();
        }
        zongProgress.sliderValue = progress_smooth;
        (zongProgressIcon).transform.localPosition =
            new Vector3(-209f + 409f * (progress_smooth), (zongProgressIcon).transform.localPosition.y, (zongProgressIcon).transform.localPosition.z);
        zongPercent = (int)(progress_smooth * 100);

        zongProgressPercentage.text = zongPercent.ToString() + "%";
    }

}
