/*
 * Tutorial arrow popup that follows a game-world target. In_BringIn stores the target, opens the
 * popup and starts a coroutine. That coroutine reapplies the position every frame while the state
 * stays BRING_IN.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

public class UiTutoArrow : UiPopup5
{
	public static UiTutoArrow ins { get; private set; }

	Vector3 m_target;
	//==========================================
	protected override void On_Awake()
	{
		base.On_Awake();
		ins = this;
	}

	private void OnDestroy()
	{
		if ( ins == this )
		{
			ins = null;
		}
	}

	public void In_BringIn( Vector3 _target)
	{
		if ( mFsm.currentState != State.BRING_IN )
		{
			m_target = _target;

			In_BringIn();

			StartCoroutine(Start_FollowPosition());
		}
	}

	public void MovePosition( Vector3 _pos)
	{
		m_target = _pos;
		PUtil.GameToUiLocalPos(transform, m_target);
	}

	//==========================================
	IEnumerator Start_FollowPosition()
	{
		// The do-while applies the position at least once before it checks the state.
		do
		{
			MovePosition(m_target);
			yield return null;
		} while ( mFsm.currentState == State.BRING_IN );
		
	}
}
