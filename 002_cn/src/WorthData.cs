/*
 * Serializable value type of int fields plus des and lv strings.
 */
using System;

[Serializable]
public struct WorthData:IDataInterface
{
	public int id;
	public int type;
	public int quality;
	public string des;
	public int baselinevalues;
	public int levelup;
	public int breakout;
	public string lv;
}
