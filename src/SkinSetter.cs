/*
 * Applies one skin by activating the model whose index equals the skin's model value and hiding
 * the others. It applies on enable and also runs in edit mode, where ticking show reapplies it on
 * the next Update. The chosen sub-model's transform goes to OnSkinSelected listeners, flagged as
 * CPU unless this object is tagged Player.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SkinSetter : MonoBehaviour {
	[Header("Setup")]
	public SkinInfo skin;
	public bool show;
	[Header("Meshes")]
	public List<GameObject> models = new List<GameObject> ();
	public List<GameObject> subModels1 = new List<GameObject> ();
	public List<GameObject> subModels2 = new List<GameObject> ();

	public delegate void SkinSelected(Transform skSel, bool isCpu);
	public static event SkinSelected OnSkinSelected;

	private void NotifySkinSelected(Transform sk, bool isCpu){
		if (OnSkinSelected != null)
			OnSkinSelected (sk, isCpu);
	}

	void OnEnable(){
		SetSkin ();
	}

	void Update(){
		if (show) {
			show = false;

			SetSkin ();
		}
	}

	public void SetSkin(){
		for (int i = 0; i < models.Count; i++) {
			// A model value of 1 leaves only models[1] active; a value past the list hides every
			// model.
			models [i].SetActive (((int)skin.model) == i);
		}

		// UFC picks from subModels1 and Boxer from subModels2; other models get no sub-model
		// change or notification.
		if (skin.model == SkinInfo.Models.UFC) {
			for (int i = 0; i < subModels1.Count; i++) {
				// Only the sub-model at skin.index stays active; an index outside the list hides
				// all of them and sends no notification.
				subModels1 [i].SetActive (i == skin.index);
				if (i == skin.index) {
					NotifySkinSelected (subModels1[i].transform, gameObject.tag != "Player");
				}
			}
		} else if (skin.model == SkinInfo.Models.Boxer) {
			for (int i = 0; i < subModels2.Count; i++) {
				subModels2 [i].SetActive (i == skin.index);
				if (i == skin.index) {
					NotifySkinSelected (subModels2[i].transform, gameObject.tag != "Player");
				}
			}
		}
	}
}
