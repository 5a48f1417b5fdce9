/*
 * Tap-to-revive minigame. The camera faces the active player point until the first tap, each tap
 * adds to the fill bar, and the bar drains over time. Filling past 0.9 calls
 * ShowRevivalRewardPopUp and hides the panel, while EndTime reports a missed revival instead. Each
 * showing raises the static attempts, so later revivals need more taps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RevivalTap : MonoBehaviour
{
    public List<GameObject> playerPoints;
    public RoundSetter roundSetter;

    [Header("UI References")]
    public Image bar;
    Transform currentPoint;
    private static float attemptsR = 0;

    public static float attempts 
    {
        get { return attemptsR; }
        set 
        {
            // With the OnEnable steps, successive values are 1, 2, then 2.9 from the third showing
            // on.
            if(value > 2.9f) 
            {
                attemptsR = 2.9f;
            }
            else
            {
                attemptsR = value;
            }
        }
    }

    private void Awake() 
    {
        GetCurrentPoint();    
    }

    private void OnEnable() 
    {
        counter = 0;
        if(attempts <= 2)
        {
            attempts++;
        }
        else
        {
            attempts += 0.2f;
        }
    }

    private void Start() 
    {
        gameObject.GetComponent<Button>().onClick.AddListener(Tap);   
        StartCoroutine(MinuendoBar());
    }

    private void Update() 
    {
        if(counter > 0) return;
        Camera.main.transform.LookAt(currentPoint);    
    }

    private IEnumerator MinuendoBar()
    {
        while(bar.fillAmount < 0.9f)
        {
            yield return new WaitForEndOfFrame();
            // Drains one fill unit per second while above zero; the loop ends only when taps push
            // the fill to 0.9.
            if(bar.fillAmount > 0) 
            bar.fillAmount -= Time.deltaTime;
        }
        bar.fillAmount = 1;
        yield return new WaitForEndOfFrame();
        roundSetter.ShowRevivalRewardPopUp();
        gameObject.SetActive(false);
    }

    int counter = 0;
    private void Tap()
    {
        // Each tap adds 0.5 / attempts, so on the second showing it adds 0.25, and reaching 0.9
        // from empty takes 4 taps before drain.
        bar.fillAmount += 0.5f / attempts;
        Debug.Log("Tap");
        counter++;
        // The screen shakes on every second tap.
        if(counter % 2 == 0)
        {
            ShakeGO.DoShake();
        }
    }

    public void EndTime()
    {
        roundSetter.MissRevival();
        gameObject.SetActive(false);
    }

    void GetCurrentPoint()
    {
        foreach(GameObject g in playerPoints)
        {
            if(g.activeInHierarchy)
            {
                currentPoint = g.transform;
                break;
            }
        }
    }
}
