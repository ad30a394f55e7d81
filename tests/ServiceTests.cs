using UnityEngine;
using Xunit;

// The game's server address as a setting (AppSetting): the project's own callers keep the code's address by
// default and follow the setting to this machine.
public class ServiceTests
{
    [Fact]
    public void LanguagePackIsDownloadedFromTheServerSetForThisMachine()
    {
        string setting = AppSetting.server;
        LocalLanguage.currentLanguage = SystemLanguage.Korean;
        AppSetting.server = null;
        Assert.Equal("http://203.0.113.10/files-domi/lng_pack_android/lng_ko", LocalLanguage.Get_CurrentLanguagePackURL());

        AppSetting.server = "http://127.0.0.1:20020/";
        try
        {
            Assert.Equal("http://127.0.0.1:20020/files-domi/lng_pack_android/lng_ko", LocalLanguage.Get_CurrentLanguagePackURL());
        }
        finally { AppSetting.server = setting; }
    }
}
