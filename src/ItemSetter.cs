/*
 * Shows one boxer item with its icon, state label and cards. Instances flagged isMainA or isMainB
 * always show the selected boxer from GuiManager and are stored in static fields in Awake. In
 * Start, they broadcast that boxer's id through OnInitSelect so the non-main setter holding the
 * same item selects it. Every ItemInfo.OnSelectItem redraws each enabled setter, whatever the id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemSetter : MonoBehaviour
{
    #region Events
    public delegate void EventHandlerStr( string s );
    public static event EventHandlerStr OnInitSelect;

    public static void NotifyInitSelect( string id )
    {
        if( OnInitSelect != null )
            OnInitSelect( id );
    }
    #endregion


    #region Reference Variables
    [Header("Setup")]
    public ItemInfo item;
    public bool isMainA;
    public bool isMainB;
    #endregion

    #region Public Variables
    public static ItemSetter mainItemSetterA;
    public static ItemSetter mainItemSetterB;
    #endregion

    [Header("UI References")]
    public Image icon;
    public Button button;
    public Text buttonText;
    public List<CardSetter> cardSetters;



    #region Private Functions
    void InitSet()
    {
        if( isMainA )
        {
            ItemInfo mainItemA = GetSelectedItemA();
            NotifyInitSelect( mainItemA.id );
        }
        else
            if( isMainB )
            {
                ItemInfo mainItemB = GetSelectedItemB();
                NotifyInitSelect( mainItemB.id );
            }
    }

    void InitSetChecker( string id )
    {
        // SelectItem returns without acting on a main setter or a locked item, so only an unlocked
        // non-main match selects.
        if( id == item.id )
            SelectItem();
    }
    #endregion



    #region Monobehaviour
    void Awake()
    {
        // With several main instances, the last one to wake is the one stored.
        if( isMainA )
            mainItemSetterA = this;

        if( isMainB )
            mainItemSetterB = this;
    }

    void Start()
    {
        InitSet();
        button.onClick.AddListener( SelectItem );
    }

    void OnEnable()
    {
        SetSkin();
        ItemInfo.OnSelectItem += CheckSelect;
        OnInitSelect += InitSetChecker;
    }

    void OnDisable()
    {
        ItemInfo.OnSelectItem -= CheckSelect;
        OnInitSelect -= InitSetChecker;
    }
    #endregion



    #region Local Events
    void CheckSelect( string id )
    {
        SetSkin();
    }
    #endregion



    #region Local Methods
    void SetSkin()
    {
        if( isMainA )
            item = GetSelectedItemA();
        else
            if( isMainB )
                item = GetSelectedItemB();

        icon.sprite = item.icon;

        // Main setters read Selected; the others read Locked or Use, depending on their unlocked
        // flag.
        buttonText.text = ( isMainA || isMainB ) ? "Selected" : ( !item.unlocked ) ? "Locked" : "Use";

        #region Set Cards
        // All card setters go inactive while their cards are swapped and then active again. Each
        // one drops its old card's events, then subscribes to the new card and draws it.
        // item.cards needs at least cardSetters.Count entries.
        for( int i = 0; i < cardSetters.Count; i++ )
        {
            cardSetters[ i ].gameObject.SetActive( false );
            cardSetters[ i ].card = item.cards[ i ];
        }

        for( int i = 0; i < cardSetters.Count; i++ )
        {
            cardSetters[ i ].gameObject.SetActive( true );
        }
        #endregion
    }

    void SelectItem()
    {
        if( isMainA || isMainB || !item.unlocked )
            return;

        item.SelectItem();
    }
    #endregion



    #region Static Local Methods
    /// <summary>
    /// Both getters return GuiManager.GetSelectedBoxer(), so A and B show the same item.
    /// </summary>
    public static ItemInfo GetSelectedItemA()
    {
        return GuiManager.GetSelectedBoxer();
    }

    public static ItemInfo GetSelectedItemB()
    {
        return GuiManager.GetSelectedBoxer();
    }
    #endregion
}
