/*
 * Each frame fills the attached Image to current life over maximum life: 30 of 220 gives about
 * 0.14.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeBar : MonoBehaviour
{
    public BoxerController boxer;
    private Image slider;

    private void Awake()
    {
       slider = GetComponent<Image>();     
    }

    void Update()
    {
        slider.fillAmount = (float) boxer.currentLife / boxer.life;
    }

}
