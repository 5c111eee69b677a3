/*
 * Asks Tapjoy for the current tap point balance as soon as the scene starts. It stores a
 * non-negative result and converts whole multiples into lightning. It then loads the Menu scene,
 * and Update forces that return after 15 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class FetchPointBackMonoBehaviour : MenuMonoBehaviour {
  public void Start() {
    FetchPointBack(null);
  }
  public void Update() {
    // This fallback still returns to the menu if the Tapjoy callback never arrives.
    if(Time.timeSinceLevelLoad > 15) {
      Utils.UtilsModule.puts("time out");
      Application.LoadLevel("Menu");
    }
  }
  public static void FetchPointBack(IntActionHandler f) {
    string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
    Util.UtilModule.Log("FetchPointBack: " + deviceUniqueIdentifier);
    TapjoyUtil.instance.GetTapPoints(delegate(int points) {
      Util.UtilModule.Log("FetchPointBack: " + points);
      // TapjoyUtil reports a failed request as -1, so a failure leaves the saved tap points as
      // they were.
      if(points >= 0) {
        SaveData.tapPoints = points;
        TapjoyUtil.instance.ConvertAllTapPointsToLightning();
      }
      // Menu loads on both success and failure.
      Application.LoadLevel("Menu");
    });
  }
}
