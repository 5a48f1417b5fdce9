/*
 * Reads a ranked list of house ads from a tab-separated online sheet, caches it in PlayerPrefs and
 * publishes it as krakenList. Start reads the version cell. If the sheet is newer than the saved
 * version, five columns are downloaded; otherwise they are reloaded from PlayerPrefs. Each column
 * is read cell by cell down to an "end" cell, and each finished column sets a flag whose setter
 * calls CheckRead. Once all five are set, the version is saved, the list is built and sorted, and
 * OnRead fires for listeners such as ValroToManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class ValroToReader : MonoBehaviour {
	/// <summary>
	/// One ad: adValue ranks it, texture is the image URL and url is the link opened on click.
	/// </summary>
	[System.Serializable]
	public class AdKraken {
		public int adValue;
		public string texture = string.Empty;
		public string url = string.Empty;

		public AdKraken(int _adValue, string _texture, string _url) {
			this.adValue = _adValue;
			this.texture = _texture;
			this.url = _url;
		}
	}

	/// <summary>
	/// Orders by adValue, highest first: 5, 10, 1 sort to 10, 5, 1. List.Sort is unstable, so equal
	/// values may end up in any order.
	/// </summary>
	public class Comparator : IComparer<AdKraken> {
		int IComparer<AdKraken>.Compare(AdKraken ag1, AdKraken ag2) {
			if (ag1.adValue > ag2.adValue) {
				return -1;
			} else if (ag1.adValue < ag2.adValue) {
				return 1;
			} else {
				return 0;
			}
		}

		public static IComparer<AdKraken> sortAdGroups() {
			return new Comparator();
		}
	}

	#region Events
	//event declaration
	public delegate void ReadEventHandler();
	public static event ReadEventHandler OnRead;

	public static void CastRead() {
		if (OnRead != null) {
			OnRead();
		}
	}
	#endregion

	#region Varibles 

	/// <summary>
	/// GoSheets caches one sheet, so once the version read has downloaded it, later cell reads of
	/// the same URL reuse it.
	/// </summary>
	private GoSheets go;
	//Sheet
	private readonly string masterUrlSheet = "https://docs.google.com/spreadsheets/d/YOUR_SHEET_ID/export?format=tsv&id=YOUR_SHEET_ID&gid=0";
	public string alternativeUrlSheet = string.Empty;

	//Cell positions
	private readonly AdmanReader.Position version_pos = new AdmanReader.Position(2,1);
	/// <summary>
	/// Positions are (row, column), as OnGetCell builds them. Each list starts in row 2 of columns
	/// 3, 4, 8, 10 and 12; the version is row 2, column 1.
	/// </summary>
	private readonly AdmanReader.Position androidValues_firstPos = new AdmanReader.Position(2,3);
	private readonly AdmanReader.Position iosValues_firstPos = new AdmanReader.Position(2,4);
	private readonly AdmanReader.Position textures_firstPos = new AdmanReader.Position(2,8);
	private readonly AdmanReader.Position androidUrls_firstPos = new AdmanReader.Position(2,10);
	private readonly AdmanReader.Position iosUrls_firstPos = new AdmanReader.Position(2,12);

	//Player Prefs Keys
	private readonly string version_key = "sheetVersion_valroTo";
	/// <summary>
	/// Each value is saved under its key plus a zero-based offset, such as androidValues0 and
	/// androidValues1, with the closing "end" stored after the last value.
	/// </summary>
	private readonly string androidValues_key = "androidValues";
	private readonly string iosValues_key = "iosValues";
	private readonly string testures_key = "texture";
	private readonly string androidUrls_key = "androidUrls";
	private readonly string iosUrls_key = "iosUrls";

	//Versions
	public int sheetVersion = 0;
	private int version {
		get {
			return PlayerPrefs.GetInt(version_key, 0);
		}
		set {
			PlayerPrefs.SetInt(version_key, value);
			sheetVersion = value;
		}
	}


	//Lists
	private List<string> androidValues = null;
	private List<string> iosValues = null;
	private List<string> textures = null;
	private List<string> androidUrls = null;
	private List<string> iosUrls = null;

	private bool readAndroidValuesR = false;
	/// <summary>
	/// Each flag setter runs CheckRead, so the list is built as soon as the fifth column finishes,
	/// whatever order the columns finish in.
	/// </summary>
	private bool readAndroidValues {
		get {
			return readAndroidValuesR;
		}
		set {
			readAndroidValuesR = value;
			CheckRead();
		}
	}

	private bool readIosValuesR = false;
	private bool readIosValues {
		get {
			return readIosValuesR;
		}
		set {
			readIosValuesR = value;
			CheckRead();
		}
	}

	private bool readTexturesR = false;
	private bool readTextures {
		get {
			return readTexturesR;
		}
		set {
			readTexturesR = value;
			CheckRead();
		}
	}

	private bool readAndroidUrlsR = false;
	private bool readAndroidUrls {
		get {
			return readAndroidUrlsR;
		}
		set {
			readAndroidUrlsR = value;
			CheckRead();
		}
	}

	private bool readIosUrlsR = false;
	private bool readIosUrls {
		get {
			return readIosUrlsR;
		}
		set {
			readIosUrlsR = value;
			CheckRead();
		}
	}

	/// <summary>
	/// The version is saved only here, after every column has finished. A download cut short leaves
	/// the old version, so it runs again next time.
	/// </summary>
	private void CheckRead() {
		if(readAndroidValues && readIosValues && readTextures && readAndroidUrls && readIosUrls) {
			if(version < sheetVersion) {
				version = sheetVersion;
			}
			SetKrakenList();
		}
	}

	public List<AdKraken> krakenList;
	#endregion

	#region Singleton
	public static ValroToReader instance;

	void Awake () {
		instance = this;
	}
	#endregion

	#region Unity functions
	void Start () {
		Init();
	}
    #endregion

	//Param initialization
	public void Init() {
		// Adds a new GoSheets component on each call, then starts the chain with the version cell.
		go = gameObject.AddComponent<GoSheets>();
		GetCell(version_pos);
	}
	//Cell reader
	void GetCell(AdmanReader.Position pos) {
		// Requests go out asynchronously; the answer arrives in OnGetCell with the row and column
		// that were asked for.
		// An empty alternativeUrlSheet falls back to the master sheet.
		string urlSheet = (alternativeUrlSheet == string.Empty) ? masterUrlSheet : alternativeUrlSheet;
		go.GetCell(urlSheet, pos.column, pos.row, OnGetCell);
	}


	//Response from GoSheets
	private void OnGetCell(string url, int column, int row, string value) {
		// GoSheets echoes the requested row and column, which is how a reply is matched to its
		// cell.
		AdmanReader.Position pos = new AdmanReader.Position(row, column);

		if(pos.IsEqual(version_pos)) {
			// The version cell must hold integer text; Convert.ToInt32 throws on anything else.
			int _version = System.Convert.ToInt32(value);

			// With 3 saved and 4 in the sheet, rotation restarts at 0 and all columns download.
			// With 3 or lower in the sheet, the saved data is used.
			if(version < _version) {
				sheetVersion = _version;
				ValroToManager.index = 0;
				DownloadData();
			} else {
				sheetVersion = _version;
				LoadSavedData();
			}
		} else {
			GetData(pos, value);
		}
	}


	/// <summary>
	/// The five column reads run side by side, and each moves down its own column as replies
	/// arrive.
	/// </summary>
	void DownloadData() {
		GetCell(androidValues_firstPos);
		GetCell(iosValues_firstPos);
		GetCell(textures_firstPos);
		GetCell(androidUrls_firstPos);
		GetCell(iosUrls_firstPos);
	}

	//Load from Playerprefs
	void LoadSavedData() {
		androidValues = LoadColumn(androidValues_key);
		readAndroidValues = true;

		iosValues = LoadColumn(iosValues_key);
		readIosValues = true;

		textures = LoadColumn(testures_key);
		readTextures = true;

		androidUrls = LoadColumn(androidUrls_key);
		readAndroidUrls = true;

		iosUrls = LoadColumn(iosUrls_key);
		readIosUrls = true;
	}


	/// <summary>
	/// Reads key0, key1 and so on until an "end" value or a missing key. androidUrls0 = a and
	/// androidUrls1 = end give [a]; with nothing saved, the list is empty.
	/// </summary>
	private List<string> LoadColumn(string listKey) {
		int index = 0;
		string elem = PlayerPrefs.GetString(listKey + index, "null");
		List<string> newList = new List<string>();
		while(elem != "end" && PlayerPrefs.HasKey(listKey + index)) {
			newList.Add(elem);
			index++;
			elem = PlayerPrefs.GetString(listKey + index, "null");
		}

		return newList;
	}


	//Save data
	void GetData(AdmanReader.Position pos, string value) {
		//Android Values

		if(pos.row >= (androidValues_firstPos.row) && pos.column == androidValues_firstPos.column) {
			// A reply belongs to this column when its column matches and its row is at or below
			// the first row. The value is appended and saved at offset row − 2 (row 5 goes to
			// index 3), then the next row is requested.
			if(value != "end") {
				if(androidValues == null || androidValues.Count <= 0) {
					androidValues = new List<string>();
				}
				androidValues.Add(value);

				int index = pos.row - androidValues_firstPos.row;
				PlayerPrefs.SetString((androidValues_key + index), value);

				GetCell(new AdmanReader.Position(pos.row + 1, pos.column));
			} else {
				// Reaching "end" marks the column done and, through the setter, runs CheckRead.
				readAndroidValues = true;

				// Saving "end" at its offset is what stops LoadColumn on later runs.
				int index = pos.row - androidValues_firstPos.row;
				PlayerPrefs.SetString((androidValues_key + index), value);
			}
		}
		//Ios values
		if(pos.row >= (iosValues_firstPos.row) && pos.column == iosValues_firstPos.column) {
			// The iOS values, textures, Android URLs and iOS URLs below follow the same pattern in
			// their own columns.
			if(value != "end") {
				if(iosValues == null || iosValues.Count <= 0) {
					iosValues = new List<string>();
				}
				iosValues.Add(value);

				int index = pos.row - iosValues_firstPos.row;
				PlayerPrefs.SetString((iosValues_key + index), value);

				GetCell(new AdmanReader.Position(pos.row + 1, pos.column));
			} else {
				readIosValues = true;

				int index = pos.row - iosValues_firstPos.row;
				PlayerPrefs.SetString((iosValues_key + index), value);
			}
		}
        //Textures
		if(pos.row >= (textures_firstPos.row) && pos.column == textures_firstPos.column) {
			if(value != "end") {
				if(textures == null || textures.Count <= 0) {
					textures = new List<string>();
				}
				textures.Add(value);

				int index = pos.row - textures_firstPos.row;
				PlayerPrefs.SetString((testures_key + index), value);

				GetCell(new AdmanReader.Position(pos.row + 1, pos.column));
			} else {
				readTextures = true;

				int index = pos.row - textures_firstPos.row;
				PlayerPrefs.SetString((testures_key + index), value);
			}
		}

        //Android urls
		if(pos.row >= (androidUrls_firstPos.row) && pos.column == androidUrls_firstPos.column) {
			if(value != "end") {
				if(androidUrls == null || androidUrls.Count <= 0) {
					androidUrls = new List<string>();
				}
				androidUrls.Add(value);

				int index = pos.row - androidUrls_firstPos.row;
				PlayerPrefs.SetString((androidUrls_key + index), value);

				GetCell(new AdmanReader.Position(pos.row + 1, pos.column));
			} else {
				readAndroidUrls = true;

				int index = pos.row - androidUrls_firstPos.row;
				PlayerPrefs.SetString((androidUrls_key + index), value);
			}
		}

        //Ios urls
		if(pos.row >= (iosUrls_firstPos.row) && pos.column == iosUrls_firstPos.column) {
			if(value != "end") {
				if(iosUrls == null || iosUrls.Count <= 0) {
					iosUrls = new List<string>();
				}
				iosUrls.Add(value);

				int index = pos.row - iosUrls_firstPos.row;
				PlayerPrefs.SetString((iosUrls_key + index), value);

				GetCell(new AdmanReader.Position(pos.row + 1, pos.column));
			} else {
				readIosUrls = true;

				int index = pos.row - iosUrls_firstPos.row;
				PlayerPrefs.SetString((iosUrls_key + index), value);
			}
		}
	}

	void SetKrakenList() {
		krakenList = new List<AdKraken>();
		// Walks the textures column by offset, so the Android value and URL columns need at least
		// as many entries.
		for(int i = 0; i < textures.Count; i++) {
			AdKraken elemToAdd = GetElement(i);
			// Skips entries whose URL is "null" and entries whose URL contains this app's own
			// identifier.
			if (elemToAdd != null && !elemToAdd.url.Contains(Application.identifier)) {
				krakenList.Add(elemToAdd);
			}
		}

		// Sorting happens before OnRead fires, so listeners see the highest adValue first.
		OrderData();
		CastRead();
	}
	
	private AdKraken GetElement(int index) {
		AdKraken adKrakenElement = null;
		if(androidUrls[index] != "null") {
			// Built from the Android value and URL at the same offset; the value must be integer
			// text.
			adKrakenElement = new AdKraken(System.Convert.ToInt32(androidValues[index]), textures[index], androidUrls[index]);
		}
		return adKrakenElement;
	}

	public void OrderData() {
		krakenList.Sort(Comparator.sortAdGroups());
	}
}
