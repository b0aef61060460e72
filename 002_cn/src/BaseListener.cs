/*
 * Base for SDK listener components: it supplies an empty OpenFirstLogin hook and two parsers that
 * turn a delimited callback string into a dictionary.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class BaseListener : MonoBehaviour
{	
	public BaseListener()
	{
	}
	
	public void OpenFirstLogin()
	{
	}
	
	/// <summary>
	/// Splits into pairs, then each pair into key and value; "a=1&amp;b=2" with '&amp;' and '='
	/// gives {a:1, b:2}. A piece without the value delimiter makes content[1] throw, and a repeated
	/// key makes Add throw. Null input returns null.
	/// </summary>
	public IDictionary ParseUnitySendMessageString(string strContent, char subDelimiters, char valueDelimiters) {
		if (strContent == null) {
			return null;
		}
		Dictionary<string, string> dic = new Dictionary<string, string>();
		string[] strArray = strContent.Split(subDelimiters);
		foreach (string msg in strArray) {
			string[] content = msg.Split(valueDelimiters);
			dic.Add(content[0], content[1]);
		}
		return dic;
	}
	
	/// <summary>
	/// Keys are positions from zero: "x&amp;y" gives {0:"x", 1:"y"}, and an empty string gives
	/// {0:""}. Null input returns null.
	/// </summary>
	public IDictionary ParseUnitySendMessageString(string strContent, char subDelimiters) {
		if (strContent == null) {
			return null;
		}
		Dictionary<int, string> dic = new Dictionary<int, string>();
		string[] strArray = strContent.Split(subDelimiters);
		int i = 0;
		foreach (string msg in strArray) {
			dic.Add(i, strArray[i]);
			i++;
		}
		return dic;
	}
}
