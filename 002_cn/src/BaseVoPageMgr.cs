/*
 * Splits a list into pages of at most 50 items. BaseVoPage holds one page and reports each add as
 * Full, Error or Normal instead of throwing. BaseVoPageMgr rebuilds its pages from a source list,
 * starting a new page every 50 items. GetPage clamps any index into the range of existing pages.
 */
using System.Collections.Generic;

/// <summary>
/// 用来装载任意数据,做分页使用
/// </summary>
public class BaseVoPage<T>
{
    /// <summary>
    /// Cap on items per page; once Count reaches it, both AddItem overloads return Full.
    /// </summary>
    private readonly int MAXSIZE = 50;
    private List<T> lstChapter = new List<T>();
    public BaseVoPage()
    {
    }

    public List<T> GetList()
    {
        return lstChapter;
    }

    public ChapterState AddItem(T item)
    {
        if (lstChapter == null)
        {
            return ChapterState.Null;
        }
        if (lstChapter.Count >= MAXSIZE)
        {
            return ChapterState.Full;
        }
        lstChapter.Add(item);
        return ChapterState.Normal;
    }

    public ChapterState AddItem(int index, T item)
    {
        if (lstChapter == null)
        {
            return ChapterState.Null;
        }
        if (lstChapter.Count >= MAXSIZE)
        {
            return ChapterState.Full;
        }
        // An index past Count is refused, as Insert could not place it.
        if (index < 0 || index >= MAXSIZE || index > lstChapter.Count)
        {
            return ChapterState.Error;
        }
        lstChapter.Insert(index, item);
        return ChapterState.Normal;
    }

    /// <summary>
    /// Equality is decided by List.Contains and IndexOf, so only the first equal element is
    /// replaced. Returns false when no element matches.
    /// </summary>
    public bool UpdateItem(T item)
    {
        if (lstChapter == null)
        {
            return false;
        }
        if (!lstChapter.Contains(item))
        {
            return false;
        }
        var index = lstChapter.IndexOf(item);
        lstChapter[index] = item;
        return true;
    }

    public enum ChapterState
    {
        Null = 0,
        Full,
        Normal,
        Error
    }
}

/// <summary>
/// 用来装载任意数据,做分页用
/// </summary>
public class BaseVoPageMgr<T>
{
    private List<BaseVoPage<T>> lst = new List<BaseVoPage<T>>();
    public readonly int MAXSIZE = 50;
    public BaseVoPageMgr()
    {
    }

    public BaseVoPageMgr(List<T> list)
    {
        AddList(list);
    }

    /// <summary>
    /// Example with 3 pages: index -2 returns page 0 and index 7 returns page 2. Returns null when
    /// there are no pages.
    /// </summary>
    public List<T> GetPage(int index)
    {
        if (lst == null || lst.Count == 0)
        {
            return null;
        }
        if (index < 0)
        {
            index = 0;
        }
        else if (index >= lst.Count)
        {
            index = lst.Count - 1;
        }

        BaseVoPage<T> bvp = lst[index];
        if (bvp == null)
        {
            return null;
        }
        return bvp.GetList();
    }

    public void AddList(List<T> list)
    {
        // Existing pages are dropped first, so AddList replaces the paging instead of adding to
        // it.
        if (lst != null || lst.Count > 0)
        {
            lst.Clear();
        }
        if (list == null)
        {
            return;
        }

        int pageIndex = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // Example with 120 items: new pages start at i = 0, 50 and 100, giving pages of 50, 50
            // and 20. A null or empty list leaves zero pages.
            if (i % MAXSIZE == 0)
            {
                pageIndex++;
                var bvp = new BaseVoPage<T>();
                lst.Add(bvp);
            }
            BaseVoPage<T> basePage = lst[pageIndex - 1];
            basePage.AddItem(list[i]);
        }
    }

    public int GetPageCount()
    {
        if (lst == null)
        {
            return 0;
        }
        return lst.Count;
    }
}
