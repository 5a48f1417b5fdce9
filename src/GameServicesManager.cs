/*
 * Wraps EasyMobile GameServices sign-in, achievements and leaderboards in a scene-persistent
 * singleton coordinated with Adman's startup. When Adman loads the next scene itself, Start only
 * schedules an auto-login after two seconds. Otherwise, once Adman finishes initializing, it
 * auto-logs in and leaves the startup scene on the first login result or after five seconds,
 * whichever comes first. Show and report calls silently do nothing unless services are initialized
 * and a login success has set isConnected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using EasyMobile;

public class GameServicesManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static GameServicesManager instance = null;

    public List<string> achievementsIds;

    public List<string> leaderboardsIds;

    /// <summary>
    /// Static and changed only by the login events and Logout, so it holds the last result rather
    /// than a live query.
    /// </summary>
    public static bool isConnected = false;

    /// <summary>
    /// Guards LoadNext so the scene changes once even when a login result and the five-second timer
    /// both arrive.
    /// </summary>
    bool nextLoaded = false;

    void OnEnable(){
        EasyMobile.GameServices.UserLoginSucceeded += OnPlayerConnected;
        EasyMobile.GameServices.UserLoginFailed += OnPlayerDisconnected;
        Adman.OnEndInitialize += EndInitializeAdman;
    }
    void OnDisable(){
        EasyMobile.GameServices.UserLoginSucceeded -= OnPlayerConnected;
        EasyMobile.GameServices.UserLoginFailed -= OnPlayerDisconnected;
        Adman.OnEndInitialize -= EndInitializeAdman;
    }

    void Awake(){
        instance = this;
    }

    void Start () { 
        DontDestroyOnLoad(gameObject);
        // Invoke finds the method by its name string, so this call depends on AutoLogin keeping
        // that name.
        if (Adman.instance.loadNextScene)
            Invoke("AutoLogin",2);
    }

    void EndInitializeAdman(){
        if (Adman.instance.loadNextScene)
            return;
        
        AutoLogin();
        Invoke("LoadNext",5);
    }

    //LOGIN AND PLAYER STUFF
    void AutoLogin(){
        // Defaults to 1, so auto-login runs until the player logs out, which stores 0.
        bool login = PlayerPrefs.GetInt("GSLogin",1) == 1;
        if (login)
            Login();
    }
    
    void LoadNext(){
        if (nextLoaded)
            return;

        nextLoaded = true;
        Adman.instance.LoadNextScene(); //Load your next scene in 5secs if no auto-log-in
    }

    public bool IsInitialized(){
        return GameServices.IsInitialized();
    }

    void OnPlayerConnected () {
		Debug.Log ("Player Connected");
        isConnected = true;
        // Advances only from the scene named "Initialize", and only on the path where Adman is not
        // loading the next scene itself.
        if (SceneManager.GetActiveScene ().name == "Initialize" && !Adman.instance.loadNextScene){
            LoadNext();
        }
	}
	void OnPlayerDisconnected () {
		Debug.Log ("Player Disconnected");
        isConnected = false;
        if (SceneManager.GetActiveScene ().name == "Initialize"  && !Adman.instance.loadNextScene)
            LoadNext();
	}
    public void Login () {
		// Starting managed initialization is what triggers the login; the outcome arrives through
		// UserLoginSucceeded or UserLoginFailed.
		GameServices.ManagedInit();
        PlayerPrefs.SetInt("GSLogin",1);
	}
    
	public void Logout () {
		// Sign-out is requested only when a session exists, but the flag and the preference are
		// cleared either way.
		if (GameServices.IsInitialized () && isConnected) {
			GameServices.SignOut();
		}
        isConnected = false;
        PlayerPrefs.SetInt("GSLogin",0);
	}


    //ACHIEVEMENTS AND REPORTING
    public void ShowAchievements(){
        if (GameServices.IsInitialized () && isConnected)
            GameServices.ShowAchievementsUI();
    }

    public void ReportAchievement(string id) {
        if (GameServices.IsInitialized () && isConnected)
            GameServices.UnlockAchievement(id);
    }

    public void ReportAchievement(string id, float percentage) {
        if (GameServices.IsInitialized () && isConnected)
            GameServices.ReportAchievementProgress(id, percentage);
    }

    public void ReportAchievementByStep(string id, int step) {
        if (GameServices.IsInitialized () && isConnected)
            GameServices.ReportAchievementProgress(id, step);
    }


    //LEADERBOARDS AND REPORTING
    public void ShowLeaderboards(){
        if (GameServices.IsInitialized () && isConnected)
            GameServices.ShowLeaderboardUI();
    }

    public void ShowLeaderboards(string id){
        if (GameServices.IsInitialized () && isConnected)
            GameServices.ShowLeaderboardUI(id);
    }

    public void ShowLeaderboards(string id, TimeScope tipeScope){
        if (GameServices.IsInitialized () && isConnected)
            GameServices.ShowLeaderboardUI(id, tipeScope);
    }

    public void SubmitScore(string id, int score) {
        // The library call takes the score before the id.
        if (GameServices.IsInitialized () && isConnected)
            GameServices.ReportScore(score, id);
    }

}
