using UnityEngine;

public class CustomAnchor : MonoBehaviour
{
    private RectTransform currentRT;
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
    }

    /// <summary>
    /// LateUpdate runs after references have moved or resized this frame.
    /// </summary>
    void LateUpdate()
    {
        if (positionReference != null)
            currentRT.position = positionReference.position;

        // With no reference, the factor scales this rect's own current size, and does so again
        // every frame.
        float x = widthReference != null ? widthReference.sizeDelta.x * widthFactor : currentRT.sizeDelta.x * widthFactor;
        float y = heightReference != null ? heightReference.sizeDelta.y * heightFactor: currentRT.sizeDelta.y * heightFactor;
        currentRT.sizeDelta = new Vector2(x, y);
    }
}
