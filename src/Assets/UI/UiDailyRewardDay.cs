/*
 * One day slot in the daily reward popup. UpdateDisplay compares the slot's day with the server's
 * current day. Only the current day is clickable and highlighted with a blink, and earlier days
 * show the gained mark. The reward text comes from the chart entry keyed by totalDay.
 */
using DG.Tweening;
using UnityEngine;

public class UiDailyRewardDay : MonoBehaviour
{
    /// <summary>
    /// day is the position within the week, from 1 to 7. totalDay is the running day across weeks
    /// and is used as the chart key.
    /// </summary>
    public int day = 1;
    public int totalDay = 1;
    public PAnimRoot m_anim;
    public GameObject m_effect;
    public GameObject mToday;
    public GameObject mGainMark;

    public Collider2D m_btnCollider;
    public UILabel m_lbReward;
    public UILabel m_lbDay;

    public void Initlize()
    {
        m_anim.Initlize();
    }

    public void SetDay(int n, int _totalDay)
    {
        day = n;
        totalDay = _totalDay;
    }

    public void UpdateDisplay()
    {
        Update_ButtonCollider();
        Update_DayForLabel();
        Update_Mark();
        Update_ToDay();
        Update_Reward();
    }

    void Update_ButtonCollider()
    {
        RData_Daily_Reward_Check netData = NetManager.last_rdata_daily_reward_check;

        if (day == netData.day)
        {
            m_btnCollider.enabled = true;
        }
        else
        {
            m_btnCollider.enabled = false;
        }
    }

    /// <summary>
    /// The totalDay key must exist in the chart. When both gem and gold are positive, the combined
    /// format shows both amounts; in every other case only the gold amount is shown.
    /// </summary>
    void Update_Reward()
    {
        Chart_DailyReward_Data data = Chart_DailyReward.dicData[totalDay];

        if(data.reward_gem > 0 && data.reward_gold>0)
        {
            m_lbReward.text = string.Format(Msg.GEM_X_GOLD_X, PUtil.ToMoney(data.reward_gem), PUtil.ToMoney(data.reward_gold));
        }
        else
        {
            m_lbReward.text = PUtil.ToMoney(data.reward_gold);
        }
    }

    void Update_DayForLabel()
    {
        m_lbDay.text = day.ToString();
    }

    internal void ChangeNameForGrid()
    {
        name = day + "_day";
    }

    /// <summary>
    /// Only days strictly before the server's day get the mark. The current day is not marked, even
    /// after it is claimed in this session.
    /// </summary>
    void Update_Mark()
    {
        RData_Daily_Reward_Check netData = NetManager.last_rdata_daily_reward_check;

        if (day < netData.day)
        {
            mGainMark.SetActive(true);
        }
        else
        {
            mGainMark.SetActive(false);
        }
    }

    /// <summary>
    /// The blink animation restarts on each refresh of the current day.
    /// </summary>
    void Update_ToDay()
    {
        RData_Daily_Reward_Check netData = NetManager.last_rdata_daily_reward_check;

        if (day == netData.day)
        {
            mToday.SetActive(true);
            m_effect.SetActive(true);
            m_anim.Play("TodayBlink");
        }
        else
        {
            mToday.SetActive(false);
            m_effect.SetActive(false);
        }
    }
    
    public void BtnGain()
    {
        UiDailyReward.ins.GainReward();
    }

    internal void PlayMarkingAnim()
    {
        m_anim.Play("Marking");
    }

    /// <summary>
    /// MarkingRoutine waits this long before lowering its overlay.
    /// </summary>
    internal float GetLength_MarkingAnim()
    {
        return m_anim.GetLength("Marking");
    }
}
