/*
 * Adds click-sound components to button sprites in every prefab under the project's Assets folder.
 * When StarFind is set, Update calls BeginFind. BeginFind collects prefab file names, minus the
 * extension and minus names dropped by isFilter, then runs four passes in findPrefabImage. Each
 * pass loads every named prefab through PrefabMgr, walks its hierarchy and collects UISprites
 * whose atlas and sprite name are in that pass's ItemManager list. It logs their transform paths,
 * then adds component T to each matching sprite's parent if that parent has a BoxCollider and no
 * button sound yet.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;

[ExecuteInEditMode]
public class AddButtonSound : MonoBehaviour
{
    /// <summary>
    /// A one-shot trigger: Update sets it back to false before calling BeginFind, so each time it
    /// is set, one scan runs.
    /// </summary>
    public bool StarFind = false;
    public bool FilterHeroPrefabs = true;//是否过滤到角色的预制件，场景中存在大量的角色头像，而这些头像都是由其他系统生成和销毁的。
    private Item[] items;
    private List<string> _prefabNames = new List<string>();
    private string _path;
    private static int num = 0;

    void Update()
    {
        if (StarFind == true)
        {
            StarFind = false;
            BeginFind();
        }

    }

    void Start()
    {
        Debug.Log("In Start");
    }

    public void BeginFind()
    {
        // findAllPrefabs reads _path through getPrefabNames, so the path must be set before the
        // prefab list is built.
        _path = Application.dataPath;
        _prefabNames = findAllPrefabs();

        num = 0;
        Debug.Log(string.Format("{0}  初步找到{1}个预制件", DateTime.Now, _prefabNames.Count));

        findPrefabImage(_prefabNames);
    }

    /// <summary>
    /// Every prefab is scanned first and the components are added only afterwards. T is the
    /// component type this pass adds, and items is the atlas and sprite list the pass matches
    /// against.
    /// </summary>
    private void find<T>(Item[] items, List<string> prefabNames) where T : ButtonSoundBase
    {
        List<UISprite> itemList = new List<UISprite>();

        foreach (var prefab in prefabNames)
        {
            // Prefabs are looked up by bare file name, and a name that returns null is skipped.
            GameObject go = PrefabMgr.Instance().GetPrefab(prefab);
            if (go != null)
            {
                findImage(items, itemList, go.transform);
            }
        }
        StringBuilder sb = new StringBuilder(string.Format("{0} 找到符合条件的UISprite控件{1}个:\n", DateTime.Now, itemList.Count));

        foreach (var item in itemList)
        {
            sb.Append(GSEditorHelper.GetTransformPath(item.transform) + "\n");
        }

        Debug.Log(sb.ToString());

        addButtonSoundScript<T>(itemList);
    }



    /// <summary>
    /// Four passes run in a fixed order. Both the ChuangKou and GongNeng lists get
    /// ButtonSound_OperationWindow. A parent that already reports a button sound from an earlier
    /// pass is skipped by addButtonSoundScript.
    /// </summary>
    void findPrefabImage(List<string> prefabNames)
    {
        find<ButtonSound_Default>(ItemManager.GetDefaultItems(), prefabNames);

        find<ButtonSound_OperationWindow>(ItemManager.GetChuangKouItems(), prefabNames);

        find<ButtonSound_TabButton>(ItemManager.GetQieYeItems(), prefabNames);

        find<ButtonSound_OperationWindow>(ItemManager.GetGongNengItems(), prefabNames);
    }

    /// <summary>
    /// 添加点击声音组件
    /// </summary>
    /// <param name="itemList"></param>
    void addButtonSoundScript<T>(List<UISprite> itemList) where T : ButtonSoundBase
    {
        // The component goes on the sprite's parent, not on the sprite itself. Sprites with no
        // parent are skipped.
        for (int i = 0; i < itemList.Count; i++)
        {                   
            if (itemList[i].transform.parent != null)
            {            
                Transform parent = itemList[i].transform.parent;
                if (parent.GetComponent<BoxCollider>() != null)//按钮有包围盒
                {
                    // Because of this check, running the scan again does not stack a second sound
                    // component on a parent where GetButtonSound finds one.
                    if (null == ButtonSoundBase.GetButtonSound<ButtonSoundBase>(parent.gameObject))
                    {
                        parent.gameObject.AddComponent<T>();
                    }
                }
            }
        }
    }

    List<string> findAllPrefabs()
    {
        List<string> prefabNames = new List<string>();

        getPrefabNames(prefabNames, _path);
        return prefabNames;
    }

    /// <summary>
    /// Depth-first walk: a node is tested before its children, so itemList comes out in hierarchy
    /// order. Callers pass a prefab's root transform, which is non-null.
    /// </summary>
    private void findImage(Item[] items, List<UISprite> itemList, Transform tf)
    {
        if (tf != null)
        {
            UISprite uiSprite = tf.GetComponent<UISprite>();

            // Sprites with no atlas are never collected.
            if (uiSprite != null && uiSprite.atlas != null)
            {
                if (canAdd(items,uiSprite) == true)
                {
                    itemList.Add(uiSprite);
                }
            }
        }

        for (int i = 0; i < tf.childCount; i++)
        {
            findImage(items, itemList, tf.GetChild(i));
        }
    }

    /// <summary>
    /// 检测是否有资格添加点击声音
    /// </summary>
    /// <param name="items"></param>
    /// <param name="uiSprite"></param>
    /// <returns></returns>
    private bool canAdd(Item[] items, UISprite uiSprite)
    {
        // A sprite matches only if an item's TuJiName equals the atlas name and its exact sprite
        // name is in that item's TuPianNames. For example, atlas BXJG_AtlasToggle with sprite
        // Toggle37 matches the ChuangKou list. Repeated names in a list are harmless, because the
        // method returns on the first hit.
        if (uiSprite.atlas != null)
        {
            foreach (var item in items)
            {
                if (item.TuJiName == uiSprite.atlas.name)
                {
                    foreach (var spriteName in item.TuPianNames)
                    {
                        if (spriteName == uiSprite.spriteName)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 找出所有的预制件
    /// </summary>
    /// <param name="prefabNames"></param>
    /// <param name="path"></param>
    private void getPrefabNames(List<string> prefabNames, string path)
    {
        // Searches the folder and all of its subfolders.
        string[] files = Directory.GetFiles(path, "*.prefab", SearchOption.AllDirectories);

        foreach (var file in files)
        {
            // The last backslash or forward slash separator is used. Example: "C:\\a\\Btn.prefab"
            // gives index 4, length 10, name "Btn".
            int index = Math.Max(file.LastIndexOf("\\"), file.LastIndexOf("/"));

            // The name ends at the last dot, so "UI.Main.prefab" gives "UI.Main".
            int length = file.LastIndexOf(".");

            string prefabName = file.Substring(index + 1, length - index - 1);

            if (isFilter(prefabName))
            {
                continue;
            }

            prefabNames.Add(prefabName);
        }
    }

    /// <summary>
    /// Drops names longer than five characters whose first five characters parse as an int. For
    /// example, "10023_head" is dropped, "Btn_Close" is kept, and "12345" is kept because its
    /// length is exactly 5. int.TryParse also accepts a leading sign, so "-1234x" is dropped.
    /// </summary>
    private bool isFilter(string file)
    {
        if (FilterHeroPrefabs == true && file.Length > 5)
        {
            string nums = file.Substring(0, 5);

            int num = 0;

            if (int.TryParse(nums, out num) == true)
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// One atlas name paired with the sprite names in that atlas that count as clickable; canAdd reads
/// it.
/// </summary>
public class Item
{
    public string TuJiName { get; set; }
    public string[] TuPianNames { get; set; }
}

/// <summary>
/// Each getter builds a new array on every call. findPrefabImage pairs each list with the sound
/// component type to add.
/// </summary>
public class ItemManager
{
    public static Item[] GetDefaultItems()
    {
        var items = new Item[]{
            new Item(){TuJiName="BXJG_AtlasBoss",TuPianNames=new string[]{"Boss_chai_tu_03","Boss_chai_tu_11","Boss_chai_tu_27"}},
           new Item(){TuJiName="BXJG_AtlasAdventure",TuPianNames=new string[]{"Adventure_79","Adventure_80","Adventure_75","Adventure_76","jiangci_33","jiangci_36","jiangci_37"}},
            new Item(){TuJiName="BXJG_AtlasFollowerFormation",TuPianNames=new string[]{"Follower86","Follower88","Follower98","Follower99","Follower107","Follower86"}},
             new Item(){TuJiName="BXJG_AtlasLanded1",TuPianNames=new string[]{"deng_lu_82","deng_lubuchong_14","deng_lubuchong_16"}},
             new Item(){TuJiName="BXJG_AtlasMainUI",TuPianNames=new string[]{"jineng_3","jing_pai_qie_tu_19","jing_pai_qie_tu_21","MainUI103","MainUI104","MainUI105","MainUI106","MainUI107"}},
               new Item(){TuJiName="BXJG_AtlasPosition",TuPianNames = new string[]{"shang1","shang2","xia3","xia4","huanzhuang_an_niu","yuan_an_niu1"}},
               new Item(){TuJiName="BXJG_AtlasShop",TuPianNames=new string[]{"Boss_chai_tu_82"}},
               new Item(){TuJiName="BXJG_AtlasToggle",TuPianNames=new string[]{"Toggle108","Toggle109","Toggle39","Toggle40","Toggle41","Toggle75"}},
               new Item(){TuJiName="BXJG_AtlasMainUI2",TuPianNames=new string[]{"jiantou3","jiantou4","_16","kongbai"}} 
        
        };

        return items;
    }

    public static Item[] GetQieYeItems()
    {
        var items = new Item[]{
                
                  new Item(){TuJiName="BXJG_AtlasFollowerFormation",TuPianNames=new string[]{"chong_dong_jiem_mian_12","chong_dong_jiem_mian_14","FollowerFormation38","FollowerFormation39","FollowerFormation40","FollowerFormation41","FollowerFormation66","FollowerFormation67","FollowerFormation68","FollowerFormation69","FollowerFormation70","FollowerFormation83","FollowerFormation85","FollowerFormation87","FollowerFormation89","FollowerFormation91","System15","System16","System17","System18"}},
            new Item(){TuJiName="BXJG_AtlasMainUI",TuPianNames=new string[]{"Follower_48","Follower_49"}},
               new Item(){TuJiName="BXJG_AtlasToggle",TuPianNames=new string[]{"Toggle3","Toggle9"}},
             };

        return items;
    }

    public static Item[] GetChuangKouItems()
    {
        var items = new Item[]{
            
         new Item(){TuJiName="BXJG_AtlasFollowerFormation",TuPianNames=new string[]{"System19","System21"}},
           new Item(){TuJiName="BXJG_AtlasToggle",TuPianNames=new string[]{"Toggle37"}},
            };

        return items;
    }

    public static Item[] GetGongNengItems()
    {
        var items = new Item[]{
            
         new Item(){TuJiName="BXJG_AtlasMainUI2",TuPianNames=new string[]{"MainUI45","MainUI47","MainUI49","MainUI51","MainUI53","MainUI55","MainUI57","MainUI59","MainUI61","MainUI63","MainUI65","MainUI67","MainUI69","MainUI71","MainUI73","MainUI75","MainUI77","MainUI79","MainUI81"}},
            };

        return items;
    }
}
