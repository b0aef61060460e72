/*
 * Singleton wrapper over a configuration table set by SetJsonTable. Each entry is a dictionary
 * holding a "path" and, depending on use, "filename" and "type". GetPath turns a key into a load
 * location, GetFileName and GetAssetName read single fields, and GetItem and GetLoadCount scan
 * every entry by its path value. GetPath, GetFileName, GetAssetName and GetLoadCount return an
 * empty string or zero while no table is set; IsNoConfig reports that state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadConfigData
{

    private System.Collections.IDictionary jdTable;

    private LoadConfigData()
    {
    }

    private static LoadConfigData inst = new LoadConfigData();

    public static LoadConfigData GetInst()
    {
        return inst;
    }

    public bool IsNoConfig()
    {
        return jdTable == null;
    }

    public string GetPath( string key )
    {
        if( jdTable == null )
            return string.Empty;
        
        System.Collections.IDictionary dic = null;
        string filename = string.Empty;
        // When key is not a table key, the entries are scanned for one whose path equals key. That
        // path then also serves as filename. For example, key "Atlas" matching an entry with path
        // "Atlas" and type 0 gives GetInterPath() + "Atlas/Atlas".
        if( !jdTable.Contains( key ) )
        {
            System.Collections.IDictionaryEnumerator ide = jdTable.GetEnumerator();
            while( ide.MoveNext() )
            {
                System.Collections.IDictionary jdItem = ( System.Collections.IDictionary )ide.Entry.Value;
                string itemPath = jdItem[ "path" ].ToString();
                if( itemPath.Equals( key ) )
                {
                    dic = jdItem;
                    filename = itemPath;
                    break;
                }
            }
            if( dic == null )
            {
                return string.Empty;
            }
        }
        else
        {
            dic = ( System.Collections.IDictionary )jdTable[ key ];
            filename = dic[ "filename" ].ToString();
        }

        string strPath = dic[ "path" ].ToString();
        // The "version" and "end" entries return their raw path without reading type. Every other
        // entry needs an integer type. Type 0 builds interPath + path + "/" + filename. Type 1
        // builds exterPath + "AssetUpdate/" + filename and ignores path. Any other type returns
        // the raw path.
        if( !key.Equals( "version" ) && !key.Equals( "end" ) )
        {
            int type = int.Parse( dic[ "type" ].ToString() );
            if( type == 0 )
                strPath = Utility.GetInterPath() + strPath + "/" + filename;
            else
                if( type == 1 )
                    strPath = Utility.GetExterPath() + "AssetUpdate/" + filename;
        }
        return strPath;
    }

    public string GetFileName( string key )
    {
        if( jdTable == null )
            return string.Empty;
        System.Collections.IDictionary dic = ( System.Collections.IDictionary )jdTable[ key ];
        // A null entry for the key yields an empty string.
        if( dic == null )
            return string.Empty;
        return dic[ "filename" ].ToString();
    }

    public string GetAssetName( string key )
    {
        if( jdTable == null )
            return string.Empty;
        System.Collections.IDictionary dic = ( System.Collections.IDictionary )jdTable[ key ];
        if( dic == null )
            return string.Empty;   
        string path = dic[ "path" ].ToString();
        // Entries whose path is one of these shared names report the path as the asset name; for
        // example, path "GUI" gives "GUI". Every other entry reports its own key.
        if( path.Equals( "Atlas_BXJG0" )
            || path.Equals( "FontMiNiJianLingXin" )
            || path.Equals( "GUI" )
            || path.Equals( "BXJG_UIEffect" )
            || path.Equals( "BattleAtlas" )
            || path.Equals( "Unit" )
                || path.Equals( "Sound1" )
                || path.Equals( "Music1" )
                || path.Equals( "Music2" )
                || path.Equals( "Music3" )
                || path.Equals( "Music4" )
                || path.Equals( "DownLoad" )
                || path.Equals( "LoadDown" ) )
            return path;
        return key;
    }

    /// <summary>
    /// Collects the filename of every entry whose path equals ty, in the table's enumeration order.
    /// jdTable is read without a null check, so a table must be set first.
    /// </summary>
    private List<string> GetItem( string ty )
    {  
        List<string> list = new List<string>();

        foreach( DictionaryEntry de in jdTable )
        {          
            System.Collections.IDictionary dic = ( System.Collections.IDictionary )jdTable[ de.Key.ToString() ];
            if( dic[ "path" ].ToString().Equals( ty ) )
            {
                list.Add( dic[ "filename" ].ToString() );
            }        
        }
        return list;
    }

    public List<string>GetBattleBGAtlas()
    {
        List<string> list = GetItem("BattleBGAtlas");
        return list;
    }

    public List<string> GetFxPrefabs()
    {
        List<string> list = GetItem("FxPrefabs");
        return list;
    }
    
    public int GetLoadCount()
    {
        int index = 0;
        if( jdTable == null )
            return index;
       
        foreach( DictionaryEntry de in jdTable )
        {          
            System.Collections.IDictionary dic = ( System.Collections.IDictionary )jdTable[ de.Key.ToString() ];
            // Counts the entries whose path is "Atlas", "BaseData" or "GUI"; three such entries
            // give 3.
            if( dic[ "path" ].ToString().Equals( "Atlas" ) ||
               dic[ "path" ].ToString().Equals( "BaseData" ) ||
               dic[ "path" ].ToString().Equals( "GUI" ))
            {
                index ++;
            }        
        }
       return index;
    }

    public System.Collections.IDictionary GetJsonTable()
    {
        return jdTable;
    }

    public void SetJsonTable( System.Collections.IDictionary jd )
    {
        jdTable = jd;
    }
}
