/*
 * Creates one hidden icon per gacha chart entry under m_iconHolder, only once. Play restarts a
 * loop that every 0.1 real-time seconds hides the icon now shown and shows a different, randomly
 * chosen one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UiGacha_RandomBox : MonoBehaviour {
	public Transform m_iconHolder;


	List<GameObject> m_iconHold = new List<GameObject>();
	bool m_initlized;

	internal void Initlize()
	{
		if (m_initlized)
		{
			return;
		}
		m_initlized = true;
		foreach (var item in Chart_Gacha.dicData)
		{
			var _ui = GameResources.InstantiateUiIcon(item.Value.icon_name, m_iconHolder);
			m_iconHold.Add(_ui);
			_ui.SetActive(false);
		}
	}

	internal void Play()
	{
		// Stops any previous loop so repeated Play calls never run two loops at once.
		StopAllCoroutines();
		StartCoroutine(PlayRoutine());
	}
	IEnumerator PlayRoutine()
	{
		while (true)
		{
			HideLastObject();
			NextIndex();
			m_iconHold[m_lastShowIndex].SetActive(true);
			yield return new WaitForSecondsRealtime(0.1f);
		}
	}
	/// <summary>
	/// -1 means nothing has been shown yet, so HideLastObject skips the first hide.
	/// </summary>
	int m_lastShowIndex = -1;

	private void NextIndex()
	{
		int _nextIndex = m_lastShowIndex;
		// The int Range excludes Count, so the result is always a valid index. The loop rerolls a
		// repeat: with five icons and the last index 2, a roll of 2 is drawn again.
		do
		{
			_nextIndex = UnityEngine.Random.Range(0, m_iconHold.Count);
		} while (_nextIndex == m_lastShowIndex);

		m_lastShowIndex = _nextIndex;
	}

	private void HideLastObject()
	{
		if (m_lastShowIndex == -1)
		{
			return;
		}
		m_iconHold[m_lastShowIndex].SetActive(false);
	}
}
