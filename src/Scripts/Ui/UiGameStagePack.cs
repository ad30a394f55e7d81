/*
 * Builds and drives the horizontal chapter carousel. IntilizeStageItems clones one template per
 * chapter into the grid. In_BringIn hooks the centering callback, starts the items' default
 * animations and snaps to the chapter saved on local disk. MoveLeft and MoveRight step the
 * centered chapter and save the new choice. The state machine lets a bring-in start only from NONE
 * or DISS_MISS and a dismiss only from BRING_IN. Co_DissMiss removes the onCenter handler and
 * back-key hook that the bring-in added.
 */
using System.Collections;
using UnityEngine;

public class UiGameStagePack : MonoBehaviour
{
	public static UiGameStagePack ins { get; private set; }
	//---------------------------------------------
	public Transform body;
	public UAnimRoot uanimRoot;
	public GameObject mResStageRoot;
	public UIGrid mGrid;
	System.Collections.Generic.List<GameObject> mAllItems;
	//---------------------------------------------
	public UICenterOnChild centerOnChild;
	public UIScrollBar m_scrollBar;
	public UIPanel m_panel;
	public UIDragScrollView m_scrollView;
	//---------------------------------------------
	private void Awake()
	{
		ins = this;
		body.gameObject.SetActive(true);
		uanimRoot.Initlize();
		gameObject.SetActive(false);
		selectedChapter = 1;
	}
	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}
	public void IntilizeStageItems()
	{
		// The template is destroyed and nulled at the end, so this guard makes the build run once;
		// later calls do nothing.
		if (mResStageRoot != null)
		{
			// The panel is active only while items are built and laid out, then hidden again.
			gameObject.SetActive(true);
			mAllItems = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < GameSetting.MAX_CHAPTER; i++)
			{
				UiGameStage item = Instantiate(mResStageRoot, mGrid.transform).GetComponent<UiGameStage>();
				mAllItems.Add(item.gameObject);
			}
			// DestroyImmediate removes the template now rather than at frame end, so Reposition
			// below does not lay it out as an extra grid child.
			DestroyImmediate(mResStageRoot.gameObject);
			mResStageRoot = null;
			mGrid.Reposition();
			for (int i = 0; i < mAllItems.Count; i++)
			{
				// Chapters are 1-based: list index 0 gets chapter 1.
				int chapter = i + 1;
				mAllItems[i].GetComponent<UiGameStage>().Initlize(chapter);
			}
			gameObject.SetActive(false);
		}
	}

	internal UICenterOnChild GetCenterOnChild()
	{
		return centerOnChild;
	}

	internal void MoveRight()
	{
		if (!IsLastChapter())
		{
			var target = GetRightItem().transform;
			centerOnChild.CenterOn(target);
			UiGameStage uistage = target.GetComponent<UiGameStage>();
			if (uistage != null)
			{
				LocalPlayer.ins.localDisk.SetSelectedChapter(uistage.chapter);
			}
		}
	}

	private GameObject GetRightItem()
	{
		GameObject rightObject = null;
		// Scans from the last item back toward the centered one, keeping the item just visited,
		// which yields the item right of center. With four items and item 1 centered: i=3 keeps
		// item 3, i=2 keeps item 2, and i=1 matches and stops, returning item 2.
		for (int i = mAllItems.Count - 1; i >= 0; i--)
		{
			if (rightObject == null)
			{
				rightObject = mAllItems[i];
			}
			if (mAllItems[i] == centerOnChild.centeredObject)
			{
				break;
			}
			rightObject = mAllItems[i];
		}
		return rightObject;
	}
	public bool IsLastChapter()
	{
		return centerOnChild.centeredObject == mAllItems[mAllItems.Count - 1];
	}
	public bool IsFirstChapter()
	{
		return centerOnChild.centeredObject == mAllItems[0];
	}

	internal void MoveLeft()
	{
		if (!IsFirstChapter())
		{
			var target = GetLeftItem().transform;
			centerOnChild.CenterOn(target);
			UiGameStage uistage = target.GetComponent<UiGameStage>();
			if (uistage != null)
			{
				LocalPlayer.ins.localDisk.SetSelectedChapter(uistage.chapter);
			}
		}
	}

	private GameObject GetLeftItem()
	{
		GameObject leftObject = null;
		// Mirror of GetRightItem: scanning forward with item 2 centered, the loop stops with item
		// 1 kept, the item left of center.
		for (int i = 0; i < mAllItems.Count; i++)
		{
			if (leftObject == null)
			{
				leftObject = mAllItems[i];
			}
			if (mAllItems[i] == centerOnChild.centeredObject)
			{
				break;
			}
			leftObject = mAllItems[i];
		}
		return leftObject;
	}

	internal void In_BringIn()
	{
		State curstate = mFsm.currentState;
		// A repeat call while shown is ignored, so the center handler and back key are not
		// registered twice.
		if (curstate == State.NONE || curstate == State.DISS_MISS)
		{
			gameObject.SetActive(true);
			mFsm.ChangeState(State.BRING_IN);
			uanimRoot.Play("BringIn");
			GetCenterOnChild().onCenter += On_Center_Changed;
			Start_Default_SelectedItem_Anim();
			MoveToLastPlayedChapter();
			PBackKey.Ins.AddOnClose(m_panel.depth, OnBackKey);
		}
	}
	public void In_DissMiss()
	{
		State curstate = mFsm.currentState;
		if (curstate == State.BRING_IN)
		{
			mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
			StartCoroutine(Co_DissMiss());
		}
	}

	private IEnumerator Co_DissMiss()
	{
		PBackKey.Ins.RemoveOnClose(OnBackKey);
		GetCenterOnChild().onCenter -= On_Center_Changed;
		uanimRoot.Play("DissMiss");
		// The wait uses real time, so the hide still happens when the game time scale is zero.
		yield return new WaitForSecondsRealtime(uanimRoot.GetLength("DissMiss"));
		gameObject.SetActive(false);
	}
	private void OnBackKey()
	{
		PUi.ins.PlayAudioClick();
		// The back key does not dismiss this panel itself; it switches the main scene to menu
		// mode.
		MainScene.ins.In_Menu_Mode();
	}
	private FSM mFsm = new FSM();
	//-------------------------------------------------------
	public int selectedChapter = 1;
	//-------------------------------------------------------
	public UiGameStageItem GetCurrentStage()
	{
		UiGameStage s = null;
		if(centerOnChild.centeredObject != null)
        {
			s = centerOnChild.centeredObject.GetComponent<UiGameStage>();
        }
        else
        {
			// Before anything has been centered, the first chapter's stage is used instead.
			s = mAllItems[0].GetComponent<UiGameStage>();
		}
		return s.selectedItem;
	}
	private void On_Center_Changed(GameObject _centeredObject)
	{
		if(_centeredObject != null)
        {
			UiGameStage s = _centeredObject.GetComponent<UiGameStage>();
			// The stage event is raised only when the newly centered stage has a selected item.
			if(s.selectedItem != null)
            {
				GameEvent.Event_Ui_SelectedStage(s.selectedItem.chapter, s.selectedItem.subStage);
			}
        }
	}

	//------------------------
	private void Start_Default_SelectedItem_Anim()
    {
		StartCoroutine(CoRoutine_Default_SelectedItem_Anim());
    }
	//-----------------------------------------
	private void MoveToLastPlayedChapter()
	{
		StartCoroutine(MoveToLastPlayedChapter_Routine());
	}

	private IEnumerator MoveToLastPlayedChapter_Routine()
	{
		yield return null;
		int lastChapter = LocalPlayer.ins.localDisk.GetSelectedChapter();
		UiGameStage startStage = GetUiStageByChapter(lastChapter);
		// A high spring strength makes this first centering snap almost at once. The next frame
		// restores 8 for normal drag motion.
		centerOnChild.springStrength = 200;
		centerOnChild.CenterOn(startStage.transform);
		yield return null;
		centerOnChild.springStrength = 8;
	}

	private UiGameStage GetUiStageByChapter(int _chapter)
	{
		UiGameStage s = null;
		// If no stage has the requested chapter, the loop ends on the last item and returns that
		// stage; an empty list returns null.
		for(int i = 0; i < mAllItems.Count; i++)
        {
			s = mAllItems[i].GetComponent<UiGameStage>();
			if(s.chapter == _chapter)
            {
				break;
            }
		}
		return s;
	}
	private IEnumerator CoRoutine_Default_SelectedItem_Anim()
    {
		// Deferred one frame like the chapter snap, then each stage plays its default item
		// animation.
		yield return null;
		for (int i = 0; i < mAllItems.Count; i++)
		{
			mAllItems[i].GetComponent<UiGameStage>().Default_Item_Animation();
		}
	}
}
