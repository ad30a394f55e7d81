/*
 * Character picker panel that shows the player's nickname and a face model for the selected owned
 * character, with arrow buttons stepping through the inventory. Each accepted change is written
 * into LocalPlayer at once and replaces the face instance under characterHolder. In_BringIn(mode)
 * reparents and places the panel for stage or user mode before the shared show step, which runs
 * only from INIT or DISS_MISS. In_DissMiss plays its clip and then hides the object. Initlize
 * syncs the face with the player's saved selection.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiCharacterSelect : MonoBehaviour
{
    public Transform body;
    public UILabel mLbNickName;
    public UIPanel panel;
    public GameObject characterHolder;
    /// <summary>
    /// -1 means no face has been built yet. Because of this, the first valid id always passes the
    /// duplicate check in ChangeMoldel.
    /// </summary>
    int mSelectedId = -1;
    FSM fsm = new FSM();

    GameObject m_uiface;

    public static UiCharacterSelect ins { get; private set; }
    private void Awake()
    {
        ins = this;
        body.gameObject.SetActive(true);
        uanimRoot.Initlize();
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if(ins == this)
        {
            ins = null;
        }
    }

    public void UpdateNickName()
    {
        mLbNickName.text = LocalPlayer.ins.nickName;
    }

    public UAnimRoot uanimRoot;

    public int selectedId
    {
        get { return mSelectedId; }
    }

    /// <summary>
    /// The inventory chooses the neighbouring owned id. ChangeMoldel ignores -1 and the current id.
    /// </summary>
    public void BtnChangeRight()
    {
        int nextId = LocalPlayer.ins.inven_char.GetHasNextCharacter(mSelectedId);
        ChangeMoldel(nextId);
    }

    public void BtnChangeLeft()
    {
        int nextId = LocalPlayer.ins.inven_char.GetHasPreviousCharacter(mSelectedId);
        ChangeMoldel(nextId);
    }

    /// <summary>
    /// -1 means there is no neighbour, and an unchanged id is skipped so the face is not rebuilt.
    /// The old face is destroyed immediately rather than at frame end, so only the new instance
    /// remains under the holder.
    /// </summary>
    private void ChangeMoldel(int _nextId)
    {
        if (_nextId == -1)
        {
            return;
        }

        if(_nextId == mSelectedId)
        {
            return;
        }

        mSelectedId = _nextId;
        LocalPlayer.ins.SetSelectedCharacter(_nextId); // 결정

        if (m_uiface != null)
        {
            DestroyImmediate(m_uiface);
        }
        m_uiface = GameResources.Instantiate_Ui_Character_Face(_nextId, characterHolder.transform);
    }

    /// <summary>
    /// Stage mode puts the panel under the UI root at (233, 392) at full scale. User mode puts it
    /// under the top anchor at (389, -163) scaled to 0.76. Any other mode keeps the current parent
    /// and placement.
    /// </summary>
    public void In_BringIn(eModeList _mode)
    {
        switch (_mode)
        {
            case eModeList.Stage:
                {
                    transform.SetParent(PUiRoot.Ins.transform);
                    transform.localPosition = new Vector3(233f, 392f, 0);
                    transform.localScale = new Vector3(1f, 1f, 1);
                }
                break;
            case eModeList.User:
                {
                    transform.SetParent(PUiRoot.Ins.anchorTop);
                    transform.localPosition = new Vector3(389f, -163f, 0);
                    transform.localScale = new Vector3(0.76f, 0.76f, 1);
                }
                break;
        }
    
        In_BringIn();
    }

    /// <summary>
    /// Shows only from INIT or DISS_MISS, so calls made while already shown are ignored.
    /// </summary>
    internal void In_BringIn()
    {
        State ct = fsm.currentState;
        if (ct == State.INIT || ct == State.DISS_MISS)
        {
            gameObject.SetActive(true);
            fsm.ChangeState(State.BRING_IN);
            uanimRoot.Play("BringIn");
        }
    }


    public void In_DissMiss()
    {
        if (fsm.currentState != State.DISS_MISS)
        {
            fsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    IEnumerator Co_DissMiss()
    {
        uanimRoot.Play("DissMiss");
        yield return new WaitForSecondsRealtime(uanimRoot.GetLength("DissMiss"));

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the face for the saved character, unless the saved id is -1 or equals the one already
    /// shown.
    /// </summary>
    internal void Initlize()
    {
        ChangeMoldel(LocalPlayer.ins.selectedCharacter);
    }
}
