/*
 * BeginFind searches this object and all of its descendants for names matching FindName under the
 * two option flags, then logs the match count and each path, or a not-found message.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// 查找指定节点下是否存在指定名字的节点
/// </summary>
public class ToolScript_FindGameObjectByName : MonoBehaviour {

	/// <summary>
	/// 查找的名字
	/// </summary>
	public string FindName = string.Empty;
	/// <summary>
	/// When false, both names are upper-cased before they are compared.
	/// </summary>
	public bool CaseSensitive = true;
	/// <summary>
	/// When false, a match only needs FindName to appear inside the node name, e.g. "Btn" matches
	/// "CloseBtn1".
	/// </summary>
	public bool WholeWordsOnly = true;

	public void BeginFind()
	{
		if (string.IsNullOrEmpty(FindName))
		{
			Debug.Log("查找名字为空");
			return;
		}
		string findName = FindName;
		Transform[] tfs = getTransformsByName(transform,findName);
		if (tfs.Length > 0)
		{
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.AppendLine(string.Format("共找到{0}条记录,点击在下面查看全部记录",tfs.Length));
			foreach (Transform tf in tfs)
			{
				strBuilder.AppendLine(string.Format("路径:{0}", GSEditorHelper.GetTransformPath(tf)));
			}
			// The builder is logged through its ToString: the count line, then one line per path.
			Debug.Log(strBuilder);
		}
		else
		{
			Debug.Log(string.Format("未在{0}里找到{1}的记录", transform.name, findName));
		}
	}

	private Transform[] getTransformsByName(Transform tf, string findName)
	{
		List<Transform> tfList = new List<Transform>();
		// The search starts at the given node itself, so this object's own name can match.
		getTransformsByName(tfList,tf, findName);
		return tfList.ToArray();
	}

	private void getTransformsByName(List<Transform> tfList, Transform tf, string findName)
	{
		if (isEquals(tf.name, findName))
		{
			tfList.Add(tf);
		}

		for (int i = 0; i < tf.childCount; i++)
		{
			getTransformsByName(tfList,tf.GetChild(i), findName);
		}
	}

	private bool isEquals(string name1, string name2)
	{
		if (CaseSensitive == false)
		{
			name1 = name1.ToUpper();
			name2 = name2.ToUpper();
		}
		if (WholeWordsOnly)
		{
			return name1 == name2;
		}
		else
		{
			return name1.Contains(name2);
		}
	}
}
