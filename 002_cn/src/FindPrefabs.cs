/*
 * Editor helpers for finding which prefabs use a given sprite from a given atlas. BeginFind checks
 * that the atlas is set, the sprite name is not empty and the atlas holds that sprite, logging and
 * returning at the first failed check. getPrefabNames lists the .prefab files under _path, reduces
 * each to a bare name and drops filtered ones. findPrefabImage loads each name through PrefabMgr,
 * collects every UISprite in the hierarchy whose atlas and sprite name match the inspector fields,
 * and logs the count and paths built by GSEditorHelper.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class FindPrefabNames : MonoBehaviour
{
    /// <summary>
    /// Compared to spriteName with ==, so a match is exact and case-sensitive.
    /// </summary>
    public string FindSpriteName = string.Empty;
    public UIAtlas FindAtlas;
    //跳过被英雄引用的prefab
    public bool FilterHeroPrefabs = true;

    #region Unity Event

    private static int num = 0;

    void Start()
    {
        Debug.Log("In Start");
    }

    #endregion

    #region Private Method

    //开始查找
    public void BeginFind()
    {
        if (FindAtlas == null)
        {
            GDebug.Log5("图集不能为空");
            return;
        }
        if (string.IsNullOrEmpty(FindSpriteName))
        {
            GDebug.Log5("查找图片名不能为空");
            return;
        }
        UIAtlas.Sprite sprite = FindAtlas.GetSprite(FindSpriteName);
        if (sprite == null)
        {
            GDebug.Log5(string.Format("未在{0}图集中找到图片{1}", FindAtlas.name, FindSpriteName));
            return;
        }
    }

    private List<string> _prefabNames = new List<string>();
    string _path=string.Empty;

    private void findPrefabImage(List<string> prefabNames)
    {
        List<UISprite> uiSpriteList = new List<UISprite>();
        foreach (string prefabName in prefabNames)
        {
            // Names that PrefabMgr does not return are skipped without any message.
            GameObject prefab = PrefabMgr.Instance().GetPrefab(prefabName);
            if (prefab != null)
            {
                findImage(uiSpriteList, prefab.transform);
            }
        }
        StringBuilder str = new StringBuilder(string.Format("{0}  AtlasName:{1} SpriteName:{2}\n找到符合条件的UISprite控件{3}个:\n", DateTime.Now, FindAtlas.name, FindSpriteName, uiSpriteList.Count));
        foreach (UISprite uiSprite in uiSpriteList)
        {
            str.Append(GSEditorHelper.GetTransformPath(uiSprite.transform) + "\n");

        }
        Debug.Log(str.ToString());
    }

    //查找指定文件夹下的所有Prefab
    private List<string> findAllPrefabs()
    {
        List<string> prefabNames = new List<string>();
        getPrefabNames(prefabNames, _path);
        return prefabNames;
    }

    private void findImage(List<UISprite> itemList, Transform tf)
    {
        if (tf != null)
        {
            UISprite tfComp = tf.GetComponent<UISprite>();
            if (tfComp != null &&
                tfComp.atlas != null &&
                tfComp.atlas == FindAtlas &&
                tfComp.spriteName == FindSpriteName)
            {
                itemList.Add(tfComp);
            }
        }
        //查找子物体
        for (int i = 0; i < tf.childCount; i++) {findImage(itemList, tf.GetChild(i));}
    }

    private void getPrefabNames(List<string> prefabNames, String path)
    {
        // SearchOption.AllDirectories includes every subfolder of path.
        string[] prefabPathArray = Directory.GetFiles(path, "*.prefab", SearchOption.AllDirectories);
        foreach (string prefabPath in prefabPathArray)
        {
            // The name is taken between the last backslash or slash and the last dot, e.g.
            // "a\\b\\10023_x.prefab" gives "10023_x".
            int index1 = Math.Max(prefabPath.LastIndexOf("\\"), prefabPath.LastIndexOf("/"));
            int index2 = prefabPath.LastIndexOf(".");
            string prefabName = prefabPath.Substring(index1 + 1, index2 - index1 - 1);
            if (isFilter(prefabName))
            {
                continue;
            }
            prefabNames.Add(prefabName);
        }
    }

    private bool isFilter(string file)
    {
        // With the filter on, a name longer than five characters is skipped when its first five
        // characters parse as an int. "10023_x" gives "10023" and is skipped, and "-1234_a" also
        // parses and is skipped. "12345" is kept because its length is not above five.
        if (FilterHeroPrefabs && file.Length > 5)
        {
            string str = file.Substring(0, 5);
            int num = 0;
            if (int.TryParse(str, out num))
            {
                return true;
            }
        }
        return false;
    }

    #endregion
}

public class GSEditorHelper
{
    //获取根节点到此节点的路径
    public static string GetTransformPath(Transform tf)
    {
        // Recurses up to the root and joins the names with "/", e.g. Btn under Panel under UIRoot
        // gives "UIRoot/Panel/Btn".
        if (tf.parent == null)
        {
            return tf.name;
        }
        else
        {
            return GetTransformPath(tf.parent) + "/" + tf.name;
        }
    }
}
