/*
 * Downloads a texture on its own short-lived GameObject and passes the outcome to a callback as a
 * PResult. The coroutine ends by destroying its host, so one instance serves one download.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class PTextureDownloader : MonoBehaviour
{
    public static PTextureDownloader Get()
    {
        // Creates a new host on each call rather than reusing an instance.
        return new GameObject("PTextureDownloader").AddComponent<PTextureDownloader>();
    }

    public void Download(string url, Action<PResult> onFinish)
    {
        StartCoroutine(GetTexutre(url, onFinish));
    }

    System.Collections.IEnumerator GetTexutre(string url, Action<PResult> onFinish)
    {
        PResult result = new PResult();

        var www = new WWW(url);
        yield return www;

        // A null or empty error counts as success, and only then is the texture read.
        if (string.IsNullOrEmpty(www.error))
        {
            result.SetSuccess(www.texture);
        }
        else
        {
            result.SetFail(ResultType.Fail, www.error);
        }

        if (onFinish != null)
        {
            onFinish?.Invoke(result);
        }

        www.Dispose();

        // Destroying the host also ends any other coroutine still running on it.
        DestroyImmediate(gameObject);
    }
}
