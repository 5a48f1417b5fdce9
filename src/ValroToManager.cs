/*
 * Shows a full-screen house interstitial drawn with IMGUI, fed by the ad list that ValroToReader
 * builds. When OnRead fires, LoadAd takes the entry at the rotation index stored in PlayerPrefs,
 * starts downloading its image and advances the index. ShowInterstitial makes OnGUI draw a black
 * backdrop, the image and a close button while the EventSystem is off. Closing the ad or clicking
 * the image logs an analytics event, restores the EventSystem, hides the ad and preloads the next
 * one. EditorGUITools draws the solid-colour backdrop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public static class EditorGUITools
{
   /// <summary>
   /// A white background lets GUI.backgroundColor alone set the box's fill colour; the previous
   /// colour is restored afterwards.
   /// </summary>
   private static readonly Texture2D backgroundTexture = Texture2D.whiteTexture;
   private static readonly GUIStyle textureStyle = new GUIStyle { normal = new GUIStyleState { background = backgroundTexture } };

   public static void DrawRect(Rect position, Color color, GUIContent content = null)
   {
       var backgroundColor = GUI.backgroundColor;
       GUI.backgroundColor = color;
       GUI.Box(position, content ?? GUIContent.none, textureStyle);
       GUI.backgroundColor = backgroundColor;
   }

   public static void LayoutBox(Color color, GUIContent content = null)
   {
       var backgroundColor = GUI.backgroundColor;
       GUI.backgroundColor = color;
       GUILayout.Box(content ?? GUIContent.none, textureStyle);
       GUI.backgroundColor = backgroundColor;
   }
}

public class ValroToManager : MonoBehaviour {
	private bool isReady = false;

	[Header("Textures")]
	public Texture currentInterstitial;
	public Texture defaultInterstitial;
	public Texture closeButton;

	private Rect fullScreenCords;
	private Rect interstitialCords;
	private Rect closeButtonCords;
	private bool isVisible = false;
	private EventSystem currentEventSystem = null;
	private bool bannerHidded = false;

	[Header("Link")]
	public string currentUrl = string.Empty;
	public string defaultUrl = "https://play.google.com/store/apps/dev?id=0000000000000000000";



	/// <summary>
	/// Persisted rotation position. The setter wraps to 0 at the end of the list, so with 3
	/// entries, index++ from 2 stores 0.
	/// </summary>
	public static int index {
		get {
			return PlayerPrefs.GetInt("valroToIndex", 0);
		}
		set {
			if (ValroToReader.instance.krakenList != null && value >= ValroToReader.instance.krakenList.Count) {
				PlayerPrefs.SetInt("valroToIndex", 0);
			} else {
				PlayerPrefs.SetInt("valroToIndex", value);
			}
		}
	}

	private void OnEnable() {
		ValroToReader.OnRead += LoadAd;
	}

	private void OnDisable() {
		ValroToReader.OnRead -= LoadAd;
	}

	private void Start() {
		// Until an image downloads, the image and its click area fill the whole screen and the
		// close button is a square one tenth of the screen width.
		fullScreenCords = new Rect(0, 0, Screen.width, Screen.height);
		interstitialCords = new Rect(0, 0, Screen.width, Screen.height);
		closeButtonCords = new Rect(20, 20, Screen.width / 10, Screen.width / 10);

		isReady = true;
	}

	private void OnGUI() {
		if(!isVisible) {
			return;
		}

		// The EventSystem stays off while the overlay shows, so uGUI elements underneath don't
		// react to the same touches.
		OnOffEventSystem(false);

		EditorGUITools.DrawRect(fullScreenCords, new Color32( 0, 0, 0, 255));

		GUI.DrawTexture(interstitialCords, currentInterstitial);

		// The close button is tested before the full-image button, so a tap on it closes the ad
		// instead of opening the link.
		if(GUI.Button(closeButtonCords, closeButton, new GUIStyle())) {
			if (AnalyticsManager.instance != null) {
				AnalyticsManager.instance.SendEvent("ValroTo", "Close Ad", string.Empty);
			}

			OnOffEventSystem(true);

			isVisible = false;

			OnClose();
		}

		if(GUI.Button(interstitialCords, string.Empty, new GUIStyle())) {
			if (AnalyticsManager.instance != null) {
				AnalyticsManager.instance.SendEvent("ValroTo", "Click Ad", string.Empty);
			}

			OnOffEventSystem(true);

			Application.OpenURL(currentUrl);

			isVisible = false;

			OnClose();
		}
	}

	/// <summary>
	/// Remembers the last applied state so the EventSystem is toggled only on a change.
	/// EventSystem.current is captured on first use.
	/// </summary>
	private bool esState = true;
	private void OnOffEventSystem(bool onOff) {
		if (currentEventSystem == null) {
			currentEventSystem = EventSystem.current;
		}
		
		if (esState != onOff) {
			currentEventSystem.enabled = onOff;
			esState = onOff;
		}
	}

	private void RecalculateCords() {
		if (currentInterstitial == null) {
			return;
		}

		// Fits the image into a centred rect that keeps its aspect ratio. On a 1920x1080 screen, a
		// 1200x600 image gets width 1920/1.6666 ≈ 1152 and height 576, placed at (384, 252).
		float w = currentInterstitial.width;
		float h = currentInterstitial.height;
		float finalWidth = Screen.width * 0.5f;
		float finalHeight = Screen.height * 0.5f;

		if (Screen.width > Screen.height) {
			if (w > h) {
				finalWidth = Screen.width / 1.6666f;
				finalHeight = finalWidth * (h / w);
			} else {
				finalHeight = Screen.height / 1.08f;
				finalWidth = finalHeight * (w / h);
			}
		} else {
			if (w > h) {
				finalWidth = Screen.width / 1.08f;
				finalHeight = finalWidth * (h / w);
			} else {
				finalHeight = Screen.height / 1.6666f;
				finalWidth = finalHeight * (w / h);
			}
		}
		float finalX = (Screen.width * 0.5f) - (finalWidth * 0.5f);
		float finalY = (Screen.height * 0.5f) - (finalHeight * 0.5f);

		interstitialCords = new Rect(finalX, finalY, finalWidth, finalHeight);

		// The close button sits 5 pixels inside the image's top-left corner and is sized to a
		// twelfth of the screen width.
		closeButtonCords = new Rect(finalX + 5, finalY + 5, Screen.width / 12, Screen.width / 12);
	}

	public void LoadAd() {
		// The last downloaded texture is destroyed, but never the default asset. The default image
		// and link stay in place whenever the list is empty or the new download fails.
		if (currentInterstitial != null && currentInterstitial != defaultInterstitial) {
			Destroy(currentInterstitial);
		}
		currentInterstitial = defaultInterstitial;
		currentUrl = defaultUrl;

		if (ValroToReader.instance.krakenList != null && ValroToReader.instance.krakenList.Count > index) {
			currentUrl = ValroToReader.instance.krakenList[index].url;
			StartCoroutine(GetTexture(ValroToReader.instance.krakenList[index].texture));
			index++;
		} 
	}

	/// <summary>
	/// The texture is swapped in only when the download succeeds and yields one; otherwise the
	/// default image stays.
	/// </summary>
	IEnumerator GetTexture(string textureUrl) {
		WWW www = new WWW(textureUrl);
		yield return www;

		if (string.IsNullOrEmpty(www.error) && www.texture != null) {
			currentInterstitial = www.texture;
			RecalculateCords();
		}

		yield return new WaitForEndOfFrame();
	}

	public void ShowInterstitial() {
		isVisible = true;
	}

	public bool IsReady() {
		return isReady;
	}

	private void OnClose() {
		LoadAd();
	}

}
