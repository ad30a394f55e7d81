using System;

/// 앱 설정: 마켓 주소, 그리고 게임 서버 주소.
/// 게임 서버 주소는 설정값이다. 기본은 코드에 적힌 주소이고, 환경 변수 DOMINO_SERVER (http://host:port/) 가 있으면
/// 코드의 주소들(게임 서버, M.Pay, 언어팩, 약관)이 그 서버를 가리킨다.
public static class AppSetting
{
    public const string MARKET_DOMIDOMI = "https://play.google.com/store/apps/details?id=com.example.domidomi";
    public const string MARKET_MECON_WALLET = "https://play.google.com/store/apps/details?id=" + Const.MECON_WALLET_PACKAGE_NAME;

    public static string server = Environment.GetEnvironmentVariable("DOMINO_SERVER");

    /// 코드의 주소에서 scheme://host[:port] 를 설정된 서버로 바꾼다 (경로는 그대로).
    public static string Url(string _url)
    {
        if (string.IsNullOrEmpty(server))
            return _url;
        int path = _url.IndexOf('/', _url.IndexOf("://") + 3);
        return server.TrimEnd('/') + _url.Substring(path);
    }
}
