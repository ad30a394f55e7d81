/*
 * Top bar that shows jem, gold and the MPay balance. In_BringIn subscribes to the wallet and MPay
 * events, fills the labels from current values and plays an intro clip. In_DissMiss unsubscribes
 * and deactivates the bar after the DissMiss clip.
 */
using System.Collections;
using UnityEngine;


public class UiTopMoney : MonoBehaviour
{
	public Transform body;
	/// <summary>
	/// This is true while the four handlers are attached to GameEvent. AddEvent and RevEvent check
	/// it, so handlers are not added twice and are not removed when they are not attached.
	/// </summary>
	bool mIsActiveEvent = false;
	public PAnimRoot animRoot;

	public UILabel lbJem;
	public UILabel lbGold;
	public UILabel lbMpayValue;

	public static UiTopMoney ins { get; private set; }
	FSM mFsm = new FSM();
	//=========================================================
	public void In_Initlize()
	{
		if ( mFsm.currentState != State.INITLIZE )
		{
			mFsm.ChangeState(State.INITLIZE);

			animRoot.Initlize();
		}
	}


	//=========================================================
	private void Awake()
	{
		ins = this;
		body.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		if ( ins == this )
		{
			ins = null;
		}

		RevEvent();
	}

	//=========================================================
	private void RevEvent()
	{
		if ( mIsActiveEvent )
		{
			mIsActiveEvent = false;

			// GameEvent.ins may already be gone when this runs from OnDestroy, and then the
			// removal is skipped.
			if ( GameEvent.ins != null )
			{
				GameEvent.ins.onChangedPlayerGold -= OnChangedGold;
				GameEvent.ins.onChangedPlayerJem -= OnChangedJem;
				GameEvent.ins.on_mpay_login -= OnMpayLogin;
				GameEvent.ins.on_mpay_changed_balance -= On_Mpay_Changed_Balance;
			}
		}
	}


	//=========================================================
	private void OnMpayLogin()
	{
		Update_MpayState();
	}

	private void OnChangedJem(int _v)
	{
		lbJem.text = PUtil.ToMoney(_v);
	}

	private void OnChangedGold(int _v)
	{
		lbGold.text = PUtil.ToMoney(_v);
	}

	//===========================================
	public void In_BringIn(eShopMenu _shopMenu)
	{
		if (mFsm.currentState != State.BRING_IN)
		{
			mFsm.ChangeState(State.BRING_IN);
			// This stops a running Co_DissMiss, which would otherwise deactivate the bar after it
			// has been brought back in.
			StopAllCoroutines();
			gameObject.SetActive(true);

			AddEvent();

			// The labels are filled after subscribing, so a change raised after this point also
			// reaches them.
			UpdateDisplay();
			
			if (_shopMenu == eShopMenu.CharacterMPay)
			{
				animRoot.Play("Mecon_In_Delay");
			}
			else
			{
				animRoot.Play("BringIn");
			}
		}
	}

	public void In_DissMiss()
	{
		if (mFsm.currentState != State.DISS_MISS)
		{
			mFsm.ChangeState(State.DISS_MISS);

			// The handlers are removed before the fade, so the labels stop updating while the bar
			// leaves.
			RevEvent();
			StartCoroutine(Co_DissMiss());
		}
	}

	IEnumerator Co_DissMiss()
	{
		animRoot.Play("DissMiss");
		yield return new WaitForSecondsRealtime(animRoot.GetLength("DissMiss"));
		gameObject.SetActive(false);
	}

	//===========================================================
	private void UpdateDisplay()
	{
		OnChangedJem(LocalPlayer.ins.wallet.jem);
		OnChangedGold(LocalPlayer.ins.wallet.gold);

		Update_MpayState();
	}

	private void Update_MpayState()
	{
		if (MPay.ins.HasAccount())
		{
			lbMpayValue.text = MPay.ins.GetMPay();

		}
		else			
		{
			lbMpayValue.text = Msg.ERR_MPAY_NEED_ACOUNT;
		}
	}

	private void On_Mpay_Changed_Balance(string _balance)
	{
		// The balance string passed in is not used; the label is read again from MPay.ins.
		lbMpayValue.text = MPay.ins.GetMPay();
	}

	//=========================================================
	private void AddEvent()
	{
		if ( !mIsActiveEvent )
		{
			mIsActiveEvent = true;

			GameEvent.ins.onChangedPlayerGold += OnChangedGold;
			GameEvent.ins.onChangedPlayerJem += OnChangedJem;
			GameEvent.ins.on_mpay_login += OnMpayLogin;
			GameEvent.ins.on_mpay_changed_balance += On_Mpay_Changed_Balance;
		}
	}

	public void Show_MeconMpay()
	{
		animRoot.Play("Mecon_In");
	}

	internal void Hide_MeconMpay()
	{
		animRoot.Play("Mecon_Out");
	}

	
}
