/*
 * Character-purchase content of the ask popup. Setting looks the character up by id in the chart,
 * fills title, price, currency icon and description, and shows a character model drawn at the
 * popup panel's starting render queue. UpdateDisplay, called by UiAsk before bring-in, shows the
 * panel's objects, fills the ability labels from the stored chart data and moves the buttons to
 * the bottom line. The model holder is shown again after bring-in and hidden before dismiss.
 */
using UnityEngine;

public class UiAsk_BuyCharacter : MonoBehaviour {

    public UILabel lbTitle;
    public UILabel lbCost;
    public GameObject iconJem;
    public GameObject iconMecon;
    public UiGameCharacterHolder m_gameCharacterHolder;
    Chart_Character_Data m_data;
    public GameObject[] activeObjects;

    public UILabel lbPerfect;
    public UILabel lbGood;
    public UILabel lbBad;
    public UILabel lbMiss;
    public UILabel lbDash;
    public UILabel lbDashScore;
    public UILabel lbMaxComboBonus;

    public UILabel lbDesc;

    public void Setting(int _id)
    {
        lbTitle.text = Msg.TITLE_CHARACTER_BUY;
        // Indexing the dictionary throws if the id is not in the chart.
        var _char = Chart_Character.dicData[_id];
        m_data = _char;
        lbCost.text = PUtil.ToMoney(_char.price);
        // The two currency icons are exclusive: exactly one is active.
        iconJem.SetActive(_char.IsJemCharacter());
        iconMecon.SetActive(!_char.IsJemCharacter());
        lbDesc.text = Chart_Lng.Get(_char.desc_id);
        
        m_gameCharacterHolder.gameObject.SetActive(true);
        m_gameCharacterHolder.ChangeMoldel(_id, UiAsk.Ins.GetPanel().startingRenderQueue);
    }

    void Active(bool _b)
    {
        for (int i = 0; i < activeObjects.Length; i++)
        {
            activeObjects[i].SetActive(_b);
        }
    }

    public void InActive()
    {
        Active(false);
    }

    public void UpdateDisplay()
    {
        Active(true);
        UpdateDisplay_Ability();
        UiAsk.Ins.SetButtonPosiion_BottomLine();
    }

    void UpdateDisplay_Ability()
    {
        lbPerfect.text = GameDesc.Character_Ability_Perfect(m_data);
        lbGood.text = GameDesc.Character_Ability_Good(m_data);
        lbBad.text = GameDesc.Character_Ability_Bad(m_data);
        lbMiss.text = GameDesc.Character_Ability_Miss(m_data);
        lbDash.text = GameDesc.Character_Ability_Dash(m_data);
        lbDashScore.text = GameDesc.Character_Ability_Dash_Score(m_data);
        lbMaxComboBonus.text = GameDesc.Character_Ability_MaxComboBonus(m_data);
    }

    internal void BringInAfter()
    {
        m_gameCharacterHolder.gameObject.SetActive(true);
    }

    public void DissMissBefore()
    {
        m_gameCharacterHolder.gameObject.SetActive(false);
    }
}
