/*
 * The first read of ins creates the PCore object and caches its transform in tn. Destroying that
 * instance lets the next read create a new one.
 */
using UnityEngine;

public class PCore : MonoBehaviour
{
	static PCore _ins;
	public Transform tn;

	public static PCore ins {
		get {
			if(_ins != null)return _ins;
			_ins = new GameObject("PCore").AddComponent<PCore>();
			_ins.Initialize();
			return _ins;
		}
	}
	void Initialize()
	{
		tn = transform;

	}

	void OnDestroy()
	{
		if(_ins == this)_ins = null;
	}
}
