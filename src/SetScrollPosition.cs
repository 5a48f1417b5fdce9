/*
 * Inspector trigger: ticking setPos moves the scroll view to the normalized pos on whichever axes
 * are flagged, then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetScrollPosition : MonoBehaviour
{
    public bool setPos;
    public ScrollRect scroll;
    [Range(0f, 1f)]
    public float pos;
    public bool vertical;
    public bool horizontal;

    void Update()
    {
        if (setPos)
        {
            setPos = false;
            SetPos();
        }
    }

    void SetPos()
    {
        if (horizontal)
        {
            scroll.horizontalNormalizedPosition = pos;
            if (scroll.horizontalScrollbar != null)
            {
                // The linked scrollbar is set as well, so it shows the new position at once.
                scroll.horizontalScrollbar.value = pos;
            }
        }
        if (vertical)
        {
            // Vertical normalized position 0 is the bottom and 1 is the top.
            scroll.verticalNormalizedPosition = pos;
            if (scroll.verticalScrollbar != null)
            {
                scroll.verticalScrollbar.value = pos;
            }
        }
    }
}
