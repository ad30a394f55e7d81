// Stands in for NGUI's helper components (UIGrid, UICenterOnChild, UIInput, UIScrollBar, UIDragScrollView,
// UIButtonScale, UIEventTrigger, AnimatedAlpha): they hold their values; nothing is laid out, dragged or scaled.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    /// <summary>Lays out nothing here: no caller reads the children's positions.</summary>
    public void Reposition() { }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public OnCenterCallback onCenter;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    /// <summary>Centers on the child at once: sets centeredObject and calls onCenter.</summary>
    public void CenterOn(Transform target)
    {
        mCenteredObject = target != null ? target.gameObject : null;
        if (onCenter != null) onCenter(mCenteredObject);
    }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

public class UIScrollBar : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour { }

public class UIButtonScale : MonoBehaviour
{
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;
}

public class UIEventTrigger : MonoBehaviour { }

/// <summary>As NGUI's: pushes its alpha to the UIWidget and UIPanel on the same object each LateUpdate
/// (here also finding them if they were added after it).</summary>
[ExecuteInEditMode]
public class AnimatedAlpha : MonoBehaviour
{
    [Range(0f, 1f)] public float alpha = 1f;
    UIWidget mWidget;
    UIPanel mPanel;

    void OnEnable()
    {
        mWidget = GetComponent<UIWidget>();
        mPanel = GetComponent<UIPanel>();
        LateUpdate();
    }

    void LateUpdate()
    {
        if (mWidget == null) mWidget = GetComponent<UIWidget>();
        if (mPanel == null) mPanel = GetComponent<UIPanel>();
        if (mWidget != null) mWidget.alpha = alpha;
        if (mPanel != null) mPanel.alpha = alpha;
    }
}
