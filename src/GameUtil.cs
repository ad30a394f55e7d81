/*
 * Static helpers for gameplay and menus: refreshing resources and toy rotation across a domino
 * pipe tree, mapping modes to network codes, graying UI widgets, checking stage progression, and
 * small screen and inventory queries. GetItemData bundles a reward's category, id and amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUtil
{
	public static void Open_GLink_DominoBBS () {
		GLink.sharedInstance().setWidgetStartPosition(false, 60);
		GLink.sharedInstance().executeMenu(587);
	}

	public static Color Color_CharacterFlash (int _id) {
		if (_id == 1) {
			return Color.yellow;
		}
		return Color.white;
	}

	/// <summary>
	/// A null root returns at once; otherwise the first pack is refreshed, then every pack of every
	/// pipe.
	/// </summary>
	public static void RefreshResources (DominoPipeRoot _root) {
		if (_root != null) {
			if (_root.firstDominoPack != null) {
				_root.firstDominoPack.RefreshResources ();
			}
		} else {
			return;
		}

		List<DominoPipe> _pipes = _root.GetPipeAll ();
		for (int i = 0; i < _pipes.Count; i++) {
			List<DominoPack> _packs = _pipes [i].GetPackAll();
			for (int j = 0; j < _packs.Count; j++) {
				_packs [j].RefreshResources ();
			}
		}
	}

	public static string ModeToNetCode (eModeList _mode) {
		// Stage maps to "1", User to "2", and any other mode falls back to "1".
		// StringModeToEnumMode is the inverse, with unknown strings giving Stage.
		switch (_mode) {
		case eModeList.Stage:
			return 1+"";
		case eModeList.User:
			return 2+"";
		default:
			return 1+"";
		}
	}

	public static eModeList  StringModeToEnumMode( string _type ) {
		switch (_type) {
		case "1":
			return eModeList.Stage;
		case "2":
			return eModeList.User;
		default:
			return eModeList.Stage;
		}
	}

	public static void MakeIconGray (Transform _target) {
		UIWidget[] _widgets = _target.GetComponentsInChildren<UIWidget> ();
		for (int i = 0; i < _widgets.Length; i++) {
			// Copies the material so the shared one keeps its shader; ChangeIconGrayAmount later
			// adjusts _EffectAmount on this copy.
			Material m = new Material (_widgets [i].material);
			m.shader = Shader.Find ("Unlit/Transparent Colored (Gray)");
			m.SetFloat ("_EffectAmount", 1);
			_widgets [i].material = m;
		}
	}

	public static void ChangeIconGrayAmount (UIWidget _widget, float _a) {
		_widget.material.SetFloat ("_EffectAmount", _a);
	}

	internal static bool HasNextStage (int _chapter, int _stage) {
		const int _lastChapter = 10; 
		const int _LastStageInChapter = 10; 
		// Chapters below 10 always have a next stage, and chapter 10 has one only below stage 10.
		// For example, (10, 9) is true, while (10, 10) and (11, 1) are false.
		if (_chapter < _lastChapter) {
			return true;
		}
		if (_chapter == _lastChapter) {
			if (_stage < _LastStageInChapter) {
				return true;
			}
		}

		return false;
	}

	public static void RefreshRotation (DominoPipeRoot _root) {
		if (_root != null) {
			if (_root.firstDominoPack != null) {
				// The first pack's toy is reset only when its domino type is Toy; pipe packs are
				// reset whenever they have a toy.
				if (_root.firstDominoPack.dominoObject.dominoType == DominoType.Toy) {
					_root.firstDominoPack.dominoToy_unsafe.InitlizeRotation ();
				}
			}
		} else {
			return;
		}

		List<DominoPipe> _pipes = _root.GetPipeAll ();
		for (int i = 0; i < _pipes.Count; i++) {
			List<DominoPack> _packs = _pipes [i].GetPackAll();
			for (int j = 0; j < _packs.Count; j++) {
				if (_packs [j].dominoToy_unsafe != null) {
					_packs [j].dominoToy_unsafe.InitlizeRotation ();
				}
			}
		}
	}

	internal static void OpenMpayMarketOrMpayApp () {
		if (AndroidUtil.IsAppInstalled (Const.MECON_WALLET_PACKAGE_NAME)) {
			AndroidUtil.RunApp (Const.MECON_WALLET_PACKAGE_NAME);
		} else {
			Application.OpenURL (AppSetting.MARKET_MECON_WALLET);
		}
	}

	internal static string TestEmail () {
		return string.Format ("dev{0}@test.example", "205");
	}

	internal static bool IsScreenUpper (Vector2 _screenPos) {
		float centY = Screen.height / 2f;
		// True when y is below half the screen height.
		return _screenPos.y < centY;
	}

	internal static Vector3 ZpositionZero (Vector3 _pos) {
		_pos.z = 0;
		return _pos;
	}

	internal static bool HasCharacter (int id) {
		return LocalPlayer.ins.inven_char.HasItem (id);
	}

	internal static void FillNextCahpterStage(ref int _chapter, ref int _stage) {
		// Past MAX_STAGE the stage resets to FIRST_STAGE and the chapter advances. Past
		// MAX_CHAPTER the chapter wraps to FISRT_CHAPTER, so the last stage of the last chapter
		// leads to the first stage of the first chapter.
		_stage++;

		if (_stage > GameSetting.MAX_STAGE) {
			_stage = GameSetting.FIRST_STAGE;
			_chapter++;
			if (_chapter > GameSetting.MAX_CHAPTER) {
				_chapter = GameSetting.FISRT_CHAPTER;
			}
		}
	}

}

public struct GetItemData {
	public eItemCategory itemCategory;
	public int id;
	public int value;

	internal static GetItemData Get (eItemCategory _category, int _itemCode, int _value) {
		return new GetItemData {
			itemCategory = _category,
			id = _itemCode,
			value = _value
		};
	}
}
