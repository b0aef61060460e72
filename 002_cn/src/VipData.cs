/*
 * Serializable value type of int fields, two float fields and eight text strings, with no methods;
 * a default instance holds zeros and null strings.
 */
using System;

[Serializable]
public struct VipData:IDataInterface
{
	public int id;
	public int lv;
	public string intensify;
	public int fight;
	public int disciple;
	public int moving;
	public float combo1;
	public float combo2;
	public int consume;
	public int Minconsume;
	public int present1;
	public int Number1;
	public int present2;
	public int Number2;
	public int present3;
	public int Number3;
	public int DragonNumber;
	public string text1;
	public string text2;
	public string text3;
	public string text4;
	public string text5;
	public string text6;
	public string text7;
	public string text8;
	/// <summary>
	/// present4 and Number4 come after the text fields rather than after Number3.
	/// </summary>
	public int present4;
	public int Number4;
}
