/*
 * Runs the settings popup with home, retry, shop and cancel choices. Ready creates the popup from
 * Resources under the UI root if no instance exists. In_BringIn stores one callback per choice and
 * opens it. A button records the matching callback and closes the popup, and On_DissMissEnd runs
 * that callback only after the close has finished.
 */
using UnityEngine;

public class UiSetting : UiPopup
{
    public static UiSetting Ins { get; private set; }

    private System.Action mOnHome;
    private System.Action mOnRetry;
    private System.Action mOnShop;
    private System.Action mOnCancel;

    /// <summary>
    /// Holds the callback that On_DissMissEnd will run. It is set by the button or cancel path that
    /// closes the popup.
    /// </summary>
    private System.Action mSelectedAction;

    public static void Ready()
    {
        if(Ins == null)
        {
            // Instantiating under the UI root triggers On_Awake, which also sets Ins. Ins is
            // assigned again here from the returned component.
            Ins = Instantiate(Resources.Load<GameObject>("Ui/UiSetting"), PUiRoot.Ins.transform).GetComponent<UiSetting>();
        }
    }

    protected override void On_Awake()
    {
        base.On_Awake();

        Ins = this;
    }

    protected override void On_Destroy()
    {
        base.On_Destroy();

        if(Ins == this)
            Ins = null;
	}

    /// <summary>
    /// A null callback for a choice means that choice does nothing after the popup closes.
    /// </summary>
    public void In_BringIn(System.Action onHome, System.Action onRetry, System.Action onShop, System.Action onCancel)
    {
        mOnHome = onHome;
        mOnRetry = onRetry;
        mOnShop = onShop;
        mOnCancel = onCancel;


        base.In_BringIn();
    }

    protected override void On_DissMissEnd()
    {
        base.On_DissMissEnd();


        // The callback runs after the close animation has finished, so the next screen is not
        // started under a popup that is still closing.
        if(mSelectedAction != null)
            mSelectedAction();
    }

    public void BtnHome()
    {
        mSelectedAction = mOnHome;
        In_DissMiss();
    }

    public void BtnRetry()
    {
        mSelectedAction = mOnRetry;
        In_DissMiss();
    }

    public void BtnShop()
    {
        mSelectedAction = mOnShop;
        In_DissMiss();
    }

    protected override void On_CancelAndDissMiss()
    {
        base.On_CancelAndDissMiss();

        // A cancel close records mOnCancel, which On_DissMissEnd then runs.
        mSelectedAction = mOnCancel;
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
    }
}
