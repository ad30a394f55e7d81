using UnityEngine;

//클릭 트랜스폼과 시각적인 사이즈가 다를 수 있으니 클릭 역할은 트랜스폼, 시각 효과는 자식 게임 오브젝트에 만든다.
public class UiDifficultyItem : MonoBehaviour {
	UiDifficultyRoot mUiDifficultyRoot;

	public Difficulty difficultyType = Difficulty.Easy;

	public GameObject selectEffect;

	public void Initlize(UiDifficultyRoot _root)
	{
		mUiDifficultyRoot = _root;
	}

	/// <summary>
	/// Shows the highlight while pressed. It is skipped for the selected item so that releasing it
	/// doesn't clear its highlight.
	/// </summary>
	void OnPress(bool isPress){
		if (mUiDifficultyRoot.lastSelectedItem == this)
		{
			return;
		}
		Selected(isPress);
	}

	public void Selected(bool isPress)
	{
		selectEffect.SetActive(isPress);
	}

	/// <summary>
	/// The click only saves the difficulty. The highlight changes when the root receives
	/// onChangedDifficulty.
	/// </summary>
	void OnClick(){
		mUiDifficultyRoot.Select(this);
	}
}
