/*
 * Shows the stage-clear popup with a score gauge and three milestone markers. On_BringInBefore
 * reads the stage's clear point and the player's total score, works out the three milestones and a
 * gauge end 20% past the clear point, then places and labels the markers. On_BringInEnd starts
 * GaugeAnimation, which fills the gauge at a fixed rate and turns on each marker as it passes,
 * with input blocked by the super blind. The mark and the close button animate in at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UiResult_StageOpen : UiPopup5
{
    public static UiResult_StageOpen ins { get; private set; }
    #region ----- variable -----
    public PAnimRoot markAnim;
    public PAnimRoot btnAnim;

    [Header("-결과")]
    public int m_point_1 = 0;       // 아이템 표시 위치. 이 위치까지 가면 포인트 얻는셈
    public int m_point_2 = 0;
    public int m_point_3 = 0;
    public bool m_isClear = false;  // 스테이지 클리어 여부
    private int m_clearPoint = 0;    // 클리어 포인트
    private int m_userPoint = 0;     // 사용자 점수

    [Header("타이틀")]
    public GameObject m_title_clear;
    public GameObject m_title_fail;
    public UILabel m_lng_title;

    [Header("승패")]
    public GameObject m_mark_clear;
    public GameObject m_mark_fail;

    [Header("도달점수")]
    public GameObject m_grid;

    [Header("멘트")]
    public UILabel lbDesc;

    [Header("게이지 관련")]
    public Transform m_tn_itemStart;
    public Transform m_tn_itemEnd;
    public UISprite m_stGauge;
    /// <summary>
    /// The score that fills the gauge completely, set to 1.2 times the clear point.
    /// </summary>
    private float m_gauge_endPoint = 0;
    /// <summary>
    /// Filled from m_grid the first time Update_Score runs. Index 0, 1 and 2 match points 1, 2 and
    /// 3, so the grid needs at least three items in child order.
    /// </summary>
    private List<UiResult_StageOpen_Item> m_items = new List<UiResult_StageOpen_Item>();
    #endregion


    #region ----- method protected -----
    protected override void On_Awake()
    {
        base.On_Awake();

        ins = this;

        markAnim.Initlize();
        btnAnim.Initlize();
    }

    protected override void On_Destroy()
    {
        base.On_Destroy();

        if(ins == this)
            ins = null;
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();

        UpdateDisplay();
    }
    
    private void UpdateDisplay()
    {
        var ch = LocalPlayer.ins.selectedChapter;
        var st = LocalPlayer.ins.selectedStage;
        // Example: a clear point of 10000 gives a gauge end of 12000, with milestones point 1 =
        // 2400, point 2 = 6000 and point 3 = 10000.
        m_clearPoint = Chart_Stage.GetClearPoint(ch, st);
        m_gauge_endPoint = m_clearPoint * 1.2f;

        m_point_3 = m_clearPoint;
        // RoundToInt is needed because the gauge end is a float. For instance 1250 × 1.2 × 0.5 =
        // 750, and odd clear points can produce fractions.
        m_point_2 = Mathf.RoundToInt(m_gauge_endPoint * 0.5f);
        m_point_1 = Mathf.RoundToInt(m_gauge_endPoint * 0.2f);
        
        m_userPoint = GamePlayerInfo.localPlayer.totalScore;
        // A score exactly equal to the clear point counts as a clear.
        m_isClear = m_userPoint >= m_clearPoint;

        Update_Title(m_isClear);
        Update_Mark(m_isClear);
        Update_Score(m_point_1, m_point_2, m_point_3);
        Update_Ment(m_isClear);
        // Update_Score has to run before Update_Item, because Update_Item positions the items that
        // Update_Score loads.
        Update_Item(m_isClear, m_point_1, m_point_2, m_point_3, m_clearPoint, m_userPoint);
    }

    protected override void On_BringInEnd()
    {
        base.On_BringInEnd();
        // The gauge starts filling only after the popup's bring-in animation has finished.
        StartCoroutine(GaugeAnimation());
    }
    #endregion


    #region ----- corutine -----
    private IEnumerator GaugeAnimation()
    {
        // 너무 빠르지 않도록 특별히 속도를 정하자
        PUiSuperBlind.ins.BringIn(gameObject);

        // The fill speed in points per second is set so the gauge always takes 1.5 seconds to
        // reach the clear point. Example: a clear point of 10000 fills at about 6667 points per
        // second.
        float secPoint = m_point_3 / 1.5f;
        float showPoint = 0;
        // The gauge stops at the player's score, capped at the gauge end. A score of 15000 against
        // an end of 12000 fills the bar completely.
        float endPoint = Mathf.Min(m_userPoint, m_gauge_endPoint);

        bool effect_1 = false;
        bool effect_2 = false;
        bool effect_3 = false;

        while(true)
        {
            // Uses scaled deltaTime, so the fill advances only while time is running.
            showPoint += Time.deltaTime * secPoint;

            // Clamping makes showPoint land exactly on endPoint, which the equality test that ends
            // the loop depends on.
            if(showPoint > endPoint)
                showPoint = endPoint;
            
            // Example: showPoint 6000 against an end of 12000 gives a fill of 0.5.
            m_stGauge.fillAmount = showPoint / m_gauge_endPoint;

            
            // Each marker turns on once, on the first frame its milestone is reached. A score of
            // 8000 against milestones of 2400, 6000 and 10000 turns on the first two only.
            if(effect_1 == false && showPoint >= m_point_1)
            {
                effect_1 = true;
                m_items[0].TurnOn();
            }

            if(effect_2 == false && showPoint >= m_point_2)
            {
                effect_2 = true;
                m_items[1].TurnOn();
            }

            if(effect_3 == false && showPoint >= m_point_3)
            {
                effect_3 = true;
                m_items[2].TurnOn();
            }

            // Exact float equality holds here because showPoint was clamped to endPoint above.
            if(showPoint == endPoint)
                break;
                    
            yield return null;
        }

        // Short real-time pauses space out the gauge, the mark animation and the button. The blind
        // stays up until the button has been shown.
        yield return new WaitForSecondsRealtime(0.2f);
        markAnim.Play("TurnOn");

        yield return new WaitForSecondsRealtime(1f);
        btnAnim.Play("Show");

        PUiSuperBlind.ins.DissMiss(gameObject);
    }
    #endregion


    #region ----- update display -----
    private void Update_Title(bool _isClear)
    {
        if(_isClear == true)
            m_lng_title.text = Msg.StageOpen_TitleClear;
        else
            m_lng_title.text = Msg.StageOpen_TitleFail;

        m_title_clear.SetActive(_isClear);
        m_title_fail.SetActive(!_isClear);
    }

    private void Update_Mark(bool _isClear)
    {
        m_mark_clear.SetActive(_isClear);
        m_mark_fail.SetActive(!_isClear);
    }

    private void Update_Score(int _point1, int _point2, int _point3)
    {
        // The item list is loaded from the grid only the first time, then reused on later
        // openings.
        if(m_items.Count == 0)
            m_items = new List<UiResult_StageOpen_Item>( m_grid.GetComponentsInChildren<UiResult_StageOpen_Item>(true) );

        m_items[0].SetScore(_point1);
        m_items[1].SetScore(_point2);
        m_items[2].SetScore(_point3);
    }
    
    private void Update_Ment(bool _isClear)
    {
        if(_isClear == true)
            lbDesc.text = Msg.StageOpen_Desc_Clear;
        else
            lbDesc.text = Msg.StageOpen_Desc_Fail;
    }

    private void Update_Item(bool _isClear, int _point1, int _point2, int _point3, int clearPoint, int userPoint)
    {
        // Each milestone's fraction of the gauge end sets its marker's position. With an end of
        // 12000, points of 2400, 6000 and 10000 give 0.2, 0.5 and about 0.833.
        var lerpItem = _point1 / m_gauge_endPoint;
        var lerpScore50k = _point2 / m_gauge_endPoint;
        var lerpGold = _point3 / m_gauge_endPoint;

        // Markers are placed along x between the start and end anchors, so the fractions above
        // match the fill amount.
        float pos1 = Mathf.Lerp(m_tn_itemStart.localPosition.x, m_tn_itemEnd.localPosition.x, lerpItem);
        float pos2 = Mathf.Lerp(m_tn_itemStart.localPosition.x, m_tn_itemEnd.localPosition.x, lerpScore50k);
        float pos3 = Mathf.Lerp(m_tn_itemStart.localPosition.x, m_tn_itemEnd.localPosition.x, lerpGold);

    
        m_items[0].SetLocalPosition(pos1);
        m_items[1].SetLocalPosition(pos2);
        m_items[2].SetLocalPosition(pos3);

        // The gauge is emptied here, so each opening animates from zero.
        m_stGauge.fillAmount = 0;
    }
    #endregion

    public void BtnClose()
    {
        In_DissMiss();
    }
}
