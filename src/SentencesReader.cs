using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the phrase file where each line is one phrase and columns are separated by '|'; column 0
/// is not a language, so languages start at 1.
/// </summary>
public class SentencesReader : MonoBehaviour {
	public delegate void EventHandler();

	public static event EventHandler OnLoadDictionary;

	static void NotifyLoadDictionary() {
		if (OnLoadDictionary != null) {
			OnLoadDictionary();
		}
	}

	public static SentencesReader instance;

	[Header("Tests")]
	public bool testModifyLanguage;
	public bool testDictionary = false;
	public int idPhrase = 0;
	public int idLanguage = 0;

	//Variables for SentencesReader diccionary (read language from resources)
	private List<string> wordList;
	private string[] wordListArray;
	private TextAsset textAsset;

	private string category;

	public bool dictLoaded = false;

	//Id of the last index of the languages
	private int maxLanguageIndex = 0;


	private void Awake () {
		instance = this;
	}

	void Start () {
		DontDestroyOnLoad(gameObject);
		LoadDictionary();
	}
	
	// Update is called once per frame
	void Update () {
		//Two bool for testing translation and idiom changing
		if (testDictionary) {
			Debug.Log("Translation: " + instance.Translation(idPhrase, idLanguage));
			testDictionary = false;
		}
		if (testModifyLanguage) {
			ChangeDefaultLanguage(idLanguage);
			testModifyLanguage = false;
		}
	}

	//Read languages from resources
	void LoadDictionary() {
		textAsset = Resources.Load ("Languages/GameMessages", typeof(TextAsset)) as TextAsset;

		// Empty lines are removed, so a phrase id is its line number among non-empty lines.
		wordListArray = textAsset.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

		//Convert to list
		wordList = wordListArray.ToList();

		Debug.Log ("File is loaded");

		string[] stringVars = wordList[0].Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);

		// The first line sets how many languages exist, e.g. "id|en|es" gives a highest index of
		// 2.
		maxLanguageIndex = stringVars.Length - 1;

		dictLoaded = true;

		NotifyLoadDictionary();
	}

	public void ChangeDefaultLanguage(int _idLang) {
		//Safeguards
		if(!dictLoaded) {
			Debug.Log("No es posible cambiar el idioma. Diccionario no cargado.");
			return;
		}

		// Out-of-range ids leave the stored language unchanged.
		if(_idLang < 1 || _idLang > maxLanguageIndex) {
			Debug.Log("El archivo de traducciones no contiene el idioma de indice " + _idLang);
			return;
		}

		//Store current idiom in PlayerPrefs
		idLanguage = PlayerPrefs.GetInt("LanguageSelected", 1);

		if(idLanguage != _idLang) {
			PlayerPrefs.SetInt("LanguageSelected", _idLang);
		} else {
			PlayerPrefs.SetInt("LanguageSelected", idLanguage);
		}
	}

	//Get the translation from the file
	public string Translation(int idPhrase, int _idLanguage = -1) {
		string phrase;
		string[] phraseSplit = new string[0];
		string translation = string.Empty;

		int idLang = 0;

		if(_idLanguage == -1) {
			idLang = PlayerPrefs.GetInt("LanguageSelected", 1); //read the language that is selected in settings
		} else {
			idLang = _idLanguage;
		}
		
        //Verify that the list has the position selected
		if (idPhrase < wordList.Count) {
			phrase = wordList[idPhrase];
			// "#NL#" in the file stands for a line break in the text.
			phrase = phrase.Replace("#NL#", "\n");
			phraseSplit = phrase.Split(new char[] {'|'});
		}
		
        //Verify that the file contains the language asked
		if (idLang < phraseSplit.Length) {
			translation = phraseSplit[idLang];
		} else {
			translation = "Unknown";
		}

		return translation;
	}
}
