/*
 * Registers the UI camera as a static instance and converts points between screen, game-world and
 * UI-world space. 2D touch tests use the camera's culling mask captured in Awake.
 */
using UnityEngine;

public class PUiCam : MonoBehaviour
{
	public static PUiCam ins { get; private set; }
	public Camera cam;

	LayerMask _uiLayer;
	void Awake()
	{
		ins = this;
		_uiLayer = cam.cullingMask;
	}

	void OnDestroy()
	{
		if(ins == this)ins = null;
	}

	public bool IsUiTouch2D(Vector2 pos)
	{
		Vector2 posi = cam.ScreenToWorldPoint(pos);
		var col = Physics2D.OverlapArea(posi, posi, _uiLayer);
		if(col != null) return true;
		return false;
	}

	public Vector3 WorldToUi(Vector3 _worldPosition)
	{
		return cam.ViewportToWorldPoint(PGameCam.Ins.Cam.WorldToViewportPoint(_worldPosition));
	}

	internal Vector3 ScreenToUi(Vector2 _screenPos)
	{
		return cam.ScreenToWorldPoint(_screenPos); 
	}
}
