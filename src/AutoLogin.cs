/*
 * Runs the startup loading sequence, showing each step on one label and ending by loading the Menu
 * scene asynchronously. Start prepares the access point, then fetches texts in the player's
 * current language. If that fails with a WwwError, it fetches English texts instead. Any other
 * failure goes to the default error handler with a callback that repeats the same step. After
 * texts arrive, master data is fetched and the player is loaded, and the welcome step switches
 * scenes.
 */
using System;
using UnityEngine;


[Serializable]
public class AutoLogin : MenuMonoBehaviour {

  protected UILabel label;


  public AutoLogin(){
  }

  public void Awake(){
    this.label = this.GetChild("Label").GetComponent<UILabel>();
    this.label.text = String.Empty;
  }

  public void Start(){
    Player.InitAccessPoint();
    this.load_prefereed_strings();
    UnityEngine.Camera.main.backgroundColor = new UnityEngine.Color32(204, 232, 147, 0);
  }

  public void load_prefereed_strings(){
    this.desc(I18NModule.Localize("Loading Texts..."), (() => {
      API().GetMasterTexts(Player.currentLanguage, APIHandler((() => {
        this.load_prefereed_strings_complete_handler();
      }), (ServerConnection.StatusCode s) => {
        this.load_prefereed_strings_error_handler(s);
      }));
    }));
  }

  public void load_prefereed_strings_complete_handler(){
    this.load_master();
  }

  public void load_prefereed_strings_error_handler(ServerConnection.StatusCode s){
    // Only a WwwError switches to the English fallback; every other status passes a retry of the
    // preferred-language request.
    if ((s == ServerConnection.StatusCode.WwwError)) {
      this.load_strings();
      return;
    }
    else {
      APIDefaultErrorHandler(s, (() => {
        this.load_prefereed_strings();
      }));
      return;
    }
  }

  public void load_strings(){
    this.desc(I18NModule.Localize("Loading Texts..."), (() => {
      API().GetMasterTexts("en", APIHandler((() => {
        this.load_strings_complete_handler();
      }), (ServerConnection.StatusCode s) => {
        this.load_strings_error_handler(s);
      }));
    }));
  }

  public void load_strings_complete_handler(){
    this.load_master();
  }

  public void load_strings_error_handler(ServerConnection.StatusCode s){
    APIDefaultErrorHandler(s, (() => {
      this.load_strings();
    }));
  }

  public void load_master(){
    this.desc(I18NModule.Localize("Loading Master Data..."), (() => {
      API().GetMaster(APIHandler((() => {
        this.load_master_complete_handler();
      }), (ServerConnection.StatusCode s) => {
        this.load_master_error_handler(s);
      }));
    }));
  }

  public void load_master_complete_handler(){
    // Player data is loaded only after master data has succeeded.
    Player.Load();
    this.connect_game_center();
  }

  public void load_master_error_handler(ServerConnection.StatusCode s){
    APIDefaultErrorHandler(s, (() => {
      this.load_master();
    }));
  }

  public void connect_game_center(){
    this.welcome();
  }

  public void welcome(){
    this.desc(I18NModule.Localize("Welcome"), (() => {
      Application.LoadLevelAsync("Menu");
    }));
  }

  /// <summary>
  /// Runs f synchronously right after setting the label, so the label names the step that the
  /// callback starts.
  /// </summary>
  public void desc(string d, CompilerGenerated.VoidCallback f){
    this.label.text = d;
    f();
  }

  internal void AuthenticateGameCenter(){
    // Sends the play log and moves on to welcome whether or not authentication succeeded; the user
    // name is stored only on success.
    UnityEngine.Social.localUser.Authenticate(CompilerGenerated.BoolActionAdapter.Adapt((() => {
      if (UnityEngine.Social.localUser.authenticated) {
        Player.gameCenterName = UnityEngine.Social.localUser.userName;
      }
      SendPlayLog("play");
      this.welcome();
    })));
  }
}
