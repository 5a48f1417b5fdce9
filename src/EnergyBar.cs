/*
 * Each frame fills the attached Image to the boxer's share of maximum energy: 250 of 1000 gives
 * 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyBar : MonoBehaviour
{
    public BoxerController boxer;
    private Image slider;

    private void Awake()
    {
       slider = GetComponent<Image>();     
    }

    void Update()
    {
        slider.fillAmount = (float) boxer.currentEnergy / boxer.energy;
    }
}
