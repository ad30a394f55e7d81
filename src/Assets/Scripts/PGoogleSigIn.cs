// Plain stand-in for Google Sign-In: it signs in one local account, whose key and e-mail come from the settings
// DOMINO_SNS_KEY and DOMINO_EMAIL (environment variables) with a fixed local default. No Google service is called.
using System;
using UnityEngine;

public class PGoogleSigIn : MonoBehaviour
{
    public static PGoogleSigIn ins { get; private set; }

    public bool isLogin { get; private set; }
    public string snsKey { get; private set; }
    public string email { get; private set; }

    public static void Ready()
    {
        if (ins == null)
        {
            var go = new GameObject("PGoogleSigIn");
            DontDestroyOnLoad(go);
            ins = go.AddComponent<PGoogleSigIn>();
        }
    }

    public void In_Login(Action<PResult> _onFinish)
    {
        snsKey = Environment.GetEnvironmentVariable("DOMINO_SNS_KEY") ?? "local-google-account";
        email = Environment.GetEnvironmentVariable("DOMINO_EMAIL") ?? "player@localhost";
        isLogin = true;

        var r = new PResult();
        r.SetSuccess();
        _onFinish(r);
    }

    public void Disconnect()
    {
        isLogin = false;
    }

    public void In_LogOut()
    {
        Disconnect();
        snsKey = null;
        email = null;
    }
}
