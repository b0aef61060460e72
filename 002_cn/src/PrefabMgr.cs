/*
 * Caches Unity assets by name so each is loaded once: AssetBundles registered through AddAsset,
 * objects loaded from them or elsewhere, and audio clips, each kept in its own Hashtable. The
 * getters look in the cache first. If the name is not cached, they load a few fixed names from
 * Resources, otherwise ask LoadConfigData which bundle holds the name, and with no config they
 * search the project's Game/ResFile folder and load by path. A bundle must already be registered
 * for a bundle-backed lookup to succeed. The Del methods drop cache entries and unload bundles,
 * and ReleaseAll finishes with Resources.UnloadUnusedAssets.
 */
using System;
using System.Collections;
using UnityEngine;

public
class PrefabMgr
{
    // Singleton instance
    private static PrefabMgr instPrefabMgr;
    

    // Client Config Data In Memory
    private int loadCount = 0;
    /// <summary>
    /// Registered bundles, keyed by name; loadCount tracks how many are held and is kept in step by
    /// AddAsset and the Del methods.
    /// </summary>
    private Hashtable assetMap = new Hashtable();
    /// <summary>
    /// Names marked by SetUsedAsset; the stored value is always true and only the key's presence
    /// matters. DelAsset clears the mark but still unloads the bundle.
    /// </summary>
    private Hashtable assetUsedMap = new Hashtable();
    /// <summary>
    /// Cached GameObjects, plus the Textures stored by GetUITexture, keyed by the requested name.
    /// </summary>
    private Hashtable prefabMap = new Hashtable();
    /// <summary>
    /// Audio clips are kept apart from prefabMap, so the same name can be cached in both maps.
    /// </summary>
    private Hashtable audioClipMap = new Hashtable();

    /// <summary>
    /// Creates the shared instance on the first call and returns it on every later call.
    /// </summary>
    public static PrefabMgr Instance()
    {
        if (instPrefabMgr == null)
        {
            instPrefabMgr = new PrefabMgr();
        }

        return instPrefabMgr;
    }

    /// <summary>
    /// A name that is already registered is ignored: the first bundle is kept and loadCount is left
    /// unchanged.
    /// </summary>
    public void AddAsset(string assetName, AssetBundle asset)
    {
        if (assetMap.ContainsKey(assetName))
        {
            return;
        }

        assetMap.Add(assetName, asset);
        loadCount++;
    }

    /// <summary>
    /// Steps run in order: clear the used mark, drop the cached object stored under the bundle's
    /// own name, drop the objects UIBaseData lists for it, then unload. With unload true, Unity
    /// also destroys objects already loaded from the bundle; with false they survive. If the stored
    /// bundle is null, the entry and the count stay as they are.
    /// </summary>
    public void DelAsset(string assetName, bool unload = false)
    {
        if (!assetMap.ContainsKey(assetName))
        {
            return;
        }

        if (assetUsedMap.ContainsKey(assetName))
        {
            UnsetUsedAsset(assetName);
        }

        AssetBundle asset = (AssetBundle)assetMap[assetName];
        if (asset != null)
        {
            DelPrefab(assetName);
            SearchAndDelPrefabs(assetName);
            asset.Unload(unload);
            assetMap.Remove(assetName);
            loadCount--;
        }
    }

    /// <summary>
    /// Drops the cached objects listed for the bundle but keeps the bundle loaded and registered,
    /// so a later GetPrefab loads them again from it.
    /// </summary>
    public void ReleasePrefabInAsset(string assetName)
    {
        if (!assetMap.ContainsKey(assetName))
        {
            return;
        }
        AssetBundle asset = (AssetBundle)assetMap[assetName];
        if (asset != null)
        {
            SearchAndDelPrefabs(assetName);
        }
    }

    /// <summary>
    /// 清除所有ICON
    /// </summary>
    public void DelAllIconAsset()
    {
        // Keys are copied first because removing from a Hashtable while enumerating its Keys would
        // invalidate the enumerator.
        ArrayList list = new ArrayList(assetMap.Keys);
        for (int i = 0; i < list.Count; i++)
        {
            string assetName = (string)list[i];
            // Only the first character decides: e.g. "7001" is removed and "1007" is kept. An
            // empty name would make Substring throw.
            string type = assetName.Substring(0, 1);
            if (type.Equals("7"))
            {
                AssetBundle asset = (AssetBundle)assetMap[assetName];
                if (asset != null)
                {
                    assetMap.Remove(assetName);
                    DelPrefab(assetName);
                    // Unlike DelAsset, this path skips the used mark and the UIBaseData path list,
                    // and Unload(false) keeps objects already loaded from the bundle.
                    asset.Unload(false);
                    loadCount--;
                }
            }
        }
    }

    /// <summary>
    /// 清除所有PREFAB
    /// </summary>
    public void DelAllPrefab()
    {
        ArrayList list = new ArrayList(prefabMap.Keys);
        for (int i = 0; i < list.Count; i++)
        {
            string pfbName = (string)list[i];
            DelPrefab(pfbName);
            // Passes the prefabMap key to the audio map; remaining clips are removed in the loop
            // below.
            DelAudioPrefab(pfbName);
        }
        // A fresh copy of the keys is taken because the first loop may already have removed some
        // clips.
        ArrayList audioList = new ArrayList(audioClipMap.Keys);
        for (int i = 0; i < audioList.Count; i++)
        {
            DelAudioPrefab((string)audioList[i]);
        }
    }

    private void SearchAndDelPrefabs(string assetName)
    {
        // UIBaseData returns names joined by '|'; e.g. "A||B" deletes A and B and skips the empty
        // piece. A null or empty string deletes nothing.
        string pathstr = UIBaseData.GetInst().GetPath(assetName);
        if (pathstr != null && pathstr.Length > 0)
        {
            string[] paths = pathstr.Split('|');
            for (int i = 0; i < paths.Length; i++)
            {
                if (paths[i].Length == 0)
                {
                    continue;
                }
                DelPrefab(paths[i]);
            }
        }
    }

    /// <summary>
    /// An existing entry wins; a second add under the same name is ignored.
    /// </summary>
    public void AddPrefab(string pfbName, UnityEngine.Object obj)
    {
        if (prefabMap.ContainsKey(pfbName))
        {
            return;
        }

        prefabMap.Add(pfbName, obj);
    }

    public void DelPrefab(string pfbName)
    {
        if (!prefabMap.ContainsKey(pfbName))
        {
            return;
        }
        // A null entry stays in the map, and GetPrefab then returns that null from the cache
        // without trying to load again.
        if (prefabMap[pfbName] == null) { return; }
        // This is an exact runtime-type comparison, so only GameObject and DataStore entries are
        // removed; textures from GetUITexture stay cached. Setting the local to null only drops
        // this reference and does not destroy the object.
        if (prefabMap[pfbName].GetType().Equals(typeof(GameObject)) == true)
        {
            GameObject obj = (GameObject)prefabMap[pfbName];

            prefabMap.Remove(pfbName);
            obj = null;
        }
        else if (prefabMap[pfbName].GetType().Equals(typeof(DataStore)) == true)
        {
            UnityEngine.Object obj = (UnityEngine.Object)prefabMap[pfbName];
            Debug.Log("DelPrefab:" + pfbName + " Obj:" + obj);
            obj = null;
            prefabMap.Remove(pfbName);
        }
    }

    public void DelAudioPrefab(string pfbName)
    {
        if (!audioClipMap.ContainsKey(pfbName))
        {
            return;
        }
        if (audioClipMap[pfbName] == null) { return; }
        // Same removal rule as DelPrefab, limited to AudioClip entries; null entries are left in
        // place.
        if (audioClipMap[pfbName] is AudioClip)
        {
            AudioClip obj = (AudioClip)audioClipMap[pfbName];
            audioClipMap.Remove(pfbName);
            obj = null;
        }
    }

    public void ReleaseAll()
    {
        // Icon bundles go first, then cached objects and clips; UnloadUnusedAssets comes last so
        // Unity can free whatever no longer has references.
        DelAllIconAsset();
        DelAllPrefab();

        Resources.UnloadUnusedAssets();
    }

    public void PrintAssetMap()
    {
        string ret = string.Empty;
        // Produces e.g. "~~In Memory Asset:2 Asset List: | a | b" for two bundles named a and b.
        ArrayList list = new ArrayList(assetMap.Keys);
        for (int i = 0; i < list.Count; i++)
        {
            ret += " | " + list[i];
        }

        GDebug.Log5("~~In Memory Asset:" + loadCount + " Asset List:" + ret);
    }

    public void PrintPrefabMap()
    {
        string ret = string.Empty;
        ArrayList list = new ArrayList(prefabMap.Keys);
        for (int i = 0; i < list.Count; i++)
        {
            ret += " | " + list[i];
        }

        GDebug.Log5("~~ In Memory Prefab:" + ret);
    }

    /// <summary>
    /// Returns null both for an unregistered name and for a name registered with a null bundle.
    /// </summary>
    public AssetBundle GetAsset(string assetName)
    {
        if (!assetMap.ContainsKey(assetName))
        {
            return null;
        }

        AssetBundle asset = (AssetBundle)assetMap[assetName];
        return asset;
    }

    public void SetUsedAsset(string assetName)
    {
        if (!assetUsedMap.ContainsKey(assetName))
        {
            assetUsedMap.Add(assetName, true);
        }
    }

    public void UnsetUsedAsset(string assetName)
    {
        if (assetUsedMap.ContainsKey(assetName))
        {
            assetUsedMap.Remove(assetName);
        }
    }

    /// <summary>
    /// Lookup order is: cache, then the three Resources names, then the bundle named by
    /// LoadConfigData, then the path search when there is no config.
    /// </summary>
    public GameObject GetPrefab(string pfbName)
    {
        GameObject pfb = null;

        if (prefabMap.Contains(pfbName))
        {
            pfb = (GameObject)prefabMap[pfbName];

        }
        else if (pfbName.Equals("AtlasReconnect") || pfbName.Equals("Reconnection") || pfbName.Equals("BorderForPad"))
        {
            pfb = (GameObject)Resources.Load(pfbName, typeof(GameObject));
            if (pfb != null)
            {
                prefabMap.Add(pfbName, pfb);
            }
        }
        else if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string assetName = LoadConfigData.GetInst().GetAssetName(pfbName);

            AssetBundle asset = null;
            if (assetMap.Contains(assetName))
            {
                asset = (AssetBundle)assetMap[assetName];
            }
            else
            {
                // Nothing is cached when the bundle is not registered, so a later call made after
                // AddAsset can still load it.
                return null;
            }
            if (pfbName != null && asset != null)
            {
                pfb =  (GameObject)asset.Load(pfbName, typeof(GameObject));
                // The result is cached even when Load returns null.
                prefabMap.Add(pfbName, pfb);
            }
        }
        else
        {
            // With no config, the name is searched under Game/ResFile; an empty path means not
            // found, and then nothing is cached.
            string path = GetFilePath(pfbName);
            if (path.Length > 0)
            {
                pfb = (GameObject)Resources.LoadAssetAtPath(path, typeof(GameObject));
                if (pfb != null)
                {
                    prefabMap.Add(pfbName, pfb);
                }
            }                      
        }

        return pfb;
    }

    public Texture GetUITexture(string pfbName)
    {
        Texture pfb = null;

        if (prefabMap.Contains(pfbName))
        {
            pfb = (Texture)prefabMap[pfbName];
        }
        else if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string assetName = LoadConfigData.GetInst().GetAssetName(pfbName);
            AssetBundle asset = null;
            if (assetMap.Contains(assetName))
            {
                asset = (AssetBundle)assetMap[assetName];
            }
            else
            {
                return null;
            }
            if (pfbName != null && asset != null)
            {
                // The as-cast yields null when the loaded object is not a texture, and that null
                // is cached too.
                pfb = asset.Load(pfbName) as Texture;
                prefabMap.Add(pfbName, pfb);
            }
        }
        else
        {
            string path = GetFilePath(pfbName);
            if (path.Length > 0)
            {
                pfb = Resources.LoadAssetAtPath(path, typeof(Texture)) as Texture;
                if (pfb != null)
                {
                    prefabMap.Add(pfbName, pfb);
                }
            }
        }

        return pfb;
    }

    /// <summary>
    /// Clips use audioClipMap rather than prefabMap, so DelPrefab and the bundle-deletion paths do
    /// not touch them.
    /// </summary>
    public AudioClip GetAudioClip(string clipName)
    {
        AudioClip clip = null;

        if (audioClipMap.Contains(clipName))
        {
            clip = (AudioClip)audioClipMap[clipName];
        }
        else if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string assetName = LoadConfigData.GetInst().GetAssetName(clipName);
            AssetBundle asset = null;
            if (assetMap.Contains(assetName))
            {
                asset = (AssetBundle)assetMap[assetName];
            }
            else
            {
                return null;
            }
            clip = (AudioClip)asset.Load(clipName, typeof(AudioClip));
            audioClipMap.Add(clipName, clip);
        }
        else
        {
            string path = GetFilePath(clipName);
            // There is no empty-path check here, and the result is cached even when nothing is
            // loaded.
            clip = (AudioClip)Resources.LoadAssetAtPath(path, typeof(AudioClip));
            audioClipMap.Add(clipName, clip);
        }

        return clip;
    }

    public UIAtlas GetAtlas(string pfbName)
    {
        UIAtlas pfb = null;
        // Goes through GetPrefab, so the atlas GameObject ends up cached in prefabMap under
        // pfbName.
        GameObject prefab = GetPrefab(pfbName);
        if (prefab != null)
        {
            pfb = prefab.GetComponent<UIAtlas>();
        }

        return pfb;
    }

    public Texture GetTexture(string pfbName)
    {
        Texture texture = GetUITexture(pfbName);

        return texture;
    }

    #region iPhone

    /// <summary>
    /// 缓存找到的prefab路径
    /// </summary>
    private string prefabPath = string.Empty;

    /// <summary>
    /// 按照名字获取路径
    /// </summary>
    private string GetFilePath(string name)
    {
        // The result lives in a field shared across the recursion; clearing it first makes a
        // failed search return an empty string.
        prefabPath = string.Empty;
        SearchFile(Application.dataPath + "/Game/ResFile", name);

        return prefabPath;
    }

    /// <summary>
    /// 搜索prefab
    /// </summary>
    private void SearchFile(string path, string name)
    {

        // Subdirectories are searched before this folder's own files, and each match overwrites
        // prefabPath, so with duplicate names the last one visited wins.
        string[] directory = System.IO.Directory.GetDirectories(path);
        string[] file = System.IO.Directory.GetFiles(path);

        foreach (string dir in directory)
        {
            SearchFile(dir, name);

        }

        foreach (string fileName in file)
        {
            // The test uses Contains rather than EndsWith, so "Map.prefab.meta" passes the first
            // check and is then dropped by the .meta check.
            if (fileName.Contains(".prefab") || fileName.Contains(".mp3") || fileName.Contains(".ogg") || fileName.Contains(".wav") || fileName.Contains(".aif") || fileName.Contains(".png"))
            {
                if (fileName.Contains(".meta"))
                {
                    continue;
                }
                ListObjectPath(fileName, name);
            }
        }
    }

    /// <summary>
    /// 寻找指定名字的prefab文件
    /// </summary>
    private void ListObjectPath(string path, string name)
    {
        // Accepts either '\' or '/' as the separator before the file name.
        int index1 = Math.Max(path.LastIndexOf("\\"), path.LastIndexOf("/"));
        int endIndex = path.LastIndexOf(".");
        // E.g. "C:\p\Assets\Game\ResFile\UI\Map.prefab" gives index1 at the last '\', endIndex at
        // the dot, and fileName "Map"; the comparison that follows is case-sensitive.
        string fileName = path.Substring(index1 + 1, endIndex - index1 - 1);// 文件名
        if (fileName.Equals(name))//查找指定的文件名
        {
            prefabPath = path;
            prefabPath = prefabPath.Replace("\\", "/");
            // Cuts the path so it starts at "Assets", e.g. "Assets/Game/ResFile/UI/Map.prefab",
            // the project-relative form LoadAssetAtPath takes.
            index1 = prefabPath.IndexOf("Assets");
            prefabPath = prefabPath.Substring(index1);
        }
    }

    #endregion
}
