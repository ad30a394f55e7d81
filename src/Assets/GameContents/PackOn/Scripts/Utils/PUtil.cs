/*
 * Static helpers for a Unity game that animates with DOTween. They cover killing and clearing
 * tween handles, random and weighted picks, 2D point and angle math, instancing and reparenting
 * GameObjects, formatting time and money, parsing colors and comparing version strings. The class
 * has no fields, so every method works only on its arguments. GameToUiLocalPos also reads the
 * cameras behind PGameCam.Ins and PUiCam.ins. TweenerBox uses the KillTween overloads to drop the
 * tweens it stores.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using System.Text;
using UnityEngine.Events;
using System.Text.RegularExpressions;
using System.Net.Sockets;

public class PUtil
{
    /// <summary>
    /// Kill(false) stops the tween where it is, without jumping to its end state. Through ref, the
    /// caller's variable is then set to null, so a second call does nothing and no stale handle
    /// stays around.
    /// </summary>
    public static void KillTween(ref Tweener twn)
    {
        if (twn != null)
        {
            twn.Kill(false);
            twn = null;
        }
    }

    /// <summary>
    /// Same kill-and-clear for the base Tween type, which the PAnim components use for their
    /// delayed calls and moves.
    /// </summary>
    public static void KillTween(ref Tween twn)
    {
        if (twn != null)
        {
            twn.Kill(false);
            twn = null;
        }
    }
    public static void KillTween(ref Sequence twn)
    {
        if (twn != null)
        {
            twn.Kill(false);
            twn = null;
        }
    }
    /// <summary>
    /// Each character is drawn uniformly from 26 lowercase letters and 10 digits. The int Range
    /// excludes its upper bound, so the index stays in 0..35. A count of 0 or less returns an empty
    /// string.
    /// </summary>
    public static string RankdomString(int count)
    {
        string sConst = "abcdefghijklmnopqrstuvwxyz0123456789";

        var sb = new System.Text.StringBuilder();
        for (int i = 0; i < count; i++)
        {
            sb.Append(sConst[UnityEngine.Random.Range(0, sConst.Length)]);
        }
        return sb.ToString();
    }

    /// <summary>
    /// The world point is converted to the game camera's 0..1 viewport coordinates and then to the
    /// UI camera's world space, so the result does not depend on the two cameras' sizes. The local
    /// z is then zeroed so the transform lies on its parent's plane.
    /// </summary>
    internal static void GameToUiLocalPos(Transform _tn, Vector3 m_target)
    {
        Vector3 vecViewport = PGameCam.Ins.Cam.WorldToViewportPoint(m_target);
        Vector3 vecUi = PUiCam.ins.cam.ViewportToWorldPoint(vecViewport);
        _tn.position = vecUi;
        Vector3 vecLPos = _tn.localPosition;
        vecLPos.z = 0;
        _tn.localPosition = vecLPos;
    }

    /// <summary>
    /// Projects the point onto the segment with t = dot(point-start, end-start) / |end-start|²,
    /// then clamps to an endpoint. For start (0,0), end (10,0) and point (4,3), t = 40/100 = 0.4,
    /// giving (4,0). For point (-2,5), t = -0.2, giving start. If start equals end, vv is 0, t
    /// stays -1 and start is returned.
    /// </summary>
    public static Vector2 ShortestPointSegmentLine(Vector2 start, Vector2 end, Vector2 point)
    {
        float px = point.x - start.x;
        float py = point.y - start.y;
        float vx = end.x - start.x;
        float vy = end.y - start.y;

        float dp = px * vx + py * vy;
        float vv = vx * vx + vy * vy;
        float t = -1;

        if (vv != 0)
        {
            t = dp / vv;
        }

        float cx, cy;
        if (t < 0)
        {
            cx = start.x;
            cy = start.y;
        }
        else if (t > 1)
        {
            cx = end.x;
            cy = end.y;
        }
        else
        {
            cx = start.x + t * vx;
            cy = start.y + t * vy;
        }

        return new Vector2(cx, cy);
    }

    /// <summary>
    /// Only Z rotation is set, so the transform's up axis turns to face the target in the XY plane.
    /// Any existing X or Y rotation is replaced.
    /// </summary>
    public static void RotateTo(Transform _tn, Vector3 _target)
    {
        float fRotZ = PUtil.Angle2D(_tn.position, _target);
        _tn.rotation = Quaternion.Euler(0, 0, fRotZ);
    }

    public static float Angle2D(Vector2 vb)
    {
        Vector2 va = Vector2.zero;
        return -Mathf.Atan2(vb.x - va.x, vb.y - va.y) * 57.29578f;
    }

    /// <summary>
    /// Atan2(dx, dy) measures the angle clockwise from +Y. Negating it gives Unity's
    /// counterclockwise Z rotation, and 57.29578 converts radians to degrees. For a target directly
    /// to the right, (1,0), atan2 is 90°, so the result is -90, which turns the up axis to point
    /// right.
    /// </summary>
    public static float Angle2D(Vector2 va, Vector2 vb)
    {
        return -Mathf.Atan2(vb.x - va.x, vb.y - va.y) * 57.29578f;
    }
    /// <summary>
    /// The prefab is loaded from a Resources folder on every call and instantiated with no parent.
    /// </summary>
    public static GameObject InstanceGameObject(string path)
    {
        return MonoBehaviour.Instantiate(Resources.Load<GameObject>(path));
    }
    public static GameObject InstanceGameObject(GameObject _res, Vector3 _pos, Quaternion _rot)
    {
        return MonoBehaviour.Instantiate(_res, _pos, _rot);
    }
    public static GameObject InstanceGameObject(string path, Transform parent)
    {
        return InstanceGameObject(Resources.Load<GameObject>(path), parent);
    }

    public static GameObject InstanceGameObject(GameObject res, Transform parent)
    {
        return MonoBehaviour.Instantiate(res, parent);
    }

    /// <summary>
    /// After instancing, local position and scale are reset. The clone has no parent, so its local
    /// position equals its world position, which becomes the origin.
    /// </summary>
    public static GameObject InstanceGameObject(GameObject res)
    {
        var go = MonoBehaviour.Instantiate(res);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static void InitTransform(Transform tn)
    {
        tn.localPosition = Vector3.zero;
        tn.localScale = Vector3.one;
    }
    /// <summary>
    /// Each Toss overload invokes the delegate only when it is non-null, so callers can pass
    /// optional callbacks.
    /// </summary>
    public static void Toss(Action o)
    {
        if (o != null)
        {
            o();
        }
    }

    public static void Toss(Action<bool> o, bool n)
    {
        if (o != null)
        {
            o(n);
        }
    }
    public static void Toss(Action<int> o, int n)
    {
        if (o != null)
        {
            o(n);
        }
    }
    public static void Toss(Action<string, int> o, string s, int i)
    {
        if (o != null)
        {
            o(s, i);
        }
    }
    public static void Toss(Action<double> o, double v)
    {
        if (o != null)
        {
            o(v);
        }
    }
    /// <summary>
    /// SetParent keeps the world position by default, so local position and scale are reset
    /// afterwards. This puts the child at its parent's origin with unit scale, the same result as
    /// InitTransform(tn, tnParent).
    /// </summary>
    public static void SetParent(Transform tn, Transform tnParent)
    {
        tn.SetParent(tnParent);
        tn.localPosition = Vector3.zero;
        tn.localScale = Vector3.one;
    }
    /// <summary>
    /// A null GameObject is ignored. activeSelf is compared first so SetActive is not called when
    /// the state already matches.
    /// </summary>
    public static void SetActive(GameObject _go, bool _b)
    {
        if (_go != null)
        {
            if (_go.activeSelf != _b)
            {
                _go.SetActive(_b);
            }
        }
    }

    public static void InitTransform(Transform tn, Transform tnParent)
    {
        tn.SetParent(tnParent);
        InitTransform(tn);
    }

    public static void EnableCollider(GameObject go, bool enable)
    {
        // Passing true includes inactive children, and the root's own colliders are included too.
        var cols = go.GetComponentsInChildren<Collider>(true);
        foreach (var item in cols)
        {
            item.enabled = enable;
        }
    }

    public static void EnableCollider2D(GameObject go, bool enable)
    {
        var cols = go.GetComponentsInChildren<Collider2D>(true);
        foreach (var item in cols)
        {
            item.enabled = enable;
        }
    }

    /// <summary>
    /// Range(0,100) yields 0..99, so v is a percentage. With v = 30, draws 0..29 succeed, a 30%
    /// chance. v ≤ 0 never succeeds and v ≥ 100 always does. The 1000 and 10000 versions use the
    /// same rule per mille and per ten-thousand.
    /// </summary>
    public static bool IsChance100(int v)
    {
        if (UnityEngine.Random.Range(0, 100) < v)
        {
            return true;
        }
        return false;
    }
    public static bool IsChance1000(int v)
    {
        if (UnityEngine.Random.Range(0, 1000) < v)
        {
            return true;
        }
        return false;
    }
    public static bool IsChance10000(int v)
    {
        if (UnityEngine.Random.Range(0, 10000) < v)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds running totals of the weights, draws from [0, total), and returns the first index
    /// whose running total exceeds the draw. For weights {10,30,60}, the totals are {10,40,100}, so
    /// a draw of 25 returns 1. A zero weight is never picked because its total equals the one
    /// before it. An empty list or a zero total draws 0 and returns 0.
    /// </summary>
    public static int GrabIndex(List<int> listChance)
    {
        int nNumSumData = 0;
        List<int> listData = new List<int>();
        int nRndIndex;
        int nReturn;

        for (int i = 0; i < listChance.Count; i++)
        {
            nNumSumData = nNumSumData + listChance[i];
            listData.Add(nNumSumData);
        }
        nRndIndex = UnityEngine.Random.Range(0, nNumSumData);
        nReturn = 0;
        for (int i = 0; i < listData.Count; i++)
        {
            if (nRndIndex < listData[i])
            {
                nReturn = i;
                break;
            }
        }

        return nReturn;
    }
    public static int GrabIndex(int[] listChance)
    {
        return GrabIndex(new List<int>(listChance));
    }
    public static string GrabRnd(string[] list)
    {
        // Uniform pick. On an empty array Range(0,0) returns 0, and indexing then throws.
        var n = UnityEngine.Random.Range(0, list.Length);
        return list[n];
    }
    /// <summary>
    /// Returns the first index whose value is ≥ v, which suits ascending thresholds. For
    /// {10,20,30}, v = 15 gives 1, and v = 99 is clamped to the last index, 2. An empty array
    /// returns -1.
    /// </summary>
    public static int FindValue(int[] arry, int v)
    {
        for (int i = 0; i < arry.Length; i++)
        {
            if (v <= arry[i])
            {
                return i;
            }
        }
        return arry.Length - 1;
    }


    /////////////////////
    // Find
    ///////////////////
    public static Transform[] GetAllChildTransfom(Transform _parent)
    {
        // The parent itself and inactive descendants are included. The array can be passed to
        // FindByName repeatedly without collecting it again.
        return _parent.GetComponentsInChildren<Transform>(true);
    }
    /// <summary>
    /// Uses exact, case-sensitive name equality and returns the first match in
    /// GetComponentsInChildren order, parent first. Returns null when nothing matches.
    /// </summary>
    public static Transform FindByName(Transform[] _allTransform, string _name)
    {
        foreach (Transform item in _allTransform)
        {
            if (item.name.Equals(_name))
                return item;
        }
        return null;
    }
    public static Transform FindByName(Transform parent, string name, bool _withInactive)
    {
        Transform[] list = parent.GetComponentsInChildren<Transform>(_withInactive);

        foreach (Transform item in list)
        {
            if (item.name.Equals(name))
                return item;
        }
        return null;
    }
    public static void LocalPositionZ_Zero(Transform _tn)
    {
        Vector3 vec = _tn.localPosition;
        vec.z = 0;
        _tn.localPosition = vec;
    }
    /// <summary>
    /// double.Parse uses the current culture and throws on text that is not a number. "#,##0"
    /// groups thousands and rounds the fraction, so 1234567.6 becomes 1,234,568 with the culture's
    /// separator.
    /// </summary>
    public static string ToMoney(string _v)
    {
        double v = double.Parse(_v);
        return v.ToString("#,##0");
    }
    public static string ToMoney(int v)
    {
        return v.ToString("#,##0");
    }

    public static string ToMoney(long v)
    {
        return v.ToString("#,##0");
    }
    /// <summary>
    /// Walks from tn up through its parents, starting with tn itself, and returns the nearest T
    /// found. This is the closest match, not the outermost one. Returns null if no ancestor has T.
    /// </summary>
    public static T FindRoot<T>(Transform tn) where T : class
    {
        do
        {
            T v = tn.GetComponent<T>();
            if (v != null)
            {
                return v;
            }
            tn = tn.parent;

        } while (tn != null);
        return null;
    }
    /// <summary>
    /// Produces the year followed by a two-digit month and a two-digit day, with no separators.
    /// </summary>
    public static string ToStringDate(DateTime dateTime)
    {
        var sb = new StringBuilder();
        sb.Append(dateTime.Year);
        sb.Append(dateTime.Month.ToString("00"));
        sb.Append(dateTime.Day.ToString("00"));
        return sb.ToString();
    }
    /// <summary>
    /// Picks a format by size, and zero or negative spans give "00:00". 1 day 2 h 5 m gives "1day
    /// 02:05", dropping the seconds. 1 h 3 m 4 s gives "01:03:04". 75 s gives "01:15", with total
    /// minutes uncapped.
    /// </summary>
    public static string ToDisplayTimeAuto(TimeSpan ts)
    {
        if (ts.TotalMilliseconds <= 0)
        {
            return "00:00";
        }
        if (ts.TotalDays >= 1)
        {
            return string.Format("{0:0}day {1:00}:{2:00}",
                                 (int)ts.TotalDays,
                                 ts.Hours,
                                 ts.Minutes);
        }

        if (ts.TotalHours >= 1)
        {
            return string.Format("{0:00}:{1:00}:{2:00}",
                                    (int)ts.TotalHours,
                                     ts.Minutes,
                                     ts.Seconds);
        }

        return string.Format("{0:00}:{1:00}",
                                 (int)ts.TotalMinutes,
                                 ts.Seconds);
    }

    /// <summary>
    /// Leftover milliseconds round up to the next second, so 1 m 29.2 s shows "01:30" and 59.5 s
    /// rolls 60 seconds over into "01:00". Only the Minutes component (0..59) is used, so whole
    /// hours are not shown: 1 h 2 m gives "02:00".
    /// </summary>
    public static string TimeMinSec(TimeSpan timeSpan)
    {
        if (timeSpan.TotalMilliseconds <= 0)
        {
            return "00:00";
        }
        int min = timeSpan.Minutes;
        int sec = timeSpan.Seconds;
        if (timeSpan.Milliseconds > 0)
        {
            sec += 1;
        }
        if (sec == 60)
        {
            sec = 0;
            min += 1;
        }
        return string.Format("{0:00}:{1:00}",
                             min,
                             sec);
    }
    public static string FloatToDisplayTimeAuto(float time)
    {
        // 86400 seconds is one day. Spans of a day or more switch to the day/hour/minute form.
        if (time >= 86400)
        {
            return FloatToDayHourMin(time);
        }
        else
        {
            return FloatToHourMinSec(time);
        }
    }
    public static string FloatToDayHourMin(float time)
    {
        // Rounds up to a whole second before splitting. 90061 s gives "1d 1h 1m ", which ends with
        // a trailing space.
        time = Mathf.CeilToInt(time);
        TimeSpan ts = TimeSpan.FromSeconds(time);
        StringBuilder sb = new StringBuilder();
        sb.Append((int)ts.TotalDays);
        sb.Append("d ");
        sb.Append(ts.Hours);
        sb.Append("h ");
        sb.Append(ts.Minutes);
        sb.Append("m ");
        return sb.ToString();
    }
    public static string FloatToHourMinSec(double time)
    {
        TimeSpan ts = TimeSpan.FromSeconds(time);
        StringBuilder sb = new StringBuilder();
        // Total hours are truncated but not capped, so 100 hours shows "100:00:00". Seconds are
        // truncated.
        sb.Append(((int)ts.TotalHours).ToString("00"));
        sb.Append(':');
        sb.Append(ts.Minutes.ToString("00"));
        sb.Append(':');
        sb.Append(ts.Seconds.ToString("00"));
        return sb.ToString();
    }

    public static string FloatToHourMin(float timeToDisplay)
    {
        float t = timeToDisplay;
        if (t > timeToDisplay)
        {
            t = timeToDisplay;
        }

        // Truncates to whole minutes, then to hours. 3725 s is 62 min, which gives "01:02".
        int Min = (int)(t / 60.0f);
        int Hour = (int)(Min / 60.0f);
        Min = Min - (Hour * 60);
        StringBuilder sb = new StringBuilder();
        sb.Append(Hour.ToString("00"));
        sb.Append(':');
        sb.Append(Min.ToString("00"));
        return sb.ToString();
    }
    public static string FloatToMinSec(float time)
    {
        // Both parts are truncated and minutes are not capped: 125.7 gives "02:05".
        int min = (int)(time / 60.0f);
        int sec = (int)(time % 60.0f);
        return min.ToString("00") + ":" + sec.ToString("00");
    }
    public static string FloatToTime_Sec(float time)
    {
        // Pads to two integer digits and rounds to two decimals: 5.126 gives "05.13".
        return time.ToString("00.00");
    }
    public static string FloatToSecXXs(float _time)
    {
        // Negative times are clamped to 0. In the format, 's' is copied as a literal and the value
        // is rounded to a whole number, so 3.6 gives "4s".
        if (_time < 0)
        {
            _time = 0;
        }
        return _time.ToString("0s");
    }
    public static string FloatToTime_XX_X(float time)
    {
        // 5.26 gives "05.3".
        return time.ToString("00.0");
    }

    public static float GetAnimationLength(Animator animator, string clipName)
    {
        // Searches the controller's clips for an exact name match and returns that clip's length
        // in seconds. Returns 0 when no clip matches.
        var ac = animator.runtimeAnimatorController;
        var clips = ac.animationClips;
        foreach (var item in clips)
        {
            if (item.name.Equals(clipName))
            {
                return item.length;
            }
        }
        return 0;
    }

    public static TweenerBox GetTweenerHolder(GameObject go)
    {
        // Gets the component or adds it, the same as TweenerBox.Get.
        TweenerBox twnBox = go.GetComponent<TweenerBox>();
        if (twnBox == null)
        {
            twnBox = go.AddComponent<TweenerBox>();
        }
        return twnBox;
    }


    public bool IsPlayingAnimator(Animator _anim, string _name)
    {
        // Only layer 0's current state is checked.
        return _anim.GetCurrentAnimatorStateInfo(0).IsName(_name);
    }

    public static Color MakeWhiteColor(float alpha)
    {
        var white = Color.white;
        white.a = alpha;
        return white;
    }
    /// <summary>
    /// Expects RRGGBB or RRGGBBAA without a '#'. "FF800080" gives (1, 0.502, 0, 0.502), and the
    /// 6-digit form gets alpha 1. Any other length, including one with a leading '#', returns
    /// white. A bad hex digit makes Convert.ToInt32 throw FormatException.
    /// </summary>
    public static Color MakeColorFromHex(string _hex)
    {
        if (_hex.Length == 8)
        {
            string hexValue1 = _hex.Substring(0, 2);
            string hexValue2 = _hex.Substring(2, 2);
            string hexValue3 = _hex.Substring(4, 2);
            string hexValue4 = _hex.Substring(6, 2);
            return new Color(Convert.ToInt32(hexValue1, 16) / 255f, Convert.ToInt32(hexValue2, 16) / 255f, Convert.ToInt32(hexValue3, 16) / 255f, Convert.ToInt32(hexValue4, 16) / 255f);
        }
        else if (_hex.Length == 6)
        {
            string hexValue1 = _hex.Substring(0, 2);
            string hexValue2 = _hex.Substring(2, 2);
            string hexValue3 = _hex.Substring(4, 2);
            return new Color(Convert.ToInt32(hexValue1, 16) / 255f, Convert.ToInt32(hexValue2, 16) / 255f, Convert.ToInt32(hexValue3, 16) / 255f);
        }
        else
        {
            return Color.white;
        }
    }
    public static Color MakeColor(int r, int g, int b)
    {
        // Maps 0–255 channels to 0–1, with alpha 1.
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    public static Color ChangeAlpha(Color _c, float _alpha)
    {
        _c.a = _alpha;
        return _c;
    }
    public static bool Letter_HasSpecialText(string txt)
    {
        // Matches any one of the listed punctuation characters. Letters, digits, spaces, comma,
        // period, hyphen, underscore and brackets are not in the set.
        Regex rx = new Regex("[~!@\\#$%^&*\\()\\=+|\\\\/:;?\"<>']");
        return rx.IsMatch(txt);
    }

    public static int[] ToIntArrySafe(string intDatas)
    {
        // Splits on commas and trims each part, so "1, 2,3" gives {1,2,3}. An empty entry, such as
        // one from a trailing comma, or any non-numeric entry makes int.Parse throw.
        string[] arr = intDatas.Split(',');
        List<int> returnData = new List<int>();
        foreach (string item in arr)
        {
            returnData.Add(int.Parse(item.Trim()));
        }
        return returnData.ToArray();
    }
    public static void OffAllEmission(Transform _tn)
    {
        // Only active particle systems are found. Turning emission off leaves particles already
        // emitted alive until they expire.
        var particles = _tn.GetComponentsInChildren<ParticleSystem>();
        foreach (var item in particles)
        {
            var emission = item.emission;
            emission.enabled = false;
        }
    }

    public static Vector3 ProjectionX(Vector3 _from, Vector3 _to)
    {
        _from.x = _to.x;
        return _from;
    }
    /// <summary>
    /// Compares dot-separated integer parts from left to right, and the first part that differs
    /// decides. Server "1.2.10" against client "1.2.9" is true at the third part. Only the server's
    /// part count is looped, and missing client parts count as 0. So server "1.2" against client
    /// "1.2.1" ends equal and returns false. Any parse error is swallowed and reported as false.
    /// </summary>
    public static bool HasNewVersion(string versionServer, string versionClient)
    {
        try
        {
            var vvServer = versionServer.Split('.');
            var vvClient = versionClient.Split('.');

            var n = vvServer.Length;
            for (int i = 0; i < n; i++)
            {
                int s = int.Parse(vvServer[i]);
                int c = i < vvClient.Length ? int.Parse(vvClient[i]) : 0;

                if (s > c)
                {
                    return true;
                }
                else if (c > s)
                {
                    return false;
                }
            }

        }
        catch (Exception)
        {
        }
        return false;
    }
    public static T CreateObject<T>(GameObject _res, Vector3 _pos)
    {
        var go = MonoBehaviour.Instantiate(_res);
        go.transform.position = _pos;
        // T is read from the clone's root only, not its children.
        return go.GetComponent<T>();
    }

    public static void DestroyChild(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        Transform tnParent = go.transform;
        while (tnParent.childCount > 0)
        {
            // DestroyImmediate removes the child at once, so childCount drops and GetChild(0)
            // moves on to the next child. A deferred Destroy would leave the count unchanged and
            // the loop would not end.
            MonoBehaviour.DestroyImmediate(tnParent.GetChild(0).gameObject);
        }

    }
}
