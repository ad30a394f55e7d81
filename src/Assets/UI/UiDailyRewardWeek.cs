/*
 * Sets a week tab's look from the server's current week: the current week is selected, earlier
 * weeks are disabled and later ones are marked not reached. The label uses a localized format.
 */
using UnityEngine;

public class UiDailyRewardWeek : MonoBehaviour
{
    public int week { get; private set; }
    public GameObject m_disabled;
    public GameObject m_selected;
    public GameObject m_notReach;
    public UILabel lbWeek;

    public void SetWeek(int n)
    {
        week = n;
    }

    /// <summary>
    /// With server week 2, tab 1 is disabled, tab 2 selected, and tabs 3 and 4 not reached.
    /// </summary>
    public void UpdateDisplay()
    {
        RData_Daily_Reward_Check netData = NetManager.last_rdata_daily_reward_check;

        if (week == netData.week)
        {
            m_selected.SetActive(true);
            m_disabled.SetActive(false);
            m_notReach.SetActive(false);
        }
        else if (week < netData.week)
        {
            m_selected.SetActive(false);
            m_disabled.SetActive(true);
            m_notReach.SetActive(false);
        }
        else // x > week;
        {
            m_selected.SetActive(false);
            m_disabled.SetActive(false);
            m_notReach.SetActive(true);

        }
        lbWeek.text = string.Format(Msg.N_WEEK, week);
    }

    internal void ChangeNameForGrid()
    {
        name = week + "_item";
    }
}
