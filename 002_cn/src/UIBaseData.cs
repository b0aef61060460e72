/*
 * Singleton table that maps a key to a child path under a given parent. GetPath returns the stored
 * path or null, and GetObject resolves that path with Transform.FindChild. GetObject returns null
 * with a log line when the key is unknown or no child matches. For a null parent it returns null
 * without logging.
 */
using UnityEngine;
using System.Collections;

public class UIBaseData {

	public  UIBaseData()
	{
	}

	private System.Collections.IDictionary jdTable;

	private static UIBaseData inst = new UIBaseData();

	public static UIBaseData GetInst()
	{
		return inst;
	}

	public void SetBaseData( System.Collections.IDictionary jd )
	{
		jdTable = jd;
	}

	public string GetPath( string key )
	{
		if( jdTable == null || !jdTable.Contains( key ) )
		{
			return null;
		}
		
		return jdTable[ key ].ToString();
	}

	public GameObject GetObject( string key, GameObject parent )
	{
		GameObject go = null;
		if( parent != null )
		{
			string self = GetPath ( key );
			if( self == null )
			{
				GDebug.Log5 ( " UIBaseData -> GetObject 函数根据 key 值 FindChild 为空 !!! key = " + key
				             +" path = " + self + " parent = " + parent );
				return null;
			}
			Transform  ts  = parent.transform.FindChild( self );
			if( ts != null )
			{
				go = ts.gameObject;
			}
			else
			{
				GDebug.Log5 ( " UIBaseData -> GetObject 函数根据 key 值 FindChild 为空 !!! key = " + key
				             +" path = " + self + " parent = " + parent );
				return null;
			}
		}
		return go;
	}
}
