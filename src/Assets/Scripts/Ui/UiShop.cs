/*
 * Runs the shop screen as a singleton panel with several tabs. Each tab pairs a child
 * UiShop_Menu_Item with one sub-panel: gems, characters bought with gems, or characters bought
 * with MPay. Initlize must run once before use; it indexes the menu items by shopMenu and sets up
 * the guide and sub-panels. In_BringIn shows the panel and enables or disables the MPay controls
 * from the last login response. ChangeMenu then closes the old tab and opens the new one;
 * In_DissMiss plays the exit animation and hides the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UiShop : MonoBehaviour
{
    public static UiShop ins { get; private set; }

	#region ----- variable -----
	/// <summary>
	/// Tracks whether the panel is bringing in or dismissing, so that repeated In_BringIn or
	/// In_DissMiss calls for the state already entered are ignored.
	/// </summary>
	private FSM mFsm = new FSM();

	public PAnimRoot		        mAnimRoot;

	public UiShop_Menu_Guide        menuGuide;

	/// <summary>
	/// The tab that is open now. It starts on Jem, and Initlize and each bring-in open this tab
	/// again, so it is kept across openings.
	/// </summary>
	public eShopMenu		        selectedMenu = eShopMenu.Jem;
    private Transform		        mBody;
	private UIPanel			        mPanel;
	private bool			        mInitlized;

	/// <summary>
	/// Maps each shop menu value to its menu item. It is filled once in Initlize, so UpdateDisplay
	/// and GetItem need Initlize to have run first.
	/// </summary>
	private Dictionary<eShopMenu,UiShop_Menu_Item> mDicShopMenu;

    [Header("Mpay On/Off")]
    public GameObject               m_mpay_btn;
    public UnityEngine.Collider2D        m_mpay_menu_btn;
    public GameObject               m_mpay_menu_lb_mpay;
    public GameObject               m_mpay_menu_lb_update;

    public UiShop_Jem               shopJem;
    public UiShop_Char_Jem          shopCharJem;
    public UiShop_Char_MPay         shopCharMPay;
    #endregion


    void Awake()
	{
        // The singleton is set before the object is deactivated below, so other code can reach the
        // shop while it is hidden.
        ins = this;
        mBody = transform.Find( "Body" );
		mBody.gameObject.SetActive( true );

        mAnimRoot.Initlize();

        mPanel = GetComponent< UIPanel >();
        // The panel starts hidden, and In_BringIn is what activates it.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if(ins == this)
            ins = null;
	}

	#region ----- button -----
	public void Btn_ShowMpayCaution()
    {
        UiMPayCaution.ins.In_BringIn();
    }
    #endregion

    public void Initlize()
	{
		if(mInitlized == false)
		{
			mInitlized = true;

			// Every child UiShop_Menu_Item needs a distinct shopMenu, because Dictionary.Add
			// throws on a repeated key.
			mDicShopMenu = new Dictionary< eShopMenu, UiShop_Menu_Item >();

			// Passing true includes inactive children, so tabs that are hidden when the scene
			// loads are indexed too.
			UiShop_Menu_Item[] menuItems = GetComponentsInChildren< UiShop_Menu_Item >( true );
			for(int i = 0; i < menuItems.Length; i++)
				mDicShopMenu.Add( menuItems[ i ].shopMenu, menuItems[ i ] );
 

            // Items are initialised only after the whole dictionary is built.
            for(int i = 0; i < menuItems.Length; i++)
                menuItems[ i ].Initlize();


            menuGuide.Initlize(this);
            // The guide starts on the default selectedMenu, which is Jem unless it was set in the
            // inspector.
            menuGuide.SetFirst(selectedMenu);


            shopJem.Initlize();
            shopCharJem.Initlize(eItemCategory.Gem);
            shopCharMPay.Initlize(eItemCategory.MPay);
        }
	}


	public UiShop_Menu_Item GetItem(eShopMenu _menu)
	{
		// Returns null when no child item carries that menu value.
		if(mDicShopMenu.ContainsKey( _menu ) == true)
			return mDicShopMenu[ _menu ];
        
        return null;
	}

	public void UpdateDisplay()
    {
		foreach(var each in mDicShopMenu)
            each.Value.UpdateForBringIn();
    }

    public void In_BringIn()
    {
        // A second In_BringIn while already bringing in does nothing, so the intro animation is
        // not restarted.
        if(mFsm.currentState != State.BRING_IN)
        {
            // StopAllCoroutines is passed to the state machine together with the new state.
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);

            gameObject.SetActive(true);
            // The MPay controls are refreshed on every opening, because the login data can change
            // between openings.
            Update_Mpay_OnOff();
            // Despite its name, this runs synchronously and is not started as a coroutine.
            Co_BringIn();
        }
    }

    private void Update_Mpay_OnOff()
    {
        
        // When MPay is closed, the button is hidden and the tab's collider is disabled so the tab
        // cannot be clicked. The update label is shown in place of the MPay label.
        if(NetManager.last_rdata_login.isMpayOpen() == true)
        {
            m_mpay_btn.SetActive(true);
            m_mpay_menu_btn.enabled = true;
            m_mpay_menu_lb_mpay.SetActive(true);
            m_mpay_menu_lb_update.SetActive(false);
        }
        else
        {
            m_mpay_btn.SetActive(false);
            m_mpay_menu_btn.enabled = false;
            m_mpay_menu_lb_mpay.SetActive(false);
            m_mpay_menu_lb_update.SetActive(true);
        }
    }

    private void Co_BringIn()
	{
        // Item displays are refreshed before the intro animation starts, so the panel never shows
        // stale values.
        UpdateDisplay();

        mAnimRoot.Play("BringIn");
		// Registers On_Back for the back key at this panel's depth. Co_DissMiss removes it again,
		// so each registration is paired with one removal.
		PBackKey.Ins.AddOnClose( mPanel.depth, On_Back );
        // Reopens the sub-panel of the remembered tab, not always the first one.
        BringIn_Sub(selectedMenu);
	}

	public void In_DissMiss()
	{
		if(mFsm.currentState != State.DISS_MISS)
		{
			mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
			// Unlike Co_BringIn, this runs as a real coroutine because it has to wait for the
			// animation to finish.
			StartCoroutine( Co_DissMiss() );
		}
	}

	private IEnumerator Co_DissMiss()
	{
		// The back-key handler is removed before the animation, so the back key cannot trigger
		// On_Back during the fade-out.
		PBackKey.Ins.RemoveOnClose(On_Back);

		mAnimRoot.Play( "DissMiss" );
		// Waits in real time, so the object is still deactivated when Time.timeScale is 0.
		yield return new WaitForSecondsRealtime( mAnimRoot.GetLength( "DissMiss" ) );

		gameObject.SetActive(false);
	}

	private void On_Back()
	{
        PUi.ins.PlayAudioClick();
        // The back key leaves the shop by moving the main scene back to the mode or stage menu; it
        // does not call In_DissMiss here.
        MainScene.ins.In_Menu_ModeOrStage();
	}


	public void ChangeMenu(UiShop_Menu_Item _item)
	{
		// Clicking the tab that is already open does nothing.
		if(_item.shopMenu == selectedMenu)
			return;


        // The old tab is torn down before selectedMenu changes, because both teardown helpers
        // switch on the menu passed to them.
        DissMiss_MeconCash(selectedMenu);
        DissMiss_Sub(selectedMenu);

		// selectedMenu must have a matching child item here, since GetItem returns null for a menu
		// with none.
		GetItem( selectedMenu ).UnSelect();
		selectedMenu = _item.shopMenu;
		_item.Select();

        menuGuide.ChangeMenu( selectedMenu );

        // Example: going from CharacterMPay to Jem hides the MPay money display in the top bar,
        // closes shopCharMPay and opens shopJem. Going from Jem to CharacterMPay does the reverse.
        BringIn_MeconCash(selectedMenu);
        BringIn_Sub(selectedMenu);
	}

    private void BringIn_MeconCash(eShopMenu _menu)
    {
        // Only the MPay character tab shows the MPay currency in the top money bar; the other tabs
        // leave the bar alone.
        if(_menu == eShopMenu.CharacterMPay)
        {
            UiTopMoney.ins.Show_MeconMpay();
        }
    }

    private void DissMiss_MeconCash(eShopMenu _menu)
    {
        if(_menu == eShopMenu.CharacterMPay)
        {
            UiTopMoney.ins.Hide_MeconMpay();
        }
    }

    private void BringIn_Sub(eShopMenu _menu)
    {
        // Menu values with no case here open no sub-panel.
        switch(_menu)
        {
            case eShopMenu.Jem:         shopJem.BringIn();          break;
            case eShopMenu.CharacterJem: shopCharJem.BringIn();     break;
            case eShopMenu.CharacterMPay: shopCharMPay.BringIn();   break;
        }
    }

    private void DissMiss_Sub(eShopMenu _menu)
    {
        // Mirrors BringIn_Sub, so every tab that is opened there is closed here.
        switch(_menu)
        {
            case eShopMenu.Jem:         shopJem.DissMiss();         break;
            case eShopMenu.CharacterJem: shopCharJem.DissMiss();    break;
            case eShopMenu.CharacterMPay: shopCharMPay.DissMiss();  break;
        }
    }
}
