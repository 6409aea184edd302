/*
 * Keeps the Facebook SDK initialized for as long as the app runs and offers a localized
 * link-sharing action. Awake and every resume from pause call Initialize. Initialize either
 * reports an app activation when the SDK is ready or starts a single asynchronous init, guarded by
 * a static flag. OnInitComplete clears that flag, activates the app and asks for the app link.
 * While the SDK shows its own UI, OnHideUnity freezes game time. Share reads its texts from the
 * core database for the current country, and the result callbacks only log, and only in debug
 * builds.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using SolraRix;

public class FBController : Singleton<FBController>
{
    /// <summary>
    /// Tag passed to every Trace call from this class.
    /// </summary>
    static string k_tag = "PRIDEREL-FBController";


    /// <summary>
    /// Starting values only; Share overwrites all four fields from the database before each share.
    /// </summary>
    string shareLink = "http://www.guessing-game.example";
    string shareTitle = "Une Partie Délirante !!";
    string shareDescription = "Fier d'avoir gagné à Time's Up :)";
    string shareImage = String.Empty;

    /// <summary>
    /// Must be assigned before Share runs, because Share reads from it without a null check.
    /// </summary>
    public CoreDataBaseCtrl m_dataBase;

    /// <summary>
    /// Static, so it is shared by every instance; it stays true from FB.Init until OnInitComplete,
    /// so Initialize calls in between do nothing.
    /// </summary>
    static bool _IsInitializing = false;
    

    void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// A false pauseStatus means the app is returning to the foreground, so the SDK state is
    /// checked again.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // Check the pauseStatus to see if we are in the foreground
        // or background
        if (!pauseStatus)
        {
            //app resume
            Initialize();
        }
    }

    void Initialize()
    {
        // Prevents a second FB.Init while one is still pending.
        if (_IsInitializing)
        {
            return;
        }
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            _IsInitializing = true;
            // OnHideUnity is registered here as the callback the SDK calls when it covers or
            // uncovers the game.
            FB.Init(this.OnInitComplete, OnHideUnity, null);
        }
    }

    private void OnInitComplete()
    {
        // Cleared before the success check, so a failed init can be started again on the next
        // resume.
        _IsInitializing = false;
        if (FB.IsInitialized)
        {
            FB.ActivateApp();

            // Deeplinking
            FB.GetAppLink(DeepLinkCallback);
        }
        else if (Debug.isDebugBuild)
        {
            Trace.TLogWarning(gameObject, k_tag, "FB Init Failed !");
        }
    }

    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // With timeScale at 0, Time.time stops advancing, so GameController's turn countdown
            // also halts while the SDK overlay is shown.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void Share()
    {
        // Each value is looked up by key and by the current country's alpha-2 code, so every
        // country can have its own share texts.
        shareLink = m_dataBase.GetString("URL_FacebookShareLink", S_Locate.Instance.CurrentCountry.Alpha2);
        shareTitle = m_dataBase.GetString("TXT_FacebookTitle", S_Locate.Instance.CurrentCountry.Alpha2);
        shareDescription = m_dataBase.GetString("TXT_FacebookDescription", S_Locate.Instance.CurrentCountry.Alpha2);
        shareImage = m_dataBase.GetString("URL_FacebookShareImage", S_Locate.Instance.CurrentCountry.Alpha2);
        if (Debug.isDebugBuild)
        {
            Trace.TLog(gameObject, k_tag, "ShareLink (ShareDialogMode = {0})", FB.Mobile.ShareDialogMode);
        }
        // Both the link and the image strings are parsed into Uri objects here, and the outcome is
        // reported to HandleResult.
        FB.ShareLink(new Uri(shareLink), shareTitle, shareDescription, new Uri(shareImage), HandleResult);
    }

    void HandleResult(IResult result)
    {
        /***
         * Handle results and errors
         */
        if (result == null)
        {
            // A null result is ignored silently.
            return;
        }
        if (Debug.isDebugBuild)
        {
            // The checks run in order of priority: an error wins over cancellation, and
            // cancellation wins over a raw success payload.
            if (!String.IsNullOrEmpty(result.Error))
            {
                Trace.TLogError(gameObject, k_tag, "Error : {0}", result.Error);
            }
            else if (result.Cancelled)
            {
                Trace.TLogWarning(gameObject, k_tag, "Cancelled : {0}", result.RawResult);
            }
            else if (!String.IsNullOrEmpty(result.RawResult))
            {
                Trace.TLog(gameObject, k_tag, "Success : {0}", result.RawResult);
            }
            else
            {
                Trace.TLogWarning(gameObject, k_tag, "Empty response.");
            }
        }
    }

    void DeferredAppLinkCallback(IAppLinkResult result)
    {
        if (Debug.isDebugBuild)
        {
            if (!String.IsNullOrEmpty(result.Error))
            {
                Trace.TLogError(gameObject, k_tag, "DeferredAppLink Error : ", result.Error);
            }
            else
            {
                Trace.TLog(gameObject, k_tag, "DeferredAppLink Result : ", result.RawResult);
            }
        }
    }

    void DeepLinkCallback(IAppLinkResult result)
    {
        if (!String.IsNullOrEmpty(result.Url))
        {
            // Only tests whether the query string of the link contains "request_ids"; every branch
            // below just logs.
            int index = new Uri(result.Url).Query.IndexOf("request_ids");
            if (index != -1)
            {
                if (Debug.isDebugBuild)
                {
                    Trace.TLog(gameObject, k_tag, "DeepLinkCallback : ", result.RawResult);
                }
            }
            else
            {
                if (Debug.isDebugBuild)
                {
                    Trace.TLog(gameObject, k_tag, "DeepLinkCallback No index : ", result.RawResult);
                }
            }
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLog(gameObject, k_tag, "DeepLinkCallback No Url : ", result.RawResult);
            }
        }
    }

    public void AppInvite()
    {
    }


    void AppInviteCallback(IAppInviteResult result)
    {
        if (Debug.isDebugBuild)
        {
            Trace.TLog(gameObject, k_tag, "AppInviteCallback : ", result.RawResult);
        }
    }


    public void LogAppEvent()
    {
    }
}
