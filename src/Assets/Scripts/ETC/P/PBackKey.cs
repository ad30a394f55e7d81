/*
 * Singleton that turns an Escape key press into a callback: it keeps close callbacks sorted by
 * depth and, on Escape, runs the deepest one, or the quit callback when none are registered. Ready
 * must run once, after PETC.ins exists, to create the instance under it. Escape is ignored while
 * mouse button 0 is pressed, released or held, or while any touch is active.
 */
using System.Collections.Generic;
using UnityEngine;

public struct BackInfo
{
	public int depth;
	public System.Action action;
}
public class PBackKey : MonoBehaviour 
{
	public System.Action mOnQuit;
	/// <summary>
	/// Sorted ascending by depth, so the last entry is the one Escape runs. A callback stays here
	/// after it runs, so it fires on every press until RemoveOnClose takes it out.
	/// </summary>
	public List<BackInfo> mListOnClose = new List<BackInfo>();

	public static PBackKey Ins { get; private set; }
	public static void Ready()
	{
		if(Ins != null)
		{
			return;
		}

		GameObject go = new GameObject("BackKey");
		go.transform.SetParent(PETC.ins.transform);
		Ins = go.AddComponent<PBackKey>();
	}

    private void OnDestroy()
    {
        if(Ins == this)
        {
            Ins = null;
        }
    }

  

    public void SetOnQuit(System.Action onQuite)
	{
		mOnQuit = onQuite;
	}

    /// <summary>
    /// Ignores null and already-registered delegates. It inserts before the first larger depth, so
    /// equal depths go after earlier ones: with depths [0,2,2], a new depth 1 goes to index 1 and a
    /// new depth 2 to index 3.
    /// </summary>
    public void AddOnClose(int depth, System.Action onAction)
	{
		if(onAction == null)
		{
			return;
		}
		for(int i=0;i<mListOnClose.Count;i++)
		{
			if(mListOnClose[i].action == onAction)
			{
				return;
			}
		}

		BackInfo info = new BackInfo();
		info.depth = depth;
		info.action = onAction;

		int insertPos = mListOnClose.Count;
		for (int i =0; i < mListOnClose.Count;i++)
		{
			if(info.depth < mListOnClose[i].depth)
			{
				insertPos = i;
				break;
			}

		}
        mListOnClose.Insert(insertPos, info);
	}
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Input.GetMouseButtonDown(0))
			{
				return;
			}
			if(Input.GetMouseButtonUp(0))
			{
				return;
			}
			if(Input.GetMouseButton(0))
			{
				return;
			}
			if(Input.touchCount > 0)
			{
				return;
			}

			if(mListOnClose.Count > 0)
			{
				var info = mListOnClose[mListOnClose.Count-1];

				if(info.action != null)
				{
					info.action();
				}
			}
			else
			{
				if (mOnQuit != null)
				{
					mOnQuit();
				}
			}
		}
	}

	public void RemoveOnClose(System.Action onAction)
	{
		int delPos = -1;
		for(int i=0;i<mListOnClose.Count;i++)
		{
			if(mListOnClose[i].action == onAction)
			{
				delPos = i;
			}
		}
		if(delPos != -1)
		{
            mListOnClose.RemoveAt(delPos);
        }
	}

	public void Clear()
	{
		mOnQuit = null;
		mListOnClose.Clear();

		mListOnClose = new List<BackInfo>();
	}

}
