using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

// The game server stand-in started in-process, asked as NetManager asks it: UnityWebRequest.Post of
// JsonUtility.ToJson(SData_*), read back with JsonUtility.FromJson<RData_*> (raw JSON where those classes wait for NetManager).
public class ServerTests : IDisposable
{
    readonly GameServer m_server = new GameServer();
    readonly string m_url;

    public ServerTests()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        m_server.Start(port);
        m_url = "http://127.0.0.1:" + port + "/domi/";
    }

    public void Dispose() { m_server.Stop(); }

    string Send(object _sdata)
    {
        UnityWebRequest request = UnityWebRequest.Post(m_url, _sdata as string ?? JsonUtility.ToJson(_sdata));
        request.SendWebRequest();
        Assert.True(request.isDone && request.responseCode == 200);
        return request.downloadHandler.text;
    }

    static string Field(string _json, string _name) { return JsonDocument.Parse(_json).RootElement.GetProperty(_name).GetString(); }

    RData_Login Login(string _snsKey)
    {
        return JsonUtility.FromJson<RData_Login>(Send(new SData_Login { sns_key = _snsKey, app_version = "1.1.5" }));
    }

    string Cmd(string _cmd, RData_Login _login, string _more = "")
    {
        return Send("{\"cmd\":\"" + _cmd + "\",\"user_code\":\"" + _login.user_code + "\",\"login_key\":\"" + _login.login_key + "\"" + _more + "}");
    }

    [Fact]
    public void NewPlayerLogsInNamesHimselfAndReadsHisChaptersCharactersAndItems()
    {
        RData_Login me = Login("google-1");
        Assert.Equal(("1", "", "0"), (me.result, me.nick_name, me.gold));
        Assert.Equal("1", JsonUtility.FromJson<RData_SetNickName>(Send(new SData_SetNickName { user_code = me.user_code, nick_name = "domi" })).result);
        RData_Login other = Login("google-2");
        Assert.Equal("2", JsonUtility.FromJson<RData_SetNickName>(Send(new SData_SetNickName { user_code = other.user_code, nick_name = "domi" })).result);

        var stages = JsonUtility.FromJson<RData_GetChapterInfo>(Cmd("cmd004", me, ",\"type\":\"1\"")).list_user_chapter;
        Assert.Equal("1/1", string.Join(",", stages.Select(s => s.chapter_code + "/" + s.stage)));
        Assert.Equal(2, JsonUtility.FromJson<RData_GetChapterInfo>(Cmd("cmd004", me, ",\"type\":\"2\"")).list_user_chapter.Count);
        var chars = JsonUtility.FromJson<RData_GetCharacterList>(Send(new SData_CharacterList { user_code = me.user_code, login_key = me.login_key }));
        Assert.Equal("1", chars.list.Single().char_code);
        Assert.Equal("[]", JsonDocument.Parse(Cmd("cmd006", me)).RootElement.GetProperty("list").GetRawText());

        RData_Login again = Login("google-1");
        Assert.Equal(("2", "domi", me.user_code), (again.result, again.nick_name, again.user_code));
        Assert.Equal("9", Field(Cmd("cmd005", me), "result"));
    }

    [Fact]
    public void GachaNeedsGoldAGameResultEarnsItAndTheRankingListsTheBest()
    {
        RData_Login me = Login("google-1");
        Assert.Equal("2", Field(Cmd("cmd012", me), "result"));
        string result = ",\"type\":\"1\",\"chapter\":\"1\",\"stage\":\"1\",\"score\":\"{0}\",\"gold\":\"1500\",\"gem\":\"0\",\"is_clear\":\"true\",\"char_code\":\"1\"";
        Assert.Equal("1", Field(Cmd("cmd201", me, string.Format(result, 700)), "result"));
        Cmd("cmd201", me, string.Format(result, 300));
        Assert.Contains("1/2", JsonUtility.FromJson<RData_GetChapterInfo>(Cmd("cmd004", me, ",\"type\":\"1\"")).list_user_chapter.Select(s => s.chapter_code + "/" + s.stage));

        string gacha = Cmd("cmd012", me);
        Assert.Equal("1", Field(gacha, "result"));
        me = Login("google-1");
        if (Field(gacha, "type") == "2") Assert.Equal(3000 - 1000 + int.Parse(Field(gacha, "value")), int.Parse(me.gold));
        else Assert.Contains("{\"item_code\":\"" + Field(gacha, "item_code") + "\"}", Cmd("cmd006", me));

        Login("google-2");
        var ranks = JsonDocument.Parse(Send("{\"cmd\":\"cmd202\",\"type\":\"1\",\"user_code\":\"1002\",\"nick_name\":\"\",\"char_code\":\"\"}")).RootElement.GetProperty("rank_list");
        Assert.Equal(("1", "700"), (ranks[0].GetProperty("rank").GetString(), ranks[0].GetProperty("score").GetString()));
        Assert.Equal(("0", "1002"), (ranks[1].GetProperty("rank").GetString(), ranks[1].GetProperty("user_code").GetString()));
    }

    [Fact]
    public void PurchasesAndRewardsAreRefusedAsTheParsersExpect()
    {
        RData_Login me = Login("google-1");
        Func<object, string> result = s => JsonUtility.FromJson<RData_Result>(Send(s)).result;
        Assert.Equal("2", result(new SData_BuyChapter { user_code = me.user_code, login_key = me.login_key, chapter_code = "1", stage_num = "6" }));
        Assert.Equal("0", result(new SData_BuyChapter { user_code = me.user_code, login_key = me.login_key, chapter_code = "1", stage_num = "8" }));
        Assert.Equal("3", Field(Cmd("cmd010", me, ",\"char_code\":\"1\",\"buy_type\":\"1\""), "result"));
        Assert.Equal("2", Field(Cmd("cmd010", me, ",\"char_code\":\"2\",\"buy_type\":\"1\""), "result"));
        Send("{\"cmd\":\"cmd210\",\"user_code\":\"" + me.user_code + "\"}");
        Assert.Equal("2", Field(Cmd("cmd010", me, ",\"char_code\":\"11\",\"buy_type\":\"3\""), "result"));
        Assert.Equal("1", Field(Cmd("cmd010", me, ",\"char_code\":\"2\",\"buy_type\":\"1\""), "result"));
        m_server.random = new Always(new ServerCharts(null).gacha.FindIndex(g => g["item_category"] != "Gold"));
        Assert.Equal("1", Field(Cmd("cmd012", me), "result"));
        Assert.Equal("3", Field(Cmd("cmd012", me), "result"));
        me = Login("google-1");
        Assert.Equal((GameServer.CHEAT_GOLD - GameServer.GACHA_PRICE).ToString(), me.gold);

        Assert.Equal("1", Field(Cmd("cmd206", me), "result"));
        Assert.Equal("2", Field(Cmd("cmd206", me), "result"));
        m_server.clock = () => DateTime.Now.AddDays(1);
        Assert.Equal("2", Field(Cmd("cmd205", me), "count"));
        Assert.Equal("3", Field(Cmd("cmd204", me, ",\"type\":\"1\""), "result"));

        UnityWebRequest mpay = UnityWebRequest.Put(m_url, JsonUtility.ToJson(new SData_Mpay_Login()));
        mpay.SendWebRequest();
        Assert.True(mpay.isDone);
        Assert.Equal("2", JsonUtility.FromJson<RData_Mpay_Login>(mpay.downloadHandler.text).result);
    }

    class Always : System.Random
    {
        readonly int m_index;
        public Always(int _index) { m_index = _index; }
        public override int Next(int _max) { return m_index; }
    }
}
