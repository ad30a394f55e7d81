/*
 * Daily login reward popup that lays out four week tabs and seven day slots from the last
 * daily-reward check response, then claims the day's reward from the server. The first bring-in
 * clones the week and day templates into their grids and destroys the templates. Every bring-in
 * refreshes all slots and texts from the current response. Claiming starts from a day button or
 * when the popup is cancelled. On success the current day's slot plays a marking animation, then
 * gem and gold notices appear in turn before the popup closes. On failure the server message is
 * shown, and the popup closes after it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UiDailyReward : UiPopup3
{
    public UILabel m_lng_title;
    public UILabel m_lng_desc1;

    /// <summary>
    /// The templates are destroyed after cloning, so building can only happen once; this flag
    /// ensures it runs on the first bring-in only.
    /// </summary>
    bool m_first_run = true;

    // menu
    public GameObject m_res_menu;
    public UIGrid m_grid_menu;
    List<UiDailyRewardWeek> m_allItem_menu;

    // item
    public GameObject m_resItem_day;
    public UIGrid m_grid;
    List<UiDailyRewardDay> m_allItem_day;

    // day
    public UiDailyRewardDay m_day7;

    public static UiDailyReward ins { get; private set; }

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }
    protected override void On_Destroy()
    {
        base.On_Destroy();
        if(ins == this)
        {
            ins = null;
        }
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        
        if(m_first_run)
        {
            m_first_run = false;
            MakeMenu();
            MakeItems();
        }

        Update_MenuItem();
        Update_DayItem();
        Update_Language();
    }

    void Update_Language()
    {
        m_lng_title.text = Msg.DAILRY_REWARD;
        m_lng_desc1.text = Msg.DAILRY_DESC1;
    }

    void Update_DayItem()
    {
        for (int i = 0; i < m_allItem_day.Count; i++)
        {
            m_allItem_day[i].UpdateDisplay();
        }
    }

    void Update_MenuItem()
    {
        for (int i = 0; i < m_allItem_menu.Count; i++)
        {
            m_allItem_menu[i].UpdateDisplay();
        }
    }

    /// <summary>
    /// Clones four week tabs numbered 1 to 4 and renames each from its week, then destroys the
    /// template and repositions the grid.
    /// </summary>
    void MakeMenu()
    {
        m_allItem_menu = new List<UiDailyRewardWeek>();
        
        for (int i = 0; i < 4; i++)
        {
            UiDailyRewardWeek item = Instantiate(m_res_menu, m_grid_menu.transform).GetComponent<UiDailyRewardWeek>();
            item.SetWeek(i + 1);
            item.ChangeNameForGrid();
            m_allItem_menu.Add(item);
        }
        DestroyImmediate(m_res_menu);
        m_grid_menu.Reposition();
    
    }

    /// <summary>
    /// Six slots are cloned from the template, and day 7 uses a dedicated object appended last, so
    /// the list holds seven entries. totalDay counts across weeks and is the reward chart key. In
    /// week 3, preTotalDay is 14, so day 1 maps to 15 and day 7 to 21.
    /// </summary>
    void MakeItems()
    {
        var netData = NetManager.last_rdata_daily_reward_check;
        m_allItem_day = new List<UiDailyRewardDay>();

        int preTotalDay = (netData.week - 1) * 7;

        for (int i = 0; i < 6; i++)
        {
            int day = i + 1;
            int totalDay = preTotalDay + day;
            UiDailyRewardDay item = Instantiate(m_resItem_day, m_grid.transform).GetComponent<UiDailyRewardDay>();
            item.Initlize();
            item.SetDay(day, totalDay);
            item.ChangeNameForGrid();
            m_allItem_day.Add(item);
        }
        m_grid.Reposition();
        DestroyImmediate(m_resItem_day);

        m_day7.Initlize();
        m_day7.SetDay(7, preTotalDay + 7);
        m_day7.ChangeNameForGrid();
        m_allItem_day.Add(m_day7);
    }

    /// <summary>
    /// Cancelling also sends the claim request, so closing the popup still claims the reward.
    /// </summary>
    protected override void On_CancelAndDissMiss()
    {
        base.On_CancelAndDissMiss();
        GainReward();
    }

    /// <summary>
    /// Raises the overlay and the connecting indicator for this popup before the request. Both are
    /// lowered in the reply callback before it branches on success.
    /// </summary>
    public void GainReward()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);

        NetManager.Get().DailyReward_Gain_Send((PResult _result) =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
            UiNetConnecting.ins.DissMiss(this);

            if (_result.isSuccess)
            {
                StartCoroutine(MarkingRoutine());
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice,
                _result.message, AskType.Yes, (AskResult _askResult) =>
                {
                    In_DissMiss();
                });
            }

        });
    }

    /// <summary>
    /// If no slot matches the server's day, the animation is skipped and the notices start at once.
    /// </summary>
    IEnumerator MarkingRoutine()
    {
        UiDailyRewardDay target = FindCurrentDay();
        if (target != null)
        {
            PUiSuperBlind.ins.BringIn(gameObject);
            target.PlayMarkingAnim();
            yield return new WaitForSecondsRealtime(target.GetLength_MarkingAnim());
            PUiSuperBlind.ins.DissMiss(gameObject);
        }
        NoticeGetItem_Gem();
    }

    /// <summary>
    /// Matches the server's current day against the slot day numbers 1 to 7; returns null when none
    /// matches.
    /// </summary>
    private UiDailyRewardDay FindCurrentDay()
    {
        int day = NetManager.last_rdata_daily_reward_check.day;
        for (int i = 0; i < m_allItem_day.Count; i++)
        {
            if(m_allItem_day[i].day == day)
            {
                return m_allItem_day[i];
            }

        }
        return null;
    }

    /// <summary>
    /// Each notice's close callback starts the next step: gem, then gold, then dismiss. A zero
    /// amount skips its step. For example, gem 0 and gold 100 shows only the gold notice and then
    /// closes.
    /// </summary>
    private void NoticeGetItem_Gem()
    {
        int gem = NetManager.last_rdata_dailyReward_gain.reward_gem_int;
        if (gem > 0)
        {
            var gm = GetItemData.Get(eItemCategory.Gem, 0, gem);
            UiGetItem.ins.In_BringIn(gm, GameDesc.ItemGet_Reward(gm), NoticeGetItem_Gold);
            return;
        }

        NoticeGetItem_Gold();
    }

    private void NoticeGetItem_Gold()
    {
        int gold = NetManager.last_rdata_dailyReward_gain.reward_gold_int;
        if (gold > 0)
        {
            var gm = GetItemData.Get(eItemCategory.Gold, 0, gold);
            UiGetItem.ins.In_BringIn(gm, GameDesc.ItemGet_Reward(gm), NoticeGetItem_End);
            return;
        }
        NoticeGetItem_End();
    }

    private void NoticeGetItem_End()
    {
        In_DissMiss();
    }
}
