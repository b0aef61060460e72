// Stands in for ShareSDK's native side: the PlatformType enum and the Android bridge AndroidUtils
// (cn.sharesdk.unity3d). Written from the project's calls (ShareSDK.cs, Main.cs). Plain: AndroidUtils does nothing
// (no share or sign-in happens here) and never answers; isValid answers false, as nothing is ever authorized. The result handlers are the
// project's delegate types (ShareSDKClient.cs), taken here as System.Delegate since this assembly cannot name them.
using System.Collections;

namespace cn.sharesdk.unity3d
{
    /// <summary>The share platforms; the code names no platform, it only passes values through and casts them to int.</summary>
    public enum PlatformType
    {
    }

    public class AndroidUtils
    {
        static AndroidUtils instance;

        public static AndroidUtils getInstance()
        {
            if (instance == null) instance = new AndroidUtils();
            return instance;
        }

        public void onActionCallback(string data) { }
        public void setGameObject(string gameObject) { }
        public void initSDK(string appKey) { }
        public void stopSDK() { }
        public void setPlatformConfig(int platform, Hashtable configs) { }
        public void authorize(int platform, System.Delegate callback) { }
        public void removeAccount(int platform) { }
        public bool isValid(int platform) { return false; }
        public void showUser(int platform, System.Delegate callback) { }
        public void share(int platform, Hashtable content, System.Delegate callback) { }
        public void onekeyShare(Hashtable content, System.Delegate callback) { }
    }
}
