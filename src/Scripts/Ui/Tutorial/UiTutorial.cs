/*
 * Tutorial image popup that is created on demand. Ready instantiates it from Resources under the
 * UI root only when no instance exists, and OnDestroy clears ins so a later Ready builds a new
 * one. Each opening loads four sprites from the TutorialImage bundle and sets the watched flag.
 * isVisible stays true from the start of bring-in until dismiss ends.
 */
using UnityEngine;

public class UiTutorial : UiPopup5
{
	public UI2DSprite m_ui2DSprite_1;
	public UI2DSprite m_ui2DSprite_2;
	public UI2DSprite m_ui2DSprite_3;
	public UI2DSprite m_ui2DSprite_4;

	public bool isVisible;

	public static UiTutorial ins { get; private set; }

	public static void Ready()
	{
		if ( ins == null )
		{
			// ins is assigned only here, not in On_Awake, so ins does not reach an instance
			// created any other way.
			ins = Instantiate(Resources.Load<GameObject>("Ui/UiTutorial"), PUiRoot.Ins.transform).GetComponent<UiTutorial>();
		}
	}

	protected override void On_Awake()
	{
		base.On_Awake();

		isVisible = false;
	}

	private void OnDestroy()
	{
		if ( ins == this )
		{
			ins = null;
		}
	}

	protected override void On_BringInBefore()
	{
		base.On_BringInBefore();
		
		isVisible = true;
		FillTextureFromBundle();

		LocalPlayer.ins.localDisk.SetFlag(Const.FLAG_TUTORIAL_WATCHED);
	}


	void FillTextureFromBundle()
	{
		m_ui2DSprite_1.sprite2D = ResourceManager.GetStatic_Sprite(BundleType.TutorialImage, "tu1");
		m_ui2DSprite_2.sprite2D = ResourceManager.GetStatic_Sprite(BundleType.TutorialImage, "tu2");
		m_ui2DSprite_3.sprite2D = ResourceManager.GetStatic_Sprite(BundleType.TutorialImage, "tu3");
		m_ui2DSprite_4.sprite2D = ResourceManager.GetStatic_Sprite(BundleType.TutorialImage, "tu4");
	}

	protected override void On_BringInEnd()
	{
		base.On_BringInEnd();
	}

	protected override void On_DissMissEnd()
	{
		base.On_DissMissEnd();
		isVisible = false;
	}

	public void BtnClose()
	{
		In_DissMiss();
	}
}
