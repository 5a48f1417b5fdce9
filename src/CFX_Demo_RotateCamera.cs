/*
 * Orbits the object about world up through rotationCenter at speed degrees per second; the static
 * rotating flag pauses every instance at once.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour {

	public static bool rotating = true;

	public Transform rotationCenter;
	public float speed = 30f;

	// Update is called once per frame
	void Update () 
	{
		if (rotating) transform.RotateAround(rotationCenter.position, Vector3.up, speed*Time.deltaTime);
	}
}
