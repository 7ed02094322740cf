/*
 * Asks an Android native plugin to check the storage-write permission and hands the result to one
 * stored callback. AndroidPerMissionCheck binds the plugin class and the current Unity activity on
 * first use, then passes the prompt texts to the plugin. PermissionRequestCallbackInternal turns
 * the reply string into a bool, invokes the stored callback once and clears it.
 */
using UnityEngine;
using System;

public class AndroidNativeManager : MonoSingleton<AndroidNativeManager>
{
    public enum AndroidNativePermission
    {
        WRITE_EXTERNAL_STORAGE = 0,
    }

    private AndroidJavaClass AndroidNativeClass;
    private AndroidJavaObject currentActivity;

    /// <summary>
    /// Static and single-slot: a second check before a reply replaces the earlier callback, which
    /// then never runs.
    /// </summary>
    public static Action<bool> PermissionRequestCallBack;

    private const string PERMISSION_GRANTED = "PERMISSION_GRANTED";
    private const string PERMISSION_DENIED = "PERMISSION_DENIED";

    private bool isInitAndroidNativeManager;

    private void Init()
    {
        AndroidNativeClass = new AndroidJavaClass("com.zenderex.androidnativeplugin.AndroidNativeActivity");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        isInitAndroidNativeManager = true;

    }

    public void AndroidPerMissionCheck(System.Action<bool> callback)
    {
        PermissionRequestCallBack = callback;
        if (!isInitAndroidNativeManager)
            Init();
        
        string message = "Allow permission to access photos, media, and files on your device? You will not lose any app data.";
        string btn = "Confirm";
        string goSettingMessage = "You must allow access to the game. \nDo you want to go to the Setting menu?";
        AndroidNativeClass.CallStatic("PermissionCheck", currentActivity,(int)AndroidNativePermission.WRITE_EXTERNAL_STORAGE, message, btn, goSettingMessage);
    }

    private void PermissionRequestCallbackInternal(string message)
    {
        // A reply that matches neither constant leaves this true, so unknown messages count as
        // granted.
        bool isGranted = true;
        if (message == PERMISSION_GRANTED)
        {
            isGranted = true;
        }
        else if (message == PERMISSION_DENIED)
        {
            isGranted = false;
        }

        if (PermissionRequestCallBack != null)
        {
            PermissionRequestCallBack(isGranted);
            PermissionRequestCallBack = null;
        }
        
    }
}
