/*
 * Replaces the displayed character model when a new id arrives. Each new model is put on the UI
 * layer and drawn five render-queue steps above the given value.
 */
using UnityEngine;

public class UiGameCharacterHolder : MonoBehaviour
{
	public GameObject characterHolder;
	int mSelectedId = -1;

	public void ChangeMoldel(int _nextId, int _renderQueue)
	{
		// -1 means no character, and a repeat of the current id is ignored, so no model is rebuilt
		// needlessly.
		if (_nextId == -1)
		{
			return;
		}
		if (mSelectedId == _nextId)
		{
			return;
		}
		PUtil.DestroyChild(characterHolder);

		// The new instance is stored in characterHolder so the next change clears it through
		// PUtil.DestroyChild.
		mSelectedId = _nextId;
		var _ins = GameResources.InstantiateCharacter(mSelectedId, transform);
		NGUITools.SetChildLayer(_ins.transform, LayerMask.NameToLayer("UI"));
		// Example: a render queue of 3000 puts the model at 3005.
		OBTADOR.UtilRenderer.ChangeRenderQ(_ins, _renderQueue + 5, true);
		characterHolder = _ins;
	}
}
