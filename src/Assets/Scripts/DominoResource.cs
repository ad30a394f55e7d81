/*
 * Static helpers that instantiate domino prefabs from Resources under a pack or parent transform,
 * link the new component to its pack and return it. Resource paths are built from numeric ids with
 * zero padding.
 */
using UnityEngine;

public class DominoResource
{
	public static DominoObject MakeDominoToy(int id, DominoPack pack)
	{
		var go = GameObject.Instantiate(Resources.Load<GameObject>("Domino/Toy/" + ToyPrefabName(id)), pack.transform);
		var tog = go.GetComponent<DominoObject>();
		tog.DominoPack = pack;
		go.transform.localPosition = new Vector3(0, 0, 0);
		return tog;
	}

	public static DominoStick MakeDominoStick(int _number, DominoPack _pack)
	{
		// Number 7 loads Domino/Stick/DominoStick_007.
		var fileName = "DominoStick_" + _number.ToString("000");

		var go = GameObject.Instantiate(Resources.Load<GameObject>("Domino/Stick/" + fileName), _pack.transform);
		var stick = go.GetComponent<DominoStick>();
		stick.DominoPack = _pack;
		stick.stickId = (_number);
		stick.IsTouchDomino = false;
		stick.StreamTouchType = StreamType.Null;
		return go.GetComponent<DominoStick>();
	}

	public static DominoEmpty MakeDominoEmpty(DominoPack _pack)
	{
		var fileName = "DominoEmpty";

		var go = GameObject.Instantiate(Resources.Load<GameObject>("Domino/" + fileName), _pack.transform);
		var empty = go.GetComponent<DominoEmpty>();
		empty.DominoPack = _pack;
		return empty;
	}

	public static GameObject MakeLand(LandType _type,int stickId, Transform _parent)
	{
		var resoString = "Domino/Land/DominoLand_";
		// Normal and unlisted types use the two-digit stick id, so 5 gives DominoLand_Normal_05.
		// Dash and BackDash use fixed names.
		switch (_type)
		{
			case LandType.Normal:
				resoString += "Normal_"+ stickId.ToString("00");
				break;
			case LandType.Dash:
				resoString += "Dash_01";
				break;
			case LandType.BackDash:
				resoString += "BackDash_01";
				break;
			case LandType.Stream:
				resoString += "Stream_" + stickId.ToString("00");
				break;
			default:
				resoString += "Normal_" + stickId.ToString("00");
				break;
		}

		var temp = GameObject.Instantiate(Resources.Load<GameObject>(resoString) ,_parent);
		// The land sits half a unit below its parent.
		temp.transform.localPosition = new Vector3(0,-0.5f,0);
		return temp;
	}

	private static string ToyPrefabName(int id)
	{
		// Id 3 gives DominoToy_03.
		return "DominoToy_" + id.ToString("00");
	}

	public static string GizemoNameByTriggerId(int id)
	{
		return "gizmo_domi_barbell_2.png";
	}
}
