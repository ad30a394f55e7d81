/*
 * Builds Resources paths from ids with zero-padded numbers and instantiates the loaded prefabs
 * under a given parent. Guide, hit-effect, generic effect and touch-sound assets share one cache
 * keyed by full path, so each is loaded from Resources once and reused. The other methods load on
 * every call.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameResources {

	public static string CharacterPath (int id) {
		// Pads to three digits, e.g. 7 gives "Character/ch_007".
		return "Character/ch_" + id.ToString ("000");
	}

	public static string TargetPointerPath (int id) {
		// Pads to two digits, unlike CharacterPath, e.g. 3 gives "Target/point_03".
		return "Target/point_" + id.ToString ("00");
	}

	public static GameObject InstantiateCharacter (int id, Transform parent) {
		return GameObject.Instantiate (Resources.Load<GameObject> (CharacterPath (id)), parent);
	}

	public static GameObject InstantiateTargetMain (Transform parent) {
		return GameObject.Instantiate (Resources.Load<GameObject> ("Target/DominoTargetBox"), parent);
	}

	internal static GameObject InstantiateBackgroundPack (int stageMain, Transform parent) {
		string dayOrNight = "";
		// Stages 1, 6, 8 and 9 pick a day or night variant with even odds, so stage 6 may load
		// "BackgroundPack/BackgroundPack_06_night". Other stages use the bare name.
		switch (stageMain) {
		case 1:
		case 8:
		case 6:
		case 9:
			if (UnityEngine.Random.Range (0, 100) < 50) {
				dayOrNight = "_day";
			} else {
				dayOrNight = "_night";
			}
			break;
		}
		return GameObject.Instantiate (Resources.Load<GameObject> ("BackgroundPack/BackgroundPack_" + stageMain.ToString ("00") + dayOrNight), parent);
	}

	public static GameObject InstantiateTargerPointer (int id, Transform parent) {
		return GameObject.Instantiate (Resources.Load<GameObject> (TargetPointerPath (id)), parent);
	}

	/// <summary>
	/// Every cached loader uses this map. Keys start with different folder prefixes, so guides,
	/// effects and sounds never share a key. Values are stored as UnityEngine.Object so GameObjects
	/// and AudioClips both fit, and each caller casts back to the type it loaded.
	/// </summary>
	static Dictionary<string, UnityEngine.Object> mDicResGuide = new Dictionary<string, UnityEngine.Object> ();

	internal static GameObject InstantiateGuide (int v, Transform parent) {
		string path = "Domino/Guide/DominoStickGuide_" + v.ToString ("00");
		if (!mDicResGuide.ContainsKey (path)) {
			mDicResGuide.Add (path, Resources.Load<GameObject> (path));
		}
		return GameObject.Instantiate<GameObject> ((GameObject)mDicResGuide [path], parent);
	}

	internal static GameObject Instantiate_Minigame_Face (int charId, Transform _parent) {
		return GameObject.Instantiate(Resources.Load<GameObject> ("MiniGame/Face/ch_" + charId.ToString ("00")), _parent);
	}

	internal static GameObject Instantiate_Ui_Character_Face (int _id, Transform _parent) {
		return GameObject.Instantiate(Resources.Load<GameObject>("Ui/Face/ingame_face_"+_id.ToString("00")), _parent);
	}

	public static GameObject Instantiate_DominoEffectHit (int v, Transform parent, string _option) {
		// The option is appended after the padded number, e.g. 2 and "_x" give
		// "Domino/Effect/DominoEffectHit_02_x", which is cached separately from the plain variant.
		string path = "Domino/Effect/DominoEffectHit_" + v.ToString ("00") + _option;
		if (!mDicResGuide.ContainsKey (path)) {
			mDicResGuide.Add (path, Resources.Load<GameObject> (path));
		}
		return GameObject.Instantiate<GameObject> ((GameObject)mDicResGuide [path], parent);
	}

	internal static GameObject Instantiate_DominoEffectHit (int v, Transform parent) {
		string path = "Domino/Effect/DominoEffectHit_" + v.ToString ("00");
		if (!mDicResGuide.ContainsKey (path)) {
			mDicResGuide.Add (path, Resources.Load<GameObject> (path));
		}
		return GameObject.Instantiate<GameObject> ((GameObject)mDicResGuide [path], parent);
	}

	internal static GameObject InstantiateEffect (string v, Transform parent) {
		string path = "Effect/" + v;
		if (!mDicResGuide.ContainsKey (path)) {
			mDicResGuide.Add (path, Resources.Load<GameObject> (path));
		}
		return GameObject.Instantiate<GameObject> ((GameObject)mDicResGuide [path], parent);
	}

	internal static AudioClip GetAudioTouch (int v) {
		string path = "Domino/touch_" + v.ToString ("00");
		if (!mDicResGuide.ContainsKey (path)) {
			mDicResGuide.Add (path, Resources.Load<AudioClip> (path));
		}
		return (AudioClip)mDicResGuide [path];
	}

	public static GameObject InstantiateUiIcon (string _iconName, Transform _parent) {
		return GameObject.Instantiate (Resources.Load<GameObject> ("Ui/Icon/" + _iconName), _parent);
	}
}
