/*
 * Rate-me panel with star toggles. Hovering a star lights the stars before it and clears those
 * after it, and toggle changes recount the lit stars into currentRate. The rate button opens the
 * store page only when that count reaches starsRequired. Once the player rates, the stored
 * RateValue keeps ShowRate from opening the panel again; "later" only hides it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RateMeManager : MonoBehaviour {

    [Header("Setup")]
    public GameObject rateMePanel;
    public int starsRequired = 3;
    /// <summary>
    /// Set in Awake; OnEnableShowRate reaches the panel through it.
    /// </summary>
    public static RateMeManager instance;

    [Header("Buttons")]
    public Button rateButton;
    public Button laterButton;

    [Header("Stars")]
    public List<Toggle> starsToggles;
    private int currentRate = 1;


    void Awake() {
        instance = this;
    }

    void Start() {
        SetupRateMe();
        CountStars(true);
    }


    void SetupRateMe() {

        //stars control
        for (int i = 1; i < starsToggles.Count; i++){
            starsToggles[i].onValueChanged.AddListener(CountStars);

            EventTrigger trigger = starsToggles[i].gameObject.AddComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();

            entry.eventID = EventTriggerType.PointerEnter;
            entry.callback.AddListener((data) => { OnChangeBaseEventData(data); });
            trigger.triggers.Add(entry);
        }


        //buttons
        if (rateButton != null) {
            rateButton.onClick.AddListener(ButtonRate);
        }

        if (laterButton != null) {
            laterButton.onClick.AddListener(ButtonLater);
        }
    }

    public void OnChangeBaseEventData(BaseEventData data){
        // Resolves the hovered object up to its Toggle, since the pointer may be over a child such
        // as the star graphic.
        OnChangeToggle(((PointerEventData)data).pointerEnter.GetComponentInParent<Toggle>());
    }

    public void OnChangeToggle(Toggle current){
        bool change = false;
        for (int i = 0; i < starsToggles.Count; i++){

            // Toggles are matched by name, so each star needs a unique name; with five stars,
            // hovering the third turns one and two on, four and five off, and leaves three as it
            // was.
            if (starsToggles[i].name == current.name)
                change = true;
            
            if(change && current.name != starsToggles[i].name){
                starsToggles[i].isOn = false;
            }else if(current.name != starsToggles[i].name){
                starsToggles[i].isOn = true;
            }
        }
    }

    /// <summary>
    /// The bool from onValueChanged is ignored; the rate is always recounted from all toggles.
    /// </summary>
    public void CountStars(bool b){
        int number = 0;
        for (int i = 0; i < starsToggles.Count; i++){
            if (starsToggles[i].isOn)
                number++;
        }
        currentRate = number;
    }

    public void ButtonRate(){
		
        string url = "https://play.google.com/store/apps/details?id=" + Application.identifier;
        rateMePanel.SetActive(false);
        // Low ratings still close the panel and are recorded, but do not open the store page.
        if (currentRate >= starsRequired)
            Application.OpenURL(url);

        // Marks rating as done whatever number of stars was given.
        PlayerPrefs.SetInt("RateValue", 1);

        AnalyticsManager.instance.SendEvent("RateMe","Rate "+currentRate,string.Empty);
    }

	public void ButtonLater() {

        rateMePanel.SetActive(false);

        AnalyticsManager.instance.SendEvent("RateMe","Later",string.Empty);
	}

    public void ShowRate(){
        if (PlayerPrefs.GetInt("RateValue", 0) == 0)
            rateMePanel.SetActive(true);
    }

}
