// Plain stand-in for Firebase Cloud Messaging: no push service; it answers at once with a fixed local token.
using System;
using UnityEngine;

public class PFCM : MonoBehaviour
{
    public static PFCM ins { get; private set; }
    public static string tokenId = "";

    public static void Ready()
    {
        if (ins == null)
        {
            var go = new GameObject("PFCM");
            DontDestroyOnLoad(go);
            ins = go.AddComponent<PFCM>();
        }
    }

    public void Intlize(Action<PResult> _onFinish)
    {
        tokenId = "local-fcm-token";
        var r = new PResult();
        r.SetSuccess();
        _onFinish(r);
    }
}
