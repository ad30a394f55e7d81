/*
 * Holds label and background references for a ranking row and has no behavior of its own.
 */
using UnityEngine;

public class UiRankingItem : MonoBehaviour
{
    public UILabel lbRank;
    public UILabel lbNickName;
    public UILabel lbScore;

    public GameObject mBgForLocal;
    public GameObject mBgForNormal;
}
