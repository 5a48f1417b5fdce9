/*
 * Once SentencesReader reports its dictionary loaded, picks language 2 on Spanish or Catalan
 * systems and defaultLanguage otherwise. It reacts only if enabled when that event fires.
 */
using UnityEngine;

public class LanguageSetter : MonoBehaviour {
	public int defaultLanguage = 1;

	private void OnEnable() {
		SentencesReader.OnLoadDictionary += SetLanguage;
	}

	private void OnDisable() {
		SentencesReader.OnLoadDictionary -= SetLanguage;
	}

	void SetLanguage() {
		if(Application.systemLanguage == SystemLanguage.Spanish || Application.systemLanguage == SystemLanguage.Catalan) {
			//Cambia a espanol
			SentencesReader.instance.ChangeDefaultLanguage(2);
		} else {
			//Establece el idioma por defecto
			SentencesReader.instance.ChangeDefaultLanguage(defaultLanguage);
		}
	}
}
