using Welrinor;
using UnityEngine;
using System.Security.Cryptography;
using System;
using SA.Common.Pattern;
using UnityEngine.UI;
using rowIds = Google2u.Localization.rowIds;

public class FbAddTestDevices : MonoBehaviour {
    // Use this for initialization
    void Start() {
        AddTestDevices();
    }

    private void AddTestDevices() {
        Debug.Log("-- Adding audience network test devices ---");

        // ipad client 1
        AudienceNetwork.AdSettings.AddTestDevice("d888ca0fc414f544ba6e9a752f65f1a8");
        // ipad client 2
        AudienceNetwork.AdSettings.AddTestDevice("a63061c992963723f9d98c607ac4f4a1");

        // Adds this Android device using an id built the way the ad SDK expects, the upper-case
        // MD5 of android_id. Other players have no android_id.
        if (Application.platform == RuntimePlatform.Android) {
            AudienceNetwork.AdSettings.AddTestDevice(GetAndroidAdMobID());
        }
    }

    /// <summary>
    /// Uses Android JNI, so it only works on an Android player.
    /// </summary>
    public static string GetAndroidAdMobID() {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaObject secure = new AndroidJavaObject("android.provider.Settings$Secure");
        String android_id = secure.CallStatic<String>("getString", contentResolver, "android_id");
        return Md5Sum(android_id).ToUpper();
    }

    public static string Md5Sum(string strToEncrypt) {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // encrypt bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the encrypted bytes back to a string (base 16)
        string hashString = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++) {
            // Each byte becomes two lower-case hex digits, giving 32 characters from 16 bytes.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
