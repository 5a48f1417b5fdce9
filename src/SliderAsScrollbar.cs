/*
 * Keeps a slider and a scroll view in step; each method copies one side onto the other along the
 * chosen orientation.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderAsScrollbar : MonoBehaviour
{
    public Slider slider;
    public ScrollRect scrollRect;
    public orientations orient;
    public enum orientations { Vertical, Horizontal };

    public void ChangeScrollPos()
    {
        if (orient == orientations.Vertical)
            scrollRect.verticalNormalizedPosition = 1 - slider.value;

        else if (orient == orientations.Horizontal)
            scrollRect.horizontalNormalizedPosition = slider.value;
    }

    public void ChangeSliderPos()
    {
        if (orient == orientations.Vertical)
            slider.value = 1 - scrollRect.verticalNormalizedPosition;

        else if (orient == orientations.Horizontal)
            slider.value = scrollRect.horizontalNormalizedPosition;
    }
}
