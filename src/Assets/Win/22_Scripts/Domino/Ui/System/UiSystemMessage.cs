/*
 * Stacks short system messages that come from a pool. Each new message appears at layer 0, older
 * ones shift by one layer, and all but the newest three are hidden early. Items are cloned from
 * the inactive resItem template and go back to the pool through FinishedItem once their fade ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class UiSystemMessage : MonoBehaviour
{
	[Header("바디")]
	public Transform body;
	[Header("아이템")]
	public GameObject resItem;


	PObjPool<UiSystemMessageItem> mObjPool = new PObjPool<UiSystemMessageItem>();
	List<UiSystemMessageItem> mPlayingItems = new List<UiSystemMessageItem>();

	public static UiSystemMessage Ins { get; private set; }
	//==========================================================
	void Awake()
	{
		Ins = this;

		resItem.SetActive(false);
	}


	void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}
	}

	public void Init()
	{
		mObjPool.Init(MakeItem, 1, 1);


	}

	UiSystemMessageItem MakeItem()
	{
		GameObject obj = Instantiate(resItem, body);
		return obj.GetComponent<UiSystemMessageItem>();
	}

	public void ShowMessage(string _msg)
	{
		UiSystemMessageItem item = mObjPool.Pop();
		item.ShowMessage(_msg, 0, FinishedItem);

		for (int As = 0; As < mPlayingItems.Count; As++)
		{
			mPlayingItems[As].LayerDown();
		}

		mPlayingItems.Add(item);

		int removeIndex = 0;

		// Keeps the newest three visible. With 4 items removeIndex is 1, so only index 0 is
		// hidden; with 3 items it is 0 and none are hidden.
		if (mPlayingItems.Count > 2)
		{
			removeIndex = mPlayingItems.Count - 3;

			for (int i = 0; i < mPlayingItems.Count; i++)
			{
				if (i < removeIndex)
				{
					mPlayingItems[i].HideNow();
				}
			}
		}
	}

	private void FinishedItem(UiSystemMessageItem _item)
	{
		mObjPool.Push(_item);
		mPlayingItems.Remove(_item);
	}


}
