/*
 * Shows one milestone marker on the stage-clear gauge: a money-formatted score label, a horizontal
 * position along the gauge and a "TurnOn" animation.
 */
using UnityEngine;

public class UiResult_StageOpen_Item : MonoBehaviour
{
    public UILabel lbScore;
    public PAnimRoot panim;

    private void Start()
    {
        panim.Initlize();
    }


    public void SetScore(int _point)
    {
        lbScore.text = PUtil.ToMoney(_point);
    }


    internal void SetLocalPosition(float point_x)
    {
        // Only x is set. y and z are reset to 0 within the parent grid.
        this.transform.localPosition = new Vector3(point_x, 0, 0);
    }

    public void TurnOn()
    {
        panim.Play("TurnOn");
    }
}
