/*
 * Spawns hit effects at hand points. InstanceFx picks a prefab by move number and places a copy at
 * the current left or right point, or at both for a front hit. The points are the active members
 * of lefts and rights, looked up when either one is unset.
 */
using System.Collections.Generic;
using UnityEngine;

public class FxManager : MonoBehaviour
{
    public GameObject prefabMove1;
    public GameObject prefabMove2;
    public GameObject prefabMove3;

    public List<GameObject> lefts;
    public List<GameObject> rights;
    public Transform currentLeft;
    public Transform currentRight;

    private void SetCurrents()
    {
        // When several entries are active the last one wins; when none is active, the previous
        // value stays.
        foreach(GameObject left in lefts)
        {
            if(left.activeInHierarchy)
            {
                currentLeft = left.transform;
            }
        }

        foreach(GameObject right in rights)
        {
            if(right.activeInHierarchy)
            {
                currentRight = right.transform;
            }
        }
    }

    public void InstanceFx(BoxerController.Sides side, int move)
    {
        if(currentLeft == null || currentRight == null)
        {
            SetCurrents();
        }

        GameObject prefab;

        switch(move)
        {
            case 1: prefab = prefabMove1; break;
            case 2: prefab = prefabMove2; break;
            case 3: prefab = prefabMove3; break;
            // Unknown move numbers fall back to the first prefab.
            default: prefab = prefabMove1; break;
        }

        if(side == BoxerController.Sides.Left)
        {
            CreateFx(currentLeft, prefab);
        }
        else if(side == BoxerController.Sides.Right)
        {
            CreateFx(currentRight, prefab);
        }
        else
        {
            CreateFx(currentLeft, prefab);
            CreateFx(currentRight, prefab);
        }
    }

    private void CreateFx(Transform pos, GameObject prefab)
    {
        var instance = Instantiate(prefab);
        // Each effect is created without a parent, placed at the point's world position, with unit
        // scale and no rotation.
        instance.transform.position = pos.position;
        instance.transform.localScale = Vector3.one;
        instance.transform.eulerAngles = Vector3.zero;
    }
}
