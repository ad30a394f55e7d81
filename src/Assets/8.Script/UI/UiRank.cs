/*
 * Ranking panel that shows one list at a time, for either the Stage or the User mode. In_BringIn
 * picks the mode from the menu state it came from, shows the panel and requests that mode's list
 * from the server. On reply, SetRankItem fills the prepared rows from
 * NetManager.last_rdata_rankList, putting the list's last entry into the last row as the player's
 * own. The page arrows call MoveRanking to step through m_moveList, which redraws the arrows and
 * fetches again. isBringInEnd turns true once a request returns, whether or not it succeeded.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class UiRank : MonoBehaviour
{
    public static UiRank ins { get; private set; }

    public PAnimRoot m_animRoot;
    public Transform m_body;

    public UIPanel m_panel;
    public GameObject m_resItem;

    public UIGrid m_grid;
    /// <summary>
    /// Collected once from the grid by MakeItem_Six. The last item is reserved for the player's own
    /// entry.
    /// </summary>
    private List<UiRankItem> m_allItems = new List<UiRankItem>();

    public UiRank_PageArrow arrowLeft;
    public UiRank_PageArrow arrowRight;

    #region  FSM
    private FSM mFsm = new FSM();
    #endregion

    /// <summary>
    /// Null until the first open. A later open from an unmatched state keeps the previous mode.
    /// </summary>
    public eModeList viewMode { get; private set; }

    #region 번역
    [Header("-번역")]
    public UILabel m_lbRank;
    public UILabel m_lbID;
    public UILabel m_lbScore;
    public UILabel m_lbMyRank;
    #endregion
    private void Awake()
    {
        viewMode = eModeList.Null;
        ins = this;

        m_body.gameObject.SetActive(true);
        m_animRoot.Initlize();
        m_panel = GetComponent<UIPanel>();
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }


    public void MoveRanking(bool _isRight)
    {
        // 현재 자기 위치를 구한다
        // _isRight 이면
        //          마지막이 아닌가
        //                  다음 녀석으로 이동
        // false 이면
        //          처음이 아닌가
        //                  이전 녀석으로 이동
        //
        // viewMode 변경 하고 Refresh
		int index = FindIndex(viewMode);

		// At the first or last mode the press changes nothing, but the category guide below is
		// still updated with the current mode.
		if(_isRight){
			if(!IsLast(index)){
				viewMode = m_moveList[index + 1];
				Update_Arrow();
				RefreshRank();
			}
		}else{
			if(!IsFirst(index)){
				viewMode = m_moveList[index - 1];
				Update_Arrow();
				RefreshRank();
			}
		}
        UiCategoryGuide.ins.Update_Category(viewMode);
    }

    public void In_BringIn(State _preState)
    {
        switch (_preState)
        {
            case State.MainScene_Mode_Stage:
                viewMode = eModeList.Stage;
                break;
            case State.MainScene_Mode_User:
                viewMode = eModeList.User;
                break;
            case State.MainScene_ModeSelect:
                viewMode = UiGameMode.lastSelected;
                break;
            default :
				// Keeps the mode from the previous open, so only an open before any mode was set
				// defaults to Stage.
				if(viewMode == eModeList.Null){
					viewMode = eModeList.Stage;
				}
                break;
        }

        In_BringIn();
    }

	internal void Initlize()
	{
		MakeItem_Six();
	}

	/// <summary>
	/// Items are gathered only while the list is empty, including inactive children, so repeat
	/// calls do nothing. The row count comes from the grid's children.
	/// </summary>
	private void MakeItem_Six()
	{
		// 0 ~ 4 / 5 / - 숫자만 맞춰줌.
		if (m_allItems.Count == 0)
		{
			UiRankItem[] items = m_grid.GetComponentsInChildren<UiRankItem>(true);
			for(int a = 0 ; a < items.Length ; a ++){
				UiRankItem item = items[a];
				item.SetNullInfo();
				m_allItems.Add(item);
			}
		}
	}
    public bool isBringInEnd { get; private set; }
    public void In_BringIn()
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            gameObject.SetActive(true);
            isBringInEnd = false;
            // Called directly, not started as a coroutine, so the display, animation, back key and
            // request all begin in this frame.
            Co_BringIn();
        }
    }

    private void Co_BringIn()
    {
        // Draws rows from whatever list is already cached. RefreshRank redraws them when the reply
        // arrives.
        UpdateDisplay();
        m_animRoot.Play("BringIn");

        PBackKey.Ins.AddOnClose(m_panel.depth, Btn_Back);

        RefreshRank();
    }

    private string Get_RankMode_Code()
    {
        // Any mode other than Stage falls back to the User code.
        switch (viewMode)
        {
            case eModeList.Stage:
                return NetManager.RANK_MODE_STAGE;
            case eModeList.User:
                return NetManager.RANK_MODE_USER;
            default:
                return NetManager.RANK_MODE_USER;
        }
    }

    private void RefreshRank()
    {
        // Input stays blocked until the reply. MenuBringInAfter_Rank runs only on success, while
        // isBringInEnd is set either way.
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);

        NetManager.Get().RankList_Send(Get_RankMode_Code(), (PResult _result) =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
            UiNetConnecting.ins.DissMiss(this);

            if (_result.isSuccess)
            {
                RefreshRank_01();

                MainScene.ins.MenuBringInAfter_Rank();
            }
            isBringInEnd = true;
        });
    }
    private void RefreshRank_01()
    {
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        SetRankItem();
        UpdateDisplay_RankItem();
        Update_Language();
        Update_Arrow();
    }

    private int FindIndex(eModeList _mode)
    {
        int index = -1;
        for (int a = 0; a < m_moveList.Length; a++)
        {
            if (_mode == m_moveList[a])
            {
                index = a;
                break;
            }
        }
        return index;
    }
    private bool IsFirst(int _index)
    {
        return _index == 0;
    }
    private bool IsLast(int _index)
    {
        return _index == m_moveList.Length - 1;
    }
    /// <summary>
    /// With the two shown modes, Stage always takes the first branch and User the last. The
    /// both-arrows branch applies only if m_moveList grows beyond two entries.
    /// </summary>
    private void Update_Arrow()
    {
        int index = FindIndex(viewMode);

        // A mode not in m_moveList, such as Null, leaves both arrows as they were.
        if (index == -1)
        {
            return;
        }

        bool isFirst = IsFirst(index);
        bool isLast = IsLast(index);

        if (isFirst)
        {
            arrowLeft.Active(false);
            arrowRight.Active(true);
            return;
        }
        else if (isLast)
        {
            arrowLeft.Active(true);
            arrowRight.Active(false);
            return;
        }
        else
        {
            arrowLeft.Active(true);
            arrowRight.Active(true);
            return;
        }

    }

    private void Update_Language()
    {
        m_lbRank.text = Msg.RANK_RANK;
        m_lbID.text = Msg.RANK_ID;
        m_lbScore.text = Msg.RANK_SCORE;
        m_lbMyRank.text = Msg.RANK_MYRANK;
    }
    private void SetRankItem()
    {
        // Every row is cleared first, so rows without data show the empty state.
        for (int a = 0; a < m_allItems.Count; a++)
        {
            m_allItems[a].SetNullInfo();
        }

        if (NetManager.last_rdata_rankList == null)
        {
            return;
        }

        List<RData_RankList_Rank> list = NetManager.last_rdata_rankList.rank_list;

        if (list.Count == 0)
        {
            return;
        }
        // The list is read as ranked entries followed by the player's own entry. For example, 4
        // entries put entries 0 to 2 into rows 0 to 2 and entry 3 into the last row.
        RData_RankList_Rank myInfo = list[list.Count - 1];
        m_allItems[m_allItems.Count - 1].SetInfo(myInfo);

        if (list.Count == 1)
        {
            return;
        }
        for (int a = 0; a < list.Count - 1; a++)
        {
            // At most five ranked entries are shown, in rows 0 to 4. Any further entries are
            // skipped.
            if (a < 5)
            {
                m_allItems[a].SetInfo(list[a]);
            }
        }


    }

    private void UpdateDisplay_RankItem()
    {
        for (int a = 0; a < m_allItems.Count; a++)
        {
            m_allItems[a].UpdateDisplay();
        }
    }

    private void Btn_Back()
    {
        PUi.ins.PlayAudioClick();
        MainScene.ins.In_Menu_ModeOrStage();
    }

    /// <summary>
    /// This order defines the paging: the left arrow moves toward Stage and the right arrow toward
    /// User.
    /// </summary>
    private eModeList[] m_moveList = new eModeList[] {
        eModeList.Stage,
        eModeList.User,
    };

    public void In_DissMiss()
    {
        if (mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    private System.Collections.IEnumerator Co_DissMiss()
    {
        PBackKey.Ins.RemoveOnClose(Btn_Back);
        m_animRoot.Play("DissMiss");

        yield return new WaitForSecondsRealtime(m_animRoot.GetLength("DissMiss"));

        gameObject.SetActive(false);
    }

}
