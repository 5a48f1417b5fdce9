/*
 * Fetches ad settings from a spreadsheet one cell at a time through GoSheets, or reuses the copy
 * saved in PlayerPrefs, then raises OnRead for Adman. Init retries every 3 seconds until online,
 * then fetches the version cell. OnGetCell downloads only when the sheet's version is newer than
 * the saved one. Each mediation column is read row by row, each answer asking for the next row,
 * until a cell maps to none. Setting a read flag through its property runs CheckRead, which raises
 * OnRead once all three flags are true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine; 

public class AdmanReader : MonoBehaviour
{
	/// <summary>
	/// In the lists, next is an entry Adman skips and none ends a list.
	/// </summary>
	public enum networks {none = 0, admob = 1, valroTo = 2, unityAds = 3, next = 4};

    private GoSheets go;

    public int sheetVersion;
    /// <summary>
    /// Cooldown in seconds between interstitials in Adman; 30 when nothing was ever saved.
    /// </summary>
    public float time;

	[Header("Data")]
    public List<networks> bannerMediation;
    public List<networks> rewardedMediation;
    public List<networks> fullScreenMediation;
	public bool readBannerR;
	public bool readRewardedR;
	public bool readFullScreenR;

    public static AdmanReader instance;

	private readonly string masterUrlSheet = "https://docs.google.com/spreadsheets/d/SHEET_ID/export?format=tsv&id=SHEET_ID&gid=0";
	public string alternativeUrlSheet = string.Empty;
	
    /// <summary>
    /// Cells are (row, column): version at 2,1 and time at 2,3, and the lists start at row 5 in
    /// columns 4, 7 and 10. GetData tells the lists apart by column alone.
    /// </summary>
    private readonly Position version_pos = new Position(2, 1);
    private readonly Position time_pos = new Position(2, 3);
    private readonly Position bannerMediationFirst_pos = new Position(5, 4);
    private readonly Position rewardedMediationFirst_pos  = new Position(5, 7);
    private readonly Position fullScreenMediationFirst_pos = new Position(5, 10);

	/// <summary>
	/// Each mediation entry is saved under its key plus its zero-based row offset, e.g.
	/// bannerMediation0 for row 5.
	/// </summary>
	private readonly string version_key = "sheetVersion";
	private readonly string time_key = "adTime";
	private readonly string bannerMediation_key = "bannerMediation";
	private readonly string rewardedMediation_key = "rewardedMediation";
	private readonly string fullScreenMediation_key = "fullScreenMediation";

    public delegate void ReadEventHandler();
    public static event ReadEventHandler OnRead;
	public static void CastRead()
	{
		if(OnRead != null)
		{
			OnRead();
		}
	}

    public class Position
    {
        public int row;
        public int column;

        public Position(int _row, int _column)
        {
            row = _row;
            column = _column;
        }

        /// <summary>
        /// Compares by value, because OnGetCell builds a new Position for every answer and
        /// reference equality would never match.
        /// </summary>
        public bool IsEqual(Position pos)
        {
            bool equal = false;

            if(pos.row == row && pos.column == column)
            {
                equal = true;
            }

            return equal;
        }

        public void Print()
        {
            Debug.Log("row: " + row + " column: " + column);
        }
    }

    private int version
    {
        get
        {
            return PlayerPrefs.GetInt(version_key, 0);
        }
        set
        {
            PlayerPrefs.SetInt(version_key, value);
            sheetVersion = value;
        }
    }
	private bool readBanner
	{
		get
        {
            return readBannerR;
        }
        set
        {
            readBannerR = value;
            CheckRead();
        }
	}
	private bool readRewarded
	{
		get
        {
            return readRewardedR;
        }
        set
        {
            readRewardedR = value;
            CheckRead();
        }
	}
	private bool readFullScreen
	{
		get
        {
            return readFullScreenR;
        }
        set
        {
            readFullScreenR = value;
            CheckRead();
        }
	}
	private void CheckRead()
	{
		// The version is saved only after all three lists are read, so a run that stops
		// mid-download keeps the older saved version and the next run downloads again.
		if(readBanner && readRewarded && readFullScreen)
		{
			if(version < sheetVersion)
			{
				version = sheetVersion;
			}
			CastRead();
		}
	}
	
    /// <summary>
    /// VIH and any text Enum.Parse reads as none give none, which ends a list; text it can't parse,
    /// such as an empty cell, gives next.
    /// </summary>
    private networks StringToNetworks(string value)
    {
        networks network = networks.none;

        if (value == "VIH")
        {
            network = networks.none;
        }
        else
        {
            try
            {
                network = (networks)System.Enum.Parse(typeof(networks), value);
            }
            catch
            {
                network = networks.next;
            }
        }

        return network;
    }
    private void GetCell(Position pos)
    {
        string urlSheet = (alternativeUrlSheet == string.Empty) ? masterUrlSheet : alternativeUrlSheet;
        go.GetCell(urlSheet, pos.column, pos.row, OnGetCell);
    }
    private void OnGetCell(string url, int column, int row, string value)
    {
        Position pos = new Position(row, column);

        if (pos.IsEqual(version_pos))
        {
            // Non-numeric text makes Convert.ToInt32 throw. Example: saved 3 and sheet 4
            // downloads, while sheet 3 or lower loads the saved copy.
            int gotVersion = System.Convert.ToInt32(value);
            if (version < gotVersion)
            {
                sheetVersion = gotVersion;
                DownloadData();
            }
            else
            {
                sheetVersion = gotVersion;
                LoadSavedData();
                return;
            }
        }
        else
        {
            GetData(pos, value);
        }
    }
    private void DownloadData()
    {   
        GetCell(time_pos);

		GetCell(bannerMediationFirst_pos);
		GetCell(rewardedMediationFirst_pos);
		GetCell(fullScreenMediationFirst_pos);
    }
    private void LoadSavedData()
    {
        // Each read flag is set after its list is assigned, so OnRead fires only once the third
        // list is in place.
        time = PlayerPrefs.GetFloat(time_key, 30f);

        bannerMediation = LoadMediation(bannerMediation_key);
		readBanner = true;
		rewardedMediation = LoadMediation(rewardedMediation_key);
		readRewarded = true;
		fullScreenMediation = LoadMediation(fullScreenMediation_key);
		readFullScreen = true;
    }
	
	private List<networks> LoadMediation(string mediationKey)
	{
        int i = 0;
        // Reads key0, key1 and so on until an entry maps to none; a missing key defaults to none,
        // so loading also stops after the last saved entry.
        networks network = StringToNetworks(PlayerPrefs.GetString(mediationKey + i.ToString(), networks.none.ToString()));

        List<networks> mediation = new List<networks>();

        while (network != networks.none)
        {
            mediation.Add(network);
            i++;
            network = StringToNetworks(PlayerPrefs.GetString(mediationKey + i.ToString(), networks.none.ToString()));
        }  

		return mediation;
	}
    private void GetData(Position pos, string value)
    {
		if(pos.IsEqual(time_pos))
		{
			// The invariant culture makes "30.5" read as 30.5 on any device locale.
			time = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
			PlayerPrefs.SetFloat(time_key, time);
		}

        // Full-screen is tested first, then rewarded, then banner. Each test accepts any row from
        // the list's first row down, so the column is what separates the lists.
        if (pos.row >= fullScreenMediationFirst_pos.row && pos.column == fullScreenMediationFirst_pos.column) 
		{
            if (StringToNetworks(value) != networks.none) 
			{
                // A list that already holds entries is appended to; only a null or empty list is
                // replaced.
                if (fullScreenMediation == null || fullScreenMediation.Count <= 0) 
				{
                    fullScreenMediation = new List<networks>();
                }

                fullScreenMediation.Add(StringToNetworks(value));

                // Example: row 7 in column 10 has offset 2 and is saved as fullScreenMediation2.
                int indexKey = pos.row - fullScreenMediationFirst_pos.row;

                PlayerPrefs.SetString(fullScreenMediation_key + indexKey.ToString(), value);

                GetCell(new Position(pos.row + 1, pos.column));
            } 
            else 
            {
                // The terminating value is saved too, so LoadMediation stops at the same place.
                PlayerPrefs.SetString(fullScreenMediation_key + (pos.row - fullScreenMediationFirst_pos.row).ToString(), value);
                readFullScreen = true;
            }
        }
        else if (pos.row >= rewardedMediationFirst_pos.row && pos.column == rewardedMediationFirst_pos.column) 
		{
            if (StringToNetworks(value) != networks.none) 
			{
                if (rewardedMediation == null || rewardedMediation.Count <= 0) 
				{
                    rewardedMediation = new List<networks>();
                }

                rewardedMediation.Add(StringToNetworks(value));

                int indexKey = pos.row - rewardedMediationFirst_pos.row;

                PlayerPrefs.SetString(rewardedMediation_key + indexKey.ToString(), value);

                GetCell(new Position(pos.row + 1, pos.column));
            } 
            else 
            {
                PlayerPrefs.SetString(rewardedMediation_key + (pos.row - rewardedMediationFirst_pos.row).ToString(), value);
                readRewarded = true;
            }
        }
        else if (pos.row >= bannerMediationFirst_pos.row && pos.column == bannerMediationFirst_pos.column) 
		{
            if (StringToNetworks(value) != networks.none) 
			{
                if (bannerMediation == null || bannerMediation.Count <= 0) 
				{
                    bannerMediation = new List<networks>();
                }

                bannerMediation.Add(StringToNetworks(value));

                int indexKey = pos.row - bannerMediationFirst_pos.row;

                PlayerPrefs.SetString(bannerMediation_key + indexKey.ToString(), value);

                GetCell(new Position(pos.row + 1, pos.column));
            } 
            else 
            {
                PlayerPrefs.SetString(bannerMediation_key + (pos.row - bannerMediationFirst_pos.row).ToString(), value);
                readBanner = true;
            }
        } 
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Init();
    }

    private void Init()
    {
        // Needs Adman.instance and SentencesReader.instance already set; running from Start lets
        // Awake methods run first.
        Adman.SendMsg(SentencesReader.instance.Translation(Adman.instance.loadingSentenceIndex));

        if(CheckInternetConnection())
        {
            Adman.SendMsg(SentencesReader.instance.Translation(Adman.instance.downloadingSentenceIndex)); 

            // GoSheets is added only once a connection is found, because a failed check retries
            // Init instead.
            go = gameObject.AddComponent<GoSheets>();

            GetCell(version_pos);
        }
        else
        {
            Adman.SendMsg(SentencesReader.instance.Translation(Adman.instance.internetRequiredSentenceIndex));

            // Retries Init every 3 seconds and resends the loading message each time.
            StartCoroutine(InitLoop());
        }
    }
    private bool CheckInternetConnection()
    {
        bool connect = true;

        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            connect = false;
        }
        
        return connect;
    }
    private IEnumerator InitLoop()
    {
        yield return new WaitForSeconds(3f);
        //Keep looking out for the connection to restore
        Init();
    }
}
