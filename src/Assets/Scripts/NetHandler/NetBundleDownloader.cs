/*
 * Downloads an AssetBundle on a throwaway GameObject: Get creates the object with this component,
 * StartDownload stores the callbacks and starts a coroutine, and the coroutine polls the request
 * each frame, reports a PResult with the bundle or null, then disposes the request and destroys
 * its own GameObject. NetCode holds result, SNS, game type and boolean string constants.
 */
using System;
using System.Collections;
using UnityEngine;

public class NetBundleDownloader : MonoBehaviour
{
    private Action<float> m_onProcessing;
    private Action<PResult, AssetBundle> m_onFinish;

    public static NetBundleDownloader Get() {
        return new UnityEngine.GameObject("NetBundleDownloader").AddComponent<NetBundleDownloader>();
    }
    /// <summary>
    /// Use once per instance; the coroutine destroys the GameObject when it ends, so another
    /// download needs a new Get.
    /// </summary>
    public void StartDownload(string _url,int _downloadVersion, Action<float> _onProsessing, Action<PResult, AssetBundle> _onFinish) {
        m_onProcessing = _onProsessing;
        m_onFinish = _onFinish;
        this.StartCoroutine(this.GetAssetBundle(_url, _downloadVersion));
    }

    private IEnumerator GetAssetBundle(string _url, int _downloadVersion)
    {
        // The version is cast to uint, so -1 becomes 4294967295; a CRC argument of 0 skips the
        // checksum check.
        var _www = UnityEngine.Networking.UnityWebRequestAssetBundle.GetAssetBundle(_url, (uint)_downloadVersion, 0);
        _www.SendWebRequest();
		PResult _result = new PResult();
        while (true)
        {
            if (m_onProcessing != null) {
                m_onProcessing(_www.downloadProgress);
            }
            // Errors are checked before isDone, so a finished request that failed is reported as a
            // fail, with NET_ERR_UNKNOWN when Unity gives no error text.
            if (_www.isNetworkError || _www.isHttpError)
            {
                if (string.IsNullOrEmpty(_www.error))
                {
                    _result.SetFail(ResultType.Server, Msg.NET_ERR_UNKNOWN);
                }
                else
                {
                    _result.SetFail(ResultType.Server, _www.error);
                }
                break;
            }
            else if (_www.isDone)
            {
                _result.SetSuccess();
                break;
            }
            else yield return null;
        }
        if (m_onFinish != null)
        {
                m_onFinish(_result, _result.isSuccess ? UnityEngine.Networking.DownloadHandlerAssetBundle.GetContent(_www) : null);
            
        }
        _www.Dispose();
        UnityEngine.Object.Destroy(this.gameObject);
        yield break;
    }

}



public class NetCode
{
    public const int SUCCESS = 200;
    public const string SNS_GOOGLE = "GO";
    public const string SNS_FACEBOOK = "FA";
    public const string SNS_KAKAO = "KA";
    /// <summary>
    /// 스테이지 모드게임
    /// </summary>
    public const string GAME_TYPE_STAGE = "1";
    /// <summary>
    /// 유저 도미노 모드 게임
    /// </summary>
    public const string GAME_TYPE_USER = "2";
    public const string GAME_TYPE_2MULTI = "3";
    public const string GAME_TYPE_INFINITY = "4";
    public const string GAME_TYPE_VS = "5";
    public const string TRUE = "true";
    public const string FALSE = "false";
}
