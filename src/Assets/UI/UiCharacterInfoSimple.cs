/*
 * Popup that shows a character's description and per-judgment ability texts next to its model,
 * placed above or below a screen point. The caller must set the id with SetCharacterId before
 * bringing the popup in, because On_BringInBefore reads it to fill the labels and load the model.
 * The model holder is hidden again before dismissal.
 */
using UnityEngine;


public class UiCharacterInfoSimple : UiPopup5
{
    public UiGameCharacterHolder m_gameCharacterHolder;

    public UILabel m_lbDesc;
    public UILabel m_lbPerfect;
    public UILabel m_lbGood;
    public UILabel m_lbBad;
    public UILabel m_lbMiss;
    public UILabel m_lbDash;
    public UILabel m_lbDashScore;
    public UILabel m_lbMaxcomboBonus;

    public static UiCharacterInfoSimple ins { get; private set; }

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }

    protected override void On_Destroy()
    {
        base.On_Destroy();
        if(ins== this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// Key into Chart_Character.dicData. It stays 0 until SetCharacterId is called, and the
    /// dictionary lookup in Update_Info needs the key to be present.
    /// </summary>
    int m_selectedId;

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        Update_Info();
        Update_GameCharacter();
    }

    void Update_GameCharacter()
    {
        m_gameCharacterHolder.gameObject.SetActive(true);
        // The holder gets the selected id together with this popup panel's startingRenderQueue.
        m_gameCharacterHolder.ChangeMoldel(m_selectedId, m_panel.startingRenderQueue);
    }

    protected override void On_DissMissBefore()
    {
        base.On_DissMissBefore();
        m_gameCharacterHolder.gameObject.SetActive(false);
    }

    private void Update_Info()
    {
        Chart_Character_Data data = Chart_Character.dicData[m_selectedId];
        m_lbDesc.text = Chart_Lng.Get(data.desc_id);
        m_lbPerfect.text = GameDesc.Character_Ability_Perfect(data);
        m_lbGood.text = GameDesc.Character_Ability_Good(data);
        m_lbBad.text = GameDesc.Character_Ability_Bad(data);
        m_lbMiss.text = GameDesc.Character_Ability_Miss(data);
        m_lbDash.text = GameDesc.Character_Ability_Dash(data);
        m_lbDashScore.text = GameDesc.Character_Ability_Dash_Score(data);
        m_lbMaxcomboBonus.text = GameDesc.Character_Ability_MaxComboBonus(data);
    }

    public void SetCharacterId(int _id)
    {
        m_selectedId = _id;
    }

    /// <summary>
    /// Converts the screen point into UI space, zeroes z and centers x, then moves 300 local units
    /// up when GameUtil.IsScreenUpper is true and 300 down otherwise. For example, a local y of 100
    /// becomes 400, or -100 becomes -400.
    /// </summary>
    internal void SetPosition(Vector2 _screenPos)
    {
        transform.position = PUiCam.ins.ScreenToUi(_screenPos);

        transform.localPosition = GameUtil.ZpositionZero(transform.localPosition);
        Vector3 newPos = transform.localPosition;
        newPos.x = 0;

        if (GameUtil.IsScreenUpper(_screenPos))
        {
            newPos.y += 300;
        }
        else
        {
            newPos.y -= 300;
        }
        transform.localPosition = newPos;
    }
}
