/*
 * On enable, stops emission on every particle system in this object and its children, then one
 * frame later turns emission back on and replays them.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour 
{

	ParticleSystem[] systems;
	
	void OnEnable()
	{	
		// The list is taken on enable, so systems added later are left alone.
		systems = transform.GetComponentsInChildren<ParticleSystem>();
		
		foreach(ParticleSystem system in systems)
		{
			system.enableEmission = false;
		}
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame()
	{
		yield return null;
		
		foreach(ParticleSystem system in systems)
		{
			system.enableEmission = true;
			system.Play(true);
		}
	}
}
