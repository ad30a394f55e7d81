// The start: does Unity's part and no more. It registers each scene's root objects (as the scene files would hold
// them: a root is the description Resources/Scene/<scene>/<root> when there is one, else an object carrying the
// component of that name), loads Logo, runs frames, and reads typed lines that stand for the touch screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each array lists the roots spawned for that scene, in order. Every name is both a path segment
/// under Resources/Scene/&lt;scene&gt;/ and a class name in the game's assembly.
/// </summary>
public static class Host
{
    static readonly Dictionary<string, string[]> s_scenes = new Dictionary<string, string[]>
    {
        { "Game", new[] { "GameManager", "PUiRoot", "PUiCam", "PGameCam", "GameEvent", "SceneResources", "BGMBox", "BGMUserMode", "CameraImageEffect",
            "DamagedCameraEffect", "Dmonino_ToyCrash_TouchSystem", "DominoCameraZoom", "DominoGuideLine", "DominoPlayJudge", "DominoRotationManager",
            "GameCanvasViewer", "GameEffect", "GuideBlinkIntegratedManagement", "StageChallenge", "MiniGame1", "MiniGameBackground", "MiniGame_CamMove",
            "UiMiniGameCoinGet", "UiBtnDash", "UiBtnOption", "UiCombo", "UiDeviceStaus", "UiGoal", "UiLife", "UiStage", "UiStageChallenge",
            "UiStageChallengeSimple", "UiSystemMessage", "UiTouchToSkip", "UiGameOver", "UiPause", "UiResult", "UiTutoArrow", "UiTutoFocus",
            "UiTutoInput", "UiTutoMessage", "UiTutoTouch" } },
        { "Logo", new[] { "LogoScene", "UiLogo" } },
        { "Title", new[] { "TitleScene", "PUiRoot", "PGameCam", "UiTapToStart", "UiTitleProcessing", "UiNickName" } },
        { "Main", new[] { "MainScene", "PUiRoot", "PUiCam", "PGameCam", "GameEvent", "UiBottomMene", "UiSelectLangue", "UiCategoryGuide", "UiTopMoney",
            "UiShop", "UiMPayCaution", "UiCharacterInfoSimple", "UiGacha", "UiRank", "UiRankReward", "UiOption", "UiDailyReward", "UiGameMode",
            "UiGameStagePack", "UiStageArrow", "UiStageInfo", "UiCharacterSelect", "UiDeviceStaus", "UiUserModeList", "UiUserDominoDesc" } },
    };

    /// <summary>Registers the scenes and loads the first one (Unity's build index 0).</summary>
    public static void Start(string _first = "Logo")
    {
        foreach (KeyValuePair<string, string[]> s in s_scenes)
        {
            string[] roots = s.Value;
            string scene = s.Key;
            // Register only stores the callback, and the roots are spawned each time the scene
            // loads. roots and scene are copied to locals so each callback keeps its own scene's
            // list.
            SceneManager.Register(scene, () => { foreach (string r in roots) Spawn(scene, r); });
        }
        SceneManager.LoadNow(_first);
    }

    static void Spawn(string _scene, string _root)
    {
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scene/" + _scene + "/" + _root));
        // The root takes its own name in place of Unity's clone name, so lookups by name find
        // "GameManager" and not "GameManager(Clone)".
        go.name = _root;
        // The class is looked up by its bare name in the assembly that holds TitleScene. It is
        // added only when the description did not already carry it, so no root ends up with two.
        Type t = typeof(TitleScene).Assembly.GetType(_root);
        if (go.GetComponent(t) == null) go.AddComponent(t);
    }

    /// <summary>Does one typed line; returns what it has to say.</summary>
    public static string Do(string _line)
    {
        // Words are split on spaces with empties dropped, so "tap  X" and "tap X" read alike. A
        // blank line does nothing and returns "".
        string[] w = _line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "wait":
                float seconds = 1f;
                // A number after wait runs that many seconds, parsed with the invariant culture so
                // "0.5" works under any locale. Any other word names a class to wait for, for at
                // most 60 s. With no word it runs 1 s.
                if (w.Length > 1 && !float.TryParse(w[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                    return Engine.RunUntil(() => Active(w[1]).Length > 0, 60f) ? "" : "no " + w[1] + " within 60 s";
                Engine.Run(seconds);
                return "";
            // With no target, tap falls through to the usage text. After the call, 1 s of frames
            // runs so the handler's effects show before the next line.
            case "tap" when w.Length > 1:
                string r = Tap(w[1], w.Skip(2).ToArray());
                Engine.Run(1f);
                return r;
            case "touch":
                // The press and the release each get their own frame, so the game sees a down
                // frame and then an up frame at screen centre.
                Input.Press(new Vector3(Screen.width / 2, Screen.height / 2));
                Engine.Step();
                Input.Release();
                Engine.Step();
                return "";
            // press and release stand alone so a hold can be timed between them, e.g. press, wait
            // 2, release.
            case "press":
                Input.Press(new Vector3(Screen.width / 2, Screen.height / 2));
                Engine.Step();
                return "";
            case "release":
                Input.Release();
                Engine.Step();
                return "";
            case "back":
                Input.Key(KeyCode.Escape);
                Engine.Run(1f);
                return "";
            case "show":
                return Screen_();
            case "input":
                UIInput field = UnityEngine.Object.FindObjectsOfType<UIInput>().FirstOrDefault();
                if (field == null) return "no input field on screen";
                // Everything after the word input (5 letters) becomes the value of the first
                // UIInput found, with inner spaces kept.
                field.value = _line.Trim().Substring(5).Trim();
                return "";
        }
        return "? " + w[0] + " (wait [s | View] | tap Class.Method [args] | input text | touch | press | release | back | show | quit)";
    }

    /// <summary>Calls the handler a prefab would wire: Class.Method, or Class#n.Method for the n-th active one.</summary>
    static string Tap(string _target, string[] _args)
    {
        // n counts from 0, so Class#1.Method is the second active instance. A method is picked by
        // name and argument count only, and the first match wins.
        string[] cm = _target.Split('.');
        string[] ci = cm[0].Split('#');
        Type t = typeof(TitleScene).Assembly.GetType(ci[0]);
        if (t == null) return "no class " + ci[0];
        MonoBehaviour[] all = Active(ci[0]);
        int n = ci.Length > 1 ? int.Parse(ci[1]) : 0;
        if (n >= all.Length) return "no active " + cm[0];
        Collider2D button = all[n].GetComponent<Collider2D>();
        // A disabled Collider2D stands for a button that is off. An object with no collider at all
        // still takes the call.
        if (button != null && !button.enabled) return cm[0] + " does not take a touch (its button is off)";
        MethodInfo mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => cm.Length > 1 && m.Name == cm[1] && m.GetParameters().Length == _args.Length);
        if (mi == null) return "no " + _target;
        // Each typed word is converted to its parameter's type, e.g. "3" becomes int 3 for an int
        // parameter.
        object[] args = mi.GetParameters().Select((p, i) => Convert.ChangeType(_args[i], p.ParameterType)).ToArray();
        // An exception inside the handler is logged and the tap still returns "", so one failing
        // handler does not stop a typed script.
        try { mi.Invoke(all[n], args); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        return "";
    }

    /// <summary>
    /// Gives an empty array when the class is unknown. Only instances that are active and enabled
    /// count.
    /// </summary>
    static MonoBehaviour[] Active(string _class)
    {
        Type t = typeof(TitleScene).Assembly.GetType(_class);
        return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(m => t != null && t.IsInstanceOfType(m) && m.isActiveAndEnabled).ToArray();
    }

    /// <summary>What is on screen: the active views (Ui* objects of the game) with their label texts, and the wallet.</summary>
    public static string Screen_()
    {
        StringBuilder sb = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        foreach (MonoBehaviour v in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // Only the outermost view is listed. A view with another view above it is skipped, and
            // its labels appear under that outer view through GetComponentsInChildren.
            if (!IsView(v) || View(v.transform.parent) != null) continue;
            // Empty labels are left out and line breaks become spaces. Filled sprites show as a
            // percentage, e.g. fillAmount 0.42 shows as "42 %".
            string texts = string.Join(" | ", v.GetComponentsInChildren<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)).Select(l => l.text.Replace("\n", " "))
                .Concat(v.GetComponentsInChildren<UIBasicSprite>().Where(f => f.type == UIBasicSprite.Type.Filled).Select(f => Mathf.RoundToInt(f.fillAmount * 100) + " %")));
            sb.Append(v.GetType().Name + (texts == "" ? "" : ": " + texts) + "\n");
        }
        // The wallet line appears only once LocalPlayer.Ready has created the player.
        if (LocalPlayer.ins != null)
            sb.Append("gold " + LocalPlayer.ins.wallet.gold + ", gems " + LocalPlayer.ins.wallet.jem + "\n");
        return sb.ToString();
    }

    static bool IsView(MonoBehaviour _m) { return _m.GetType().Assembly == typeof(TitleScene).Assembly && _m.GetType().Name.StartsWith("Ui") && _m.isActiveAndEnabled; }

    /// <summary>
    /// Walks from _t itself up to the scene root. A null _t, as for a root's parent, gives null.
    /// </summary>
    static MonoBehaviour View(Transform _t)
    {
        for (; _t != null; _t = _t.parent)
            foreach (MonoBehaviour m in _t.GetComponents<MonoBehaviour>())
                if (IsView(m)) return m;
        return null;
    }
}
