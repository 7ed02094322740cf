/*
 * Compares the installed app version with the one listed on its Google Play page and offers an
 * update once for each newly seen store version. check runs the web lookup only when the network
 * is reachable. Every path that does not show the dialog calls the callback so startup can
 * continue.
 */
using UnityEngine;
using System;
using System.Collections;

public class ClientVersionChecker : MonoBehaviour
{
    public void check(ConfirmPanel confirmPanel, Action callback)
    {
        if (AppController.Instance.IsInternetReachable())
        {//network connect
            StartCoroutine(coCheck(confirmPanel, callback));
        }
        else
            callback();
    }

    bool isAlreadyCheck(string version)
    {
        // The version string itself is the PlayerPrefs key, and the first call records it, so
        // every later check for the same store version returns true.
        if (PlayerPrefs.HasKey(version)) return true;

        PlayerPrefs.SetInt(version, 0);
        return false;
    }

    IEnumerator coCheck(ConfirmPanel confirmPanel, Action callback)
    {
        string packageName = Application.identifier;        

        string httpUrl = "https://play.google.com/store/apps/details?id=" + packageName;
        WWW www = new WWW(httpUrl);
        yield return www;
        if (www.error == null)
        {
            //find  version
            int indexS = www.text.IndexOf("softwareVersion");


            if(0 > indexS)
            {
                callback();
                yield break;
            }

            // Up to 30 characters after the marker hold the version.
            string versionWords = www.text.Substring(indexS, Math.Min(30, www.text.Length - indexS));

            
            string version = Application.version;

            //calculate append version 
            int indexE = versionWords.IndexOf(">");
            int indexEnd = versionWords.IndexOf("<");
            // This keeps the text after the first '>' minus the last character before the first
            // '<'. For softwareVersion"> 1.0.3 </div>, '>' is at 16 and '<' is at 24, so subNum is
            // 6 and the substring " 1.0.3" trims to 1.0.3.
            int subNum = indexEnd - indexE - 2;
            // A missing '<' gives -1 and a negative length, so the check is dropped and startup
            // continues.
            if (0 > subNum)
            {
                callback();
                yield break;
            }

            string onlineVersion = versionWords.Substring(indexE + 1, subNum);

            // This runs before the equality test, so the store version is marked as seen even when
            // it matches the installed one.
            if(isAlreadyCheck(onlineVersion))
            {
                callback();
            }
            else if (onlineVersion.Trim().Equals(version))
            {
                callback();
            }
            else
            {
                openMessageBox(confirmPanel, packageName, callback);
            }
        }
        else
        {

            callback();
        }
    }


    void openMessageBox(ConfirmPanel confirmPanel, string packageName, Action callback)
    {
        Debug.Log("openMessageBox");
        // Without a panel, the method returns without calling the callback.
        if (!confirmPanel) return;

        confirmPanel.SetActive(true);
        confirmPanel.SetData("Update notice",
                             "Game version has been updated.",
                             delegate (bool select)
                             {
                                 // Accepting opens the app's store page and quits; declining
                                 // continues through the callback.
                                 if (select)
                                 {
                                     string url = "market://details?id=" + packageName;
                                     Application.OpenURL(url);
                                     Application.Quit();

                                 }
                                 else
                                 {                                     
                                     callback();
                                 }
                             }, "Cancel", "Update");
    }
}
