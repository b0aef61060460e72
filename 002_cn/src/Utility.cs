/*
 * Static helpers for platform-specific file URLs, a reset of manager state, and a framing codec
 * that XORs network text with a repeating key. EncryptString wraps outgoing text in a '`' start
 * marker and a '#' end marker before it encrypts it. SpliteNet takes incoming byte chunks, keeps
 * partial data per connection slot in netData and returns text only up to the last complete '#'
 * frame. EncryptStr is the shared cipher for both; when it decrypts for a slot it writes the last
 * '#' position into key_indexs, and SpliteNet uses that position to cut its buffer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public static class Utility
{
    public static bool IsDebug = false;
    public static bool enablePageMove = true;
    public static bool soonQuit = false;
    public static bool firstShowLineUp = false;
    public static bool reLogin = false;
    public static string idfa = "idfa";

    public enum Status
    {
        BeginConnect,
        BeginConnect_Two,
        ConnectGateFinished,
        GateLogining,
        ConnectGameFinished,
        ConnectChatFinished,
        ConnectBossFinished,
        ConnectAllFinished,
    }

    /// <summary>
    /// Shared connection stage, starting at the first Status value.
    /// </summary>
    public static Status stepStatus = Status.BeginConnect;

    /// <summary>
    /// 拿到Asset目录
    /// </summary>
    /// <returns></returns>
    public static string GetInterPath()
    {
        // Standalone players use this default and the branches below replace it; on Android the
        // jar URL points inside the APK, where StreamingAssets are packed.
        string path = "file://" + Application.dataPath + "/StreamingAssets/";

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            path = "file:///" + Application.dataPath + "/StreamingAssets/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            path = "jar:file:///" + Application.dataPath + "!/assets/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = "file://" + Application.dataPath + "/Raw/";
        }

        return path;
    }

    /// <summary>
    /// A null list is ignored instead of throwing.
    /// </summary>
    public static void ClearList(IList list)
    {
        if (list == null)
        {
            return;
        }

        list.Clear();
    }

    /// <summary>
    /// The editor gets three slashes and other platforms get two; GetDir strips exactly that many
    /// characters, so the two methods must change together.
    /// </summary>
    public static string GetExterPath()
    {
        string path = string.Empty;

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            path = "file:///" + Application.persistentDataPath + "/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            path = "file://" + Application.persistentDataPath + "/";
        }
        else
        {
            path = "file://" + Application.persistentDataPath + "/";
        }

        return path;
    }

    /// <summary>
    /// Resets session state: calls Clear on each listed manager singleton, closes two windows,
    /// empties four FunctionMgr lists and sets the player level to 0. Any manager left off this
    /// list keeps its data.
    /// </summary>
    public static void ClearData()
    {
        Manager<AuctionMgr>.GetIns().Clear();
        Manager<ChatMgr>.GetIns().Clear();
        Manager<CombatBossMgr>.GetIns().Clear();
        Manager<ContinuousLandingMgr>.GetIns().Clear();
        Manager<DestroysMgr>.GetIns().Clear();
        Manager<DragonVeinMgr>.GetIns().Clear();
        Manager<DropMgr>.GetIns().Clear();
        Manager<EquipMgr>.GetIns().Clear();
        Manager<FightingMgr>.GetIns().Clear();
        Manager<FollowerMgr>.GetIns().Clear();
        Manager<FriendsMgr>.GetIns().Clear();
        Manager<GodOfWealthMgr>.GetIns().Clear();
        Manager<GradeMgr>.GetIns().Clear();
        Manager<JackPotMgr>.GetIns().Clear();
        Manager<LineUpMgr>.GetIns().Clear();
        Manager<LotteryMgr>.GetIns().Clear();
        Manager<MallMgr>.GetIns().Clear();
        Manager<MapMgr>.GetIns().Clear();
        Manager<MaterialMgr>.GetIns().Clear();
        Manager<MysteriousShopMgr>.GetIns().Clear();
        Manager<NoticeInfoMgr>.GetIns().Clear();
        Manager<PackageMgr>.GetIns().Clear();
        Manager<PatternMgr>.GetIns().Clear();
        Manager<RegionMgr>.GetIns().Clear();
        Manager<SendMessageMgr>.GetIns().Clear();
        Manager<SkillChipMgr>.GetIns().Clear();
        Manager<SkillMgr>.GetIns().Clear();
        Manager<SuppressMgr>.GetIns().Clear();
        Manager<SlaveMgr>.GetIns().Clear();
        Manager<SoulMgr>.GetIns().Clear();
        Manager<SwordfightMgr>.GetIns().Clear();
        Manager<ToggleStoryMgr>.GetIns().Clear();
        Manager<ToggleMgr>.GetIns().Clear();
        Manager<UniqueSkillMgr>.GetIns().Clear();
        Manager<VipPriviligeMgr>.GetIns().Clear();
        Manager<ReceiveAwardMgr>.GetIns().Clear();

        WndMgr.Instance().CloseWnd(WndID.WND_ID_CHATTING);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FOLLOWINFO);

        Manager<FunctionMgr>.GetIns().GetList().Clear();
        Manager<FunctionMgr>.GetIns().GetserverTableList().Clear();
        Manager<FunctionMgr>.GetIns().GetTriggerGuideStateList().Clear();
        Manager<FunctionMgr>.GetIns().GetShownBtnList().Clear();

        PlayerInfo.GetIns().lv = 0;
    }

    /// <summary>
    /// 拿到目录:前缀+路径
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static string GetDir(string url)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return url.Substring(8);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return url.Substring(7);
        }
        else
        {
            return url.Substring(7);
        }
    }

    public static GameObject GetRoot()
    {
        // GameObject.Find returns null when no active object is named Main.
        GameObject rootUI = GameObject.Find("Main");
        return rootUI;
    }

    private static string EncryptStr(string src, string key, bool isAdd, int index)
    {
        // XORs each char with the key and cycles through the key, so the same call encrypts and
        // decrypts. Length is kept, so char positions in the input and the output line up.
        char[] k = key.ToCharArray();
        char[] s = src.ToCharArray();

        char tmp;
        int keyLength = k.Length;
        int index2 = 0;
        int len = s.Length;
        for (int i = 0; i < len; i++)
        {
            if (index2 >= keyLength)
            {
                index2 = 0;
            }

            tmp = (char)(s[i] ^ k[index2]);

            // A zero result means the char equals the key char, so it stays unchanged; decrypting
            // handles it the same way and it survives.
            if (tmp > 0)
            {
                s[i] = tmp;
            }

            index2++;
            // When a slot decodes '#', that frame ends: the key restarts at its first char for the
            // next frame and the position is stored, so key_indexs ends up holding the last '#'.
            if (isAdd == false && index != -1)
            {
                if (tmp == '#')
                {
                    index2 = 0;
                    key_indexs[index] = i;
                }
            }
        }

        return new string(s, 0, s.Length);
    }

    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="str"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static byte[] EncryptString(string str, string key)
    {
        // SpliteNet checks for the leading '`' and splits frames on the '#'.
        str = "`" + str + "#";
        GDebug.Log5("ready: " + str);
        string encryptStr = EncryptStr(str, key, true, -1);
        // Round-trip check: a '\0' char encrypts to the key char and does not come back, so the
        // result is null.
        string decryptStr = EncryptStr(encryptStr, key, false, -1);

        if (decryptStr != str)
        {
            return null;
        }

        return Encoding.UTF8.GetBytes(encryptStr);        
    }

    /// <summary>
    /// One buffer of still-encrypted pending bytes for each connection slot 0–3; null means nothing
    /// is pending.
    /// </summary>
    private static byte[][] netData = new byte[4][];
    /// <summary>
    /// Char index of the last frame-ending '#' for each slot.
    /// </summary>
    private static int[] key_indexs = new int[4];
    public static string SpliteNet(byte[] _data, string _key, int _netIndex, int _dlength)
    {
        // string.Empty means the input was rejected, while null (returned below) means the data is
        // buffered and waiting for a '#'.
        if (_data == null || _dlength < 1 || _data.Length < _dlength)
        {
            return string.Empty;
        }

        // With nothing pending, the chunk's first byte must decode to '`' with the first key char.
        if ((_data[0] ^ _key.ToCharArray()[0]) != '`' && netData[_netIndex] == null)
        {
            Debug.Log(_data[0] + "--" + (_data[0]) + "  Error  " + ((int)(_data[0] ^ _key.ToCharArray()[0]) + "===" + (int)(_data[1] ^ _key.ToCharArray()[1])));
            return string.Empty;
        }

        int len = 0;
        if (netData[_netIndex] != null)
        {
            len = netData[_netIndex].Length;
        }

        // Pending bytes come first and the new bytes follow, for example 5 pending plus _dlength
        // 10 gives 15.
        byte[] temp = new byte[_dlength + len];
        if (netData[_netIndex] != null)
        {
            Array.Copy(netData[_netIndex], 0, temp, 0, len);
        }

        Array.Copy(_data, 0, temp, len, _dlength);

        // The whole buffer is decrypted again from key index 0, which is why pending bytes are
        // stored encrypted.
        string str = EncryptStr(Encoding.UTF8.GetString(temp, 0, temp.Length), _key, false, _netIndex);
        int tIndex = str.LastIndexOf("#");
        // No frame end yet, so everything is kept for the next chunk.
        if (tIndex == -1)
        {
            netData[_netIndex] = temp;
            return null;
        }

        // The buffer ends exactly on a frame end, so all of it is returned and the slot is
        // emptied.
        if (tIndex == str.Length - 1)
        {
            netData[_netIndex] = null;
            return str;
        }

        // Returns text through the last '#' and keeps the remainder. GetByteCount turns the char
        // index from key_indexs into a byte offset, because a UTF-8 char can take several bytes.
        // Example: "`a#`b" returns "`a#" and keeps the bytes of "`b".
        string re = str.Substring(0, tIndex + 1);
        int cut = Encoding.UTF8.GetByteCount(Encoding.UTF8.GetString(temp, 0, temp.Length).Substring(0, key_indexs[_netIndex] + 1));
        netData[_netIndex] = new byte[temp.Length - cut];
        Array.Copy(temp, cut, netData[_netIndex], 0, temp.Length - cut);
        return re;
    }

    public static void ClearNetBytesOne(int netid)
    {
        // netid must be 0–3, the size of both arrays.
        netData[netid] = null;
        key_indexs[netid] = 0;
    }

    public static void ChearNetBytes()
    {
        // Four matches the fixed size of netData and key_indexs.
        for (int i = 0; i < 4; ++i)
        {
            ClearNetBytesOne(i);
        }
    }
}
