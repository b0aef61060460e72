/*
 * Shows a window only after the asset bundles it needs are in the prefab cache, flagging the
 * window manager as busy in the meantime. ShowWnd starts DelayForLoad, which runs LoadAsset for
 * each uncached asset in turn, and lstLoading lets a repeat request for a path wait on the
 * download already running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AsyncLoadEvent : MonoBehaviour
{
    private int wndType;

    private WWW loader;
    private Dictionary<string, WWW> lstLoading = new Dictionary<string, WWW>();

    public void ShowWnd(int WndType)
    {
        // The busy flag is cleared on both paths just before the window is shown.
        WndMgr.Instance().SetShowing(true);
        this.wndType = WndType;
        List<string> assets = new List<string>();

        if (Utility.IsDebug)
        {
            WndMgr.Instance().SetShowing(false);
            WndMgr.Instance().ShowWnd(wndType);
            return;
        }

        StartCoroutine(DelayForLoad(assets));
    }

    IEnumerator DelayForLoad(List<string> assets)
    {
        for (int i = 0; i < assets.Count; i++)
        {
            if (PrefabMgr.Instance().GetAsset(assets[i]) == null)
            {
                // Waiting on each nested coroutine loads assets one after another.
                yield return StartCoroutine(LoadAsset(assets[i]));
            }
        }

        GDebug.Log5("assets.Count:" + assets.Count);
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(wndType);
    }

    IEnumerator LoadAsset(string resName)
    {
        string filepath = LoadConfigData.GetInst().GetPath(resName);
        if (!lstLoading.ContainsKey(filepath))
        {
            loader = new WWW(filepath + ".assetbundle");
            lstLoading.Add(filepath, loader);
            loader.threadPriority = ThreadPriority.Low;
            yield return loader;

            PrefabMgr.Instance().AddAsset(resName, loader.assetBundle);
            lstLoading.Remove(filepath);
        }
        else
        {
            // A repeat request only waits, and the first request stores the bundle.
            WWW tmp = lstLoading[filepath];
            if (tmp != null)
            {
                yield return tmp;
            }
        }
    }
}
