/*
 * Every LateUpdate, copies a reference rect's world position and sets this rect's size from
 * reference or own sizes times the factors.
 */
using UnityEngine;

public class CustomAnchor : MonoBehaviour
{
    private RectTransform currentRT;
    private Vector2 ownSize;
    [Header("Position")]
    public RectTransform positionReference;

    [Header("Dimensions")]
    public RectTransform widthReference;
    public RectTransform heightReference;
    public float widthFactor = 1;
    public float heightFactor = 1;

    void Awake()
    {
        currentRT = gameObject.GetComponent<RectTransform>();
        // Taken once, so the own-size fallback never compounds the factor across frames.
        ownSize = currentRT.sizeDelta;
    }

    void LateUpdate()
    {
        if (positionReference != null)
            currentRT.position = positionReference.position;

        // With no reference, the factor scales this rect's own size as it stood at Awake.
        float x = widthReference != null ? widthReference.sizeDelta.x * widthFactor : ownSize.x * widthFactor;
        // Example: a height reference of 300 with heightFactor 0.5 gives a height of 150.
        float y = heightReference != null ? heightReference.sizeDelta.y * heightFactor: ownSize.y * heightFactor;
        currentRT.sizeDelta = new Vector2(x, y);
    }
}
