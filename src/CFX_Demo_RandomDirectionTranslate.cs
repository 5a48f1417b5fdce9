/*
 * Moves the object each frame along a direction picked at random on start, with an optional
 * constant drift from gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {

	public bool gravity;

	private Vector3 dir;
	public float speed = 30f;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;

	// Use this for initialization
	void Start () 
	{
		dir = new Vector3(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f)).normalized;
		// Components where axis is zero are dropped; the default forward axis keeps only z.
		dir.Scale(axis);
		dir += baseDir;
	}
	
	void Update () 
	{
		transform.Translate(dir*speed * Time.deltaTime);

		if (gravity)
			transform.Translate(Physics.gravity*Time.deltaTime);
	}
}
