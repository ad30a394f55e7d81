/*
 * Keeps one GamePlayEvent per PlayerType, each a child of that player's PlayManager, and forwards
 * domino-pack hits to onNewHitDominoPack listeners. Ins points at the most recently awakened
 * instance. Destroying an instance clears Ins if it is the current one and drops its registry
 * entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GamePlayEvent : MonoBehaviour {
	public static GamePlayEvent Ins { get; private set; }
	public PlayerType onwer { get; private set; }

	static Dictionary<PlayerType, GamePlayEvent> mDicInstance = new Dictionary<PlayerType, GamePlayEvent> ();

	public static void MakeInstance (PlayerType type) {
		PlayManager playMan = PlayManager.GetInstance (type);

		GameObject obj = new GameObject ("GamePlayEvent");
		obj.transform.SetParent (playMan.transform);
		GamePlayEvent inter = obj.AddComponent<GamePlayEvent> ();
		inter.onwer = type;
		// A second call for the same type throws, because Dictionary.Add rejects duplicate keys.
		mDicInstance.Add (type, inter);
	}

	public static GamePlayEvent GetInstance (PlayerType type) {
		if (mDicInstance.ContainsKey (type)) {
			return mDicInstance[type];
		} else {
			return null;
		}
	}

	void Awake () {
		Ins = this;
	}

	void OnDestroy () {
		if (Ins == this) {
			Ins = null;
		}

		if(mDicInstance.ContainsKey(onwer)) {
			mDicInstance.Remove (onwer);
		}
	}

	public void EventNewHitDominoPack (DominoPack _pack) {
		onNewHitDominoPack (_pack);
	}

	/// <summary>
	/// Starts with an empty handler, so raising it with no subscribers does nothing.
	/// </summary>
	public event Action<DominoPack> onNewHitDominoPack = (DominoPack _pack) => {};

}
