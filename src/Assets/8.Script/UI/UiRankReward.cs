/*
 * Popup for claiming a ranking reward for one mode. In_BringIn records the Stage or User mode and
 * opens the popup, whose pre-open hook builds one summary row per mode on first use and refills
 * the reward table. The gain button sends a claim for the recorded mode and closes the popup on
 * reply. Success opens UiGetItem with the category and amount from
 * NetManager.last_rdata_rank_reward_gain, and failure shows the server message.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class UiRankReward : UiPopup5
{
    public static UiRankReward ins { get; private set; }

    /// <summary>
    /// Set by In_BringIn(eModeList). Opening through the parameterless In_BringIn keeps whatever
    /// mode was set last.
    /// </summary>
    private eModeList m_targetMode;
    private List<UiRankReward_Item> m_items = null;

    public UiRankReward_Item resItem;
    public UIGrid gridItem;
    #region 번역
    [Header("-번역")]
    public UILabel m_t_title;
    public UILabel m_t_mode;
    public UILabel m_t_ranking;
    public UILabel m_t_score;
    public UILabel m_t_gain;

    public UILabel m_t_rank_1_gold;
    public UILabel m_t_rank_2_gold;
    public UILabel m_t_rank_3_gold;
    public UILabel m_t_rank_4_gold;
    public UILabel m_t_rank_group_1_gold;
    public UILabel m_t_rank_group_2_gold;
    #endregion
    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }
    protected override void On_Destroy()
    {
        base.On_Destroy();
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// 팝업이 켜져 있으면 true
    /// </summary>
    /// <returns></returns>
    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

    public void BtnGain()
    {
        // 획득하기.
        GainReward();
    }

    /// <summary>
    /// Stage 나, User 선택해서 In
    /// </summary>
    /// <param name="_mode"></param>
    public void In_BringIn(eModeList _mode)
    {
        m_targetMode = _mode;
        In_BringIn();
    }

    private void GainReward()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);


        NetManager.Get().Rank_Reward_Gain_Send(GameUtil.ModeToNetCode(m_targetMode), (_result) =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
            UiNetConnecting.ins.DissMiss(this);
            // The popup starts closing before the result is checked, so both the reward popup and
            // the error message appear while it closes.
            In_DissMiss();

            if (_result.isSuccess)
            {
                eItemCategory rewardCategory = NetManager.last_rdata_rank_reward_gain.GetRewardCategory();
                int rewardValue = NetManager.last_rdata_rank_reward_gain.GetRewardValue();
                GetItemData reward = GetItemData.Get(rewardCategory, 0, rewardValue);
                UiGetItem.ins.In_BringIn(reward, GameDesc.ItemGet_Ranking(reward), null);
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, null);
            }

        });
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();

        Update_Item();
        Update_Language();
    }

    private void Update_Item()
    {
        // Rows are created only on the first open: one Stage copy and one User copy of the
        // template. The template is then hidden and the grid laid out again, and later opens only
        // refresh the two rows.
        if (m_items == null)
        {
            m_items = new List<UiRankReward_Item>();


            GameObject newItem = null;

            newItem = Instantiate(resItem.gameObject, gridItem.transform);

            newItem.GetComponent<UiRankReward_Item>().mode = eModeList.Stage;
            m_items.Add(newItem.GetComponent<UiRankReward_Item>());

            newItem = Instantiate(resItem.gameObject, gridItem.transform);

            newItem.GetComponent<UiRankReward_Item>().mode = eModeList.User;
            m_items.Add(newItem.GetComponent<UiRankReward_Item>());


            resItem.gameObject.SetActive(false);
            gridItem.Reposition();
        }

        for (int a = 0; a < m_items.Count; a++)
        {
            m_items[a].UpdateDisplay();
        }

    }

    private void Update_Language()
    {
        m_t_title.text = Msg.RANK_REWARD_TITLE;
        m_t_mode.text = Msg.MODE;
        m_t_ranking.text = Msg.RANK_RANK;
        m_t_score.text = Msg.RANK_SCORE;
        m_t_gain.text = Msg.RANK_REWARD_GAIN;

        // The payout amounts are fixed in this method, not read from server data, so changing the
        // rewards means editing these numbers.
        m_t_rank_1_gold.text = string.Format(Msg.X_GOLD, PUtil.ToMoney(5000));
        m_t_rank_2_gold.text = string.Format(Msg.X_GOLD, PUtil.ToMoney(3000));
        m_t_rank_3_gold.text = string.Format(Msg.X_GOLD, PUtil.ToMoney(1000));
        m_t_rank_4_gold.text = string.Format(Msg.X_RANK, 4) + " : " + string.Format(Msg.X_GOLD, PUtil.ToMoney(500));
        // Ranks 5 to 100 share one amount and rank 101 onward another. The open-ended range uses a
        // literal "~LAST" suffix, not a localized string.
        m_t_rank_group_1_gold.text = string.Format(Msg.X_RANK, 5) + "~" + string.Format(Msg.X_RANK, 100) + " : " + string.Format(Msg.X_GOLD, PUtil.ToMoney(300));
        m_t_rank_group_2_gold.text = string.Format(Msg.X_RANK, 101) + "~LAST : " + string.Format(Msg.X_GOLD, PUtil.ToMoney(50));
    }

}
