// Stands in for ShareSDK's native side: the PlatformType enum and the Android bridge AndroidUtils
// (cn.sharesdk.unity3d). Written from the project's calls (ShareSDK.cs, Main.cs). Plain: AndroidUtils records each
// call and answers nothing (no share or sign-in happens here); isValid answers false. The result handlers are the
// project's delegate types (ShareSDKClient.cs), taken here as System.Delegate since this assembly cannot name them.
using System.Collections;
using System.Collections.Generic;

namespace cn.sharesdk.unity3d
{
    /// <summary>The share platforms; the code names SinaWeibo and TencentWeibo and casts the values to int.</summary>
    public enum PlatformType
    {
        Unknown = 0,
        SinaWeibo = 1,
        TencentWeibo = 2,
        DouBan = 5,
        QZone = 6,
        Renren = 7,
        Kaixin = 8,
        Facebook = 10,
        Twitter = 11,
        Mail = 18,
        SMS = 19,
        WeChat = 22,
        WeChatMoments = 23,
        QQ = 24,
        Copy = 21,
    }

    public class AndroidUtils
    {
        static AndroidUtils instance;

        /// <summary>Each call made, as "method arg1 arg2...".</summary>
        public readonly List<string> calls = new List<string>();

        public static AndroidUtils getInstance()
        {
            if (instance == null) instance = new AndroidUtils();
            return instance;
        }

        void Record(string method, params object[] args)
        {
            lock (calls) calls.Add(args.Length == 0 ? method : method + " " + string.Join(" ", args));
        }

        public void onActionCallback(string data) { Record("onActionCallback", data); }
        public void setGameObject(string gameObject) { Record("setGameObject", gameObject); }
        public void initSDK(string appKey) { Record("initSDK", appKey); }
        public void stopSDK() { Record("stopSDK"); }
        public void setPlatformConfig(int platform, Hashtable configs) { Record("setPlatformConfig", platform); }
        public void authorize(int platform, System.Delegate callback) { Record("authorize", platform); }
        public void removeAccount(int platform) { Record("removeAccount", platform); }
        public bool isValid(int platform) { Record("isValid", platform); return false; }
        public void showUser(int platform, System.Delegate callback) { Record("showUser", platform); }
        public void share(int platform, Hashtable content, System.Delegate callback) { Record("share", platform); }
        public void onekeyShare(Hashtable content, System.Delegate callback) { Record("onekeyShare"); }
    }
}
