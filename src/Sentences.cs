/*
 * Fills this object's text with the translation of idPhrase once SentencesReader exists and has
 * loaded its dictionary, checking again at the end of each frame until then. The text is set once,
 * in the language stored in PlayerPrefs, on the first of Text, GUIText or TextMesh that is found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Sentences : MonoBehaviour {
	public int idPhrase = 0;
	public bool work = true;
	// Use this for initialization
	void Awake () {
		if (!work) {
			return;
		}
		StartCoroutine(WaitForSentencesReader());
	}

	IEnumerator WaitForSentencesReader() {
		while(SentencesReader.instance == null) {
			yield return new WaitForEndOfFrame();
		}

		while(!SentencesReader.instance.dictLoaded) {
			yield return new WaitForEndOfFrame();
		}

		LoadPhrase();
	}

	private void LoadPhrase() {
		if (GetComponent<Text>() != null) {
				GetComponent<Text>().text = SentencesReader.instance.Translation(idPhrase);
			} else if (GetComponent<GUIText>() != null) {
				GetComponent<GUIText>().text = SentencesReader.instance.Translation(idPhrase);
			} else if (GetComponent<TextMesh>() != null) {
				GetComponent<TextMesh>().text = SentencesReader.instance.Translation(idPhrase);
			}
	}
}
