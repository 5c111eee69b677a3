/*
 * Wraps the Tapjoy plugin in one component reached through instance. OnEnable and OnDisable
 * subscribe and unsubscribe its plugin event handlers. GetTapPoints and SpendTapPoints each hold
 * one pending callback, which the matching success or failure handler calls once and then clears;
 * failures pass -1. ConvertAllTapPointsToLightning spends tap points in whole multiples of a rate
 * and grants one lightning reward per multiple. Closing a Tapjoy view loads the FetchPointBack
 * scene, which refreshes the balance.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class TapjoyUtil : UnityEngine.MonoBehaviour {
  [System.NonSerialized]
  protected static int TAPPOINT_LIGHTNING_RATE = 7;
  [System.NonSerialized]
  private static string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
  [System.NonSerialized]
  private static string ENABLE_LOGGING_ANDROID = "enable_logging";
  [System.NonSerialized]
  protected static TapjoyUtil __instance;
  public static TapjoyUtil instance { get {
    return __instance;
  }}
  /// <summary>
  /// Only one request of each kind can be pending, because a new call replaces an earlier callback
  /// before it fires.
  /// </summary>
  protected IntActionHandler get_tap_points_callback;
  protected IntActionHandler spend_tap_points_callback;
  public void OnEnable() {
    UnityEngine.Debug.Log("TapjoyUtil.OnEnable");
    if(UnityEngine.Debug.isDebugBuild) {
      TAPPOINT_LIGHTNING_RATE = 2;
    }

    // The single instance is the last TapjoyUtil enabled; instance is null before any OnEnable runs.
    __instance = this;

    TapjoyPlugin.getTapPointsSucceeded += handle_get_tap_points_succeeded;
    TapjoyPlugin.getTapPointsFailed += handle_get_tap_points_failed;
    TapjoyPlugin.spendTapPointsSucceeded += handle_spend_tap_points_succeeded;
    TapjoyPlugin.spendTapPointsFailed += handle_spend_tap_points_failed;
    TapjoyPlugin.tapPointsEarned += handle_tap_points_earned;
    TapjoyPlugin.viewOpened += handle_view_opened;
    TapjoyPlugin.viewClosed += handle_view_closed;
  }
  public void OnDisable() {
    UnityEngine.Debug.Log("TapjoyUtil.OnDisable");
    // Handlers are removed here and added again in OnEnable.
    TapjoyPlugin.getTapPointsSucceeded -= handle_get_tap_points_succeeded;
    TapjoyPlugin.getTapPointsFailed -= handle_get_tap_points_failed;
    TapjoyPlugin.spendTapPointsSucceeded -= handle_spend_tap_points_succeeded;
    TapjoyPlugin.spendTapPointsFailed -= handle_spend_tap_points_failed;
    TapjoyPlugin.tapPointsEarned -= handle_tap_points_earned;
    TapjoyPlugin.viewOpened -= handle_view_opened;
    TapjoyPlugin.viewClosed -= handle_view_closed;
  }
  public void Start() {
    if(UnityEngine.Application.platform == RuntimePlatform.Android) {
      UnityEngine.AndroidJNI.AttachCurrentThread();
    }

    // Only Android and iOS connect to Tapjoy, each with logging enabled under its platform's
    // option key; other platforms skip the connect request.
    Dictionary<string,object> flags = new Dictionary<string,object>();
    if(UnityEngine.Application.platform == RuntimePlatform.Android) {
      flags.Add(ENABLE_LOGGING_ANDROID, true);
      TapjoyPlugin.RequestTapjoyConnect(
        "YOUR_ANDROID_TAPJOY_APP_ID", "YOUR_ANDROID_TAPJOY_SECRET_KEY", flags
      );
    } else if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer) {
      flags.Add(ENABLE_LOGGING_IOS, true);
      flags.Add("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
      TapjoyPlugin.RequestTapjoyConnect(
        "YOUR_IOS_TAPJOY_APP_ID", "YOUR_IOS_TAPJOY_SECRET_KEY", flags
      );
    }
  }
  public void OnApplicationPause(bool pause) {
    // Passes Unity's pause and resume state on to the plugin.
    if(pause)
      TapjoyPlugin.AppPause();
    else
      TapjoyPlugin.AppResume();
  }
  public void handle_tap_points_earned(int points) {
    // Points earned outside a balance request are added straight to the saved total.
    SaveData.tapPoints += points;
    Util.UtilModule.Log("TapjoyUtil: Earned " + points + " points.");
  }
  public void handle_view_opened(TapjoyViewType viewType) {
    BgmEffector.Stop();
  }
  public void handle_view_closed(TapjoyViewType viewType) {
    UnityEngine.Debug.Log("TapjoyUtil.handle_view_closed");
    // Going back through FetchPointBack after a view closes refreshes the balance and converts
    // points before the menu returns.
    Application.LoadLevel("FetchPointBack");
  }
  public void GetTapPoints(IntActionHandler callback) {
    UnityEngine.Debug.Log("GetTapPoints: " + instance);
    get_tap_points_callback = callback;
    TapjoyPlugin.GetTapPoints();
  }
  public void handle_get_tap_points_succeeded(int points) {
    UnityEngine.Debug.Log("TapjoyUtil.handle_get_tap_points_succeeded");
    // Clearing the callback after its call means a later duplicate event does nothing.
    if(get_tap_points_callback != null) {
      get_tap_points_callback(points);
      get_tap_points_callback = null;
    }
  }
  public void handle_get_tap_points_failed() {
    UnityEngine.Debug.Log("TapjoyUtil.handle_get_tap_points_failed");
    if(get_tap_points_callback != null) {
      get_tap_points_callback(-1);
      get_tap_points_callback = null;
    }
  }
  public void SpendTapPoints(int points, IntActionHandler callback) {
    spend_tap_points_callback = callback;
    TapjoyPlugin.SpendTapPoints(points);
  }
  public void handle_spend_tap_points_succeeded(int points) {
    if(spend_tap_points_callback != null) {
      spend_tap_points_callback(points);
      spend_tap_points_callback = null;
    }
  }
  public void handle_spend_tap_points_failed() {
    if(spend_tap_points_callback != null) {
      spend_tap_points_callback(-1);
      spend_tap_points_callback = null;
    }
  }
  public void ConvertAllTapPointsToLightning() {
    // For example, at a rate of 7 with 20 saved points, this gives 2 rewards, and 14 points are
    // requested for spending. In a debug build the rate is 2, so the same 20 points give 10
    // rewards and spend all 20.
    long normalize_points = SaveData.tapPoints / TAPPOINT_LIGHTNING_RATE;
    if(normalize_points <= 0)
      return;
    
    long spend_points = normalize_points * TAPPOINT_LIGHTNING_RATE;
    instance.SpendTapPoints((int)spend_points, delegate(int points) {
      // On failure (-1), neither the saved points nor the reward change.
      if(points < 0)
        return;
      // The saved balance is replaced with the value the plugin reports after spending, rather
      // than reduced locally.
      SaveData.tapPoints = points;
      Player.AddTapReward((int)normalize_points);
    });
  }
}
