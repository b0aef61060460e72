/*
 * Extension methods that pass a Hashtable or a string dictionary to ShareMiniJSON to encode it, or
 * pass JSON text to ShareMiniJSON to decode it. The decode helpers cast with as, so JSON whose top
 * level is another type gives null.
 */
using System.Collections;
using System.Collections.Generic;

public static class MiniJsonExtensions {
	public static string toJson(this Hashtable obj) {
		return ShareMiniJSON.jsonEncode(obj);
	}
	
	public static string toJson(this Dictionary<string, string> obj) {
		return ShareMiniJSON.jsonEncode(obj);
	}
	
	public static ArrayList arrayListFromJson(this string json) {
		return ShareMiniJSON.jsonDecode(json) as ArrayList;
	}
	
	public static Hashtable hashtableFromJson(this string json) {
		return ShareMiniJSON.jsonDecode(json) as Hashtable;
	}
}
