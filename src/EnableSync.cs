/*
 * Mirrors this object's active state onto target: enabling shows it, and disabling hides it unless
 * target is null or destroyed.
 */
using UnityEngine;

public class EnableSync : MonoBehaviour
{
    public GameObject target;

    void OnEnable()
    {
        target.SetActive(true);
    }

    void OnDisable()
    {
        if (target != null)
        {
            target.SetActive(false);
        }
    }
}
