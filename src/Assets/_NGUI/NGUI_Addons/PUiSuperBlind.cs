/*
 * Reference-counted input block: callers pass a GameObject key to BringIn, and the blind stays
 * active until every key has gone through DissMiss. The first key activates it and registers
 * BtnCancel with PBackKey at the panel depth. The last removal unregisters it and deactivates it.
 * Ready needs PUiRoot.Ins to exist.
 */
using System.Collections.Generic;
using UnityEngine;

// 게임 초기화 과정 등 입력을 완전히 막아야 하는 경우에 사용
// 입력 방지용 UIPanel이 필요합니다.
public class PUiSuperBlind : MonoBehaviour
{
	public static PUiSuperBlind ins { get; private set; }
	[Header("-수동연결-")]
	public UIPanel mPanel;
	public Transform mBody;

	List<GameObject> mKeys = new List<GameObject>();
	void Initlize_()
	{
		// enable로 init과정을 하므로,
		// 이렇게 해서 처음엔 꺼줘야.
		mBody.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public static void Ready()
	{
		if(ins == null)
		{
			ins = Instantiate(Resources.Load<GameObject>("PUi/UiSuperBlind"), PUiRoot.Ins.Transform)
				.GetComponent<PUiSuperBlind>();
			ins.Initlize_();
		}
	}
	void OnDestroy()
	{
		if(ins == this)ins = null;
	}

	public void BringIn(GameObject _go)
	{
		if(gameObject.activeSelf == false)
		{
			gameObject.SetActive(true);
			PBackKey.Ins.AddOnClose(mPanel.depth, BtnCancel);
		}

		AddKey(_go);
	}
	
	public bool IsOnwer(GameObject _onwer)
	{
		return mKeys.Contains(_onwer);
	}

	public void DissMiss(GameObject _go)
	{
		RevKey(_go);

		if(KeyCount() <= 0)
		{
			if(PBackKey.Ins != null) PBackKey.Ins.RemoveOnClose(BtnCancel);
			gameObject.SetActive(false);
		}
	}

	public void BtnCancel()
	{

	}

	int KeyCount()
	{
		return mKeys.Count;
	}
	void AddKey(GameObject _go)
    {
		// A key counts once however often it is brought in, so a single DissMiss from that owner
		// releases it.
		if(mKeys.Contains(_go) == false)
		mKeys.Add(_go);
    }
	void RevKey(GameObject _go)
    {
		if(mKeys.Contains(_go) == true)
			mKeys.Remove(_go);
    }
}
