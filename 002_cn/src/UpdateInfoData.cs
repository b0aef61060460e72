/*
 * Serializable value type pairing a type string with a content string.
 */
using System;

[Serializable]
public struct UpdateInfoData:IDataInterface
{
	public string type;
	public string content;
}
