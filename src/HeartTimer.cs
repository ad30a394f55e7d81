/*
 * Changes one PlayManager's life every frame while in the play state. In_Play starts the loop only
 * from the initial or stopped state, and In_Stop ends it only from play. Pause and Resume nest
 * through a counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeartTimer : MonoBehaviour
{
	internal static HeartTimer Attach(Transform parent)	{
		var go = new GameObject ("HeartTimer");
		go.transform.SetParent(parent);
		return go.AddComponent<HeartTimer> ();
	}

	PlayManager myPlayManager;
	FSM mFsm = new FSM();

	internal void Initlize (PlayManager playManager) {
		myPlayManager = playManager;
	}

	internal void In_Play () {

		if(mFsm.currentState <= State.NONE
			|| mFsm.currentState == State.STOP
		)	{
			mFsm.ChangeState (State.PLAY, StopAllCoroutines);

			StartCoroutine(Co_Play());
		}
	}

	public float mTimeToLife = 1.0f;
	IEnumerator Co_Play()	{
		// The rate comes from the chart for the current difficulty and is halved on tutorial
		// stages.
		mTimeToLife = GetTimeToLife();
		mTimeToLife = Processing_Tutorial_Stage_Life (mTimeToLife);

		while(true)	{
			yield return null;

			if (IsPause () == false) {
				// Scaled by frame time, so the rate is per second, e.g. a rate of 2 over 0.5 s of
				// frames changes life by 1.
				myPlayManager.ChangeLife (mTimeToLife * Time.deltaTime);
			}
		}
	}

	float Processing_Tutorial_Stage_Life (float _life) {
		if (TutorialSystem.IsTutorialStage (LocalPlayer.ins.selectedChapter, LocalPlayer.ins.selectedStage)) {
			_life *= 0.5f;
		}
		return _life;
	}

	int m_pauseCount;
	bool IsPause()	{
		return m_pauseCount > 0;
	}
	public void Pause()
	{
		// Each Pause needs its own Resume before the loop applies life changes again.
		m_pauseCount++;
	}
	public void Resume()
	{
		m_pauseCount--;
	}

	float GetTimeToLife()	{
		switch(myPlayManager.difficulty)	{
		case Difficulty.Easy:
			return Chart_Setting.GetFloat("time_to_life_easy");
		case Difficulty.Normal:
			return Chart_Setting.GetFloat("time_to_life_normal");
		case Difficulty.Hard:
			return Chart_Setting.GetFloat("time_to_life_hard");
		}

		return Chart_Setting.GetFloat("time_to_life_easy");
	}

	internal void In_Stop () {
		if (mFsm.currentState == State.PLAY) {
			mFsm.ChangeState (State.STOP, null);
			StopAllCoroutines();
		}
	}
}
