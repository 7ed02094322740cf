/*
 * Holds app-wide helpers on a singleton: a version-checker reference, a first-lobby-entry flag, an
 * internet check, and screenshot capture and sharing. CaptureScreenShot waits for end of frame,
 * reads the screen into a texture and writes it as game_play.png under the persistent data path.
 * OpenImageShare later hands that same file to the Android share chooser through a FileProvider
 * URI. The two steps share only the file path, so sharing before any capture logs an error and
 * shares nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Newtonsoft.Json;

public class AppController : MonoSingleton<AppController>
{
    [SerializeField] private ClientVersionChecker m_versionChecker;
    public ClientVersionChecker VersionChecker
    {
        get
        {
            return m_versionChecker;
        }
    }
    IEnumerator m_coShareScreenshot;
    bool m_isFirstEnterLobby;
    public bool IsFirstEnterLobby
    {
        get
        {
            return m_isFirstEnterLobby;
        }
        set
        {
            m_isFirstEnterLobby = value;
        }
    }
    private void Awake()
    {
        base.Awake();

        // Without a version checker the method returns after the base setup and the screen is
        // allowed to sleep.
        if (!m_versionChecker)
            return;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public bool IsInternetReachable()
    {
        // Reports only whether some network path exists, not whether a server answers.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        else
            return true;
    }

    public void OpenImageShare()
    {
        string title = string.Empty;
        string description = string.Empty;

        ShareImage(string.Empty, title, description, null);
    }
    void ShareImage(string url, string title, string description, System.Action captureScreenShotCallBack)
    {
        // A share already in progress makes later calls no-ops rather than queueing them.
        if (!isSharing)
        {
            StartCoroutine(coShareScreenshot(url, title, description, captureScreenShotCallBack));
        }
    }

    bool isSharing;
    IEnumerator coShareScreenshot(string url, string title, string description, System.Action captureScreenShotCallBack)
    {
        yield return new WaitForEndOfFrame();

        // Set only after the end-of-frame wait, so two calls in the same frame can both start a
        // coroutine.
        isSharing = true;

        string destination = Application.persistentDataPath + "/game_play.png";

        if (File.Exists(destination))
        {
            // Nothing is shared in the editor, but the flag reset and callback below still run.
            if (!Application.isEditor)
            {
                try
                {
                    AndroidJavaClass intentClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //fro getting current acivity 
                    AndroidJavaObject currentActivity = intentClass.GetStatic<AndroidJavaObject>("currentActivity");
                    AndroidJavaObject appContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
                    string packageName = appContext.Call<string>("getPackageName");
                    // The authority must match a FileProvider the app declares, or getUriForFile
                    // throws and the catch below logs it.
                    string fileProviderPath = packageName + ".fileprovider";

                    AndroidJavaObject imageFile = new AndroidJavaObject("java.io.File", destination);
                    AndroidJavaClass fileProviderCls = new AndroidJavaClass("android.support.v4.content.FileProvider");
                    AndroidJavaObject imageFileObject = fileProviderCls.CallStatic<AndroidJavaObject>("getUriForFile", appContext, fileProviderPath, imageFile);

                    AndroidJavaClass intentObj = new AndroidJavaClass("android.content.Intent");
                    AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", intentObj.GetStatic<string>("ACTION_VIEW"));

                    // The intent is built with ACTION_VIEW and at once switched to ACTION_SEND;
                    // the content URI goes both into the stream extra and into the typed data.
                    intent.Call<AndroidJavaObject>("setAction", intentObj.GetStatic<string>("ACTION_SEND"));
                    intent.Call<AndroidJavaObject>("putExtra", intentObj.GetStatic<string>("EXTRA_STREAM"), imageFileObject);
                    intent.Call<AndroidJavaObject>("putExtra", intentObj.GetStatic<string>("EXTRA_SUBJECT"), title);
                    intent.Call<AndroidJavaObject>("putExtra", intentObj.GetStatic<string>("EXTRA_TEXT"), description + " " + url);
                    intent.Call<AndroidJavaObject>("setDataAndType", imageFileObject, "image/png");
                    intent.Call<AndroidJavaObject>("addFlags", intentObj.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK"));
                    // The grant flags let the app picked in the chooser open the content URI.
                    intent.Call<AndroidJavaObject>("addFlags", intentObj.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
                    intent.Call<AndroidJavaObject>("addFlags", intentObj.GetStatic<int>("FLAG_GRANT_WRITE_URI_PERMISSION"));

                    AndroidJavaObject chooser = intentObj.CallStatic<AndroidJavaObject>("createChooser", intent, title);
                    currentActivity.Call("startActivity", chooser);
                }
                catch (System.Exception ex)
                {
                    Debug.LogErrorFormat("coShareScreenshot, exception {0}", ex.ToString());
                    Debug.Log(ex.ToString());
                }
            }
        }
        else
        {
            Debug.LogErrorFormat("coShareScreenshot, not exist {0}", destination);
        }

        // Cleared on every path, including a missing file or a caught exception, before the
        // callback runs.
        isSharing = false;
        if (captureScreenShotCallBack != null)
        {
            captureScreenShotCallBack();
        }
        yield return null;
    }

    void Capture()
    {
        string destination = Application.persistentDataPath + "/game_play.png";
        try
        {
            Texture2D Image = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);            
            // Reading the screen needs a fully rendered frame, which is why CoCapture waits for
            // end of frame before calling this.
            Image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            Image.Apply();

            byte[] bytes = Image.EncodeToPNG();            
            Destroy(Image);
            // Each capture overwrites the same file, so a later share sends the latest one.
            File.WriteAllBytes(destination, bytes);
        }
        catch (System.Exception ex)
        {
            Debug.LogErrorFormat("Fail CaptureScreenShot, {0}", ex.ToString());
        }
    }

    public void CaptureScreenShot()
    {
        StartCoroutine("CoCapture");
    }

    public IEnumerator CoCapture()
    {
        yield return new WaitForEndOfFrame();
        Capture();
    }
}
