/*
 * Singleton lookup that maps a key to an atlas name through a table supplied to SetBaseData, then
 * asks PrefabMgr for that atlas. Returns null for a missing table, a null key or an unknown key.
 */
using UnityEngine;
using System.Collections;

public class IconBaseData {

	private System.Collections.IDictionary jdTable;

	private IconBaseData()
	{
	}

	private static IconBaseData inst = new IconBaseData();

	public static IconBaseData GetInst()
	{
		return inst;
	}

	public void SetBaseData( System.Collections.IDictionary jd )
	{
		jdTable = jd;
	}

	public string GetAtlasName( string key )
	{
		if( jdTable == null )
			return null;
		if( key == null )
			return null;

		if( jdTable.Contains( key ) )
		{
			return jdTable[key].ToString();
		}

		return null;
	}

	public UIAtlas GetAtlas( string key )
	{
		string atlasName = GetAtlasName ( key );
		if( atlasName == null )
			return null;
		return PrefabMgr.Instance().GetAtlas ( atlasName );
	}
}
