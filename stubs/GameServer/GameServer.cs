// A stand-in for the game's server (not the real one): one small local program on 127.0.0.1, its state in memory, no
// database. It answers every command NetManager sends (POST of JSON, raw or form-escaped, told apart by "cmd") from its
// own users, wallets, characters, items, stages, scores and rewards, with the result codes the game's parsers read;
// every M.Pay request (PUT) answers "not subscribed" ("2"): no payment passes. A GET under /files-domi/ (the language
// packs the title downloads) gets a few blank bytes: the art is blank. Its tables are the game's chart files.
// Run: dotnet run --project stubs/GameServer [port, default 20020] [--charts <folder of Chart_*.txt>]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer
{
    public const int DEFAULT_PORT = 20020;
    public const int GACHA_PRICE = 1000, STAGE_PRICE = 2000;            // fixed in the client too (NetManager)
    public const int ADS_REWARD = 3, ADS_DAY_LIMIT = 5, PURCHASE_MONTH_LIMIT = 500000, STAGES_PER_CHAPTER = 10, TUTORIAL_STAGES = 4;
    public const int CHEAT_GOLD = 10000, CHEAT_GEM = 100;

    class User
    {
        public string code, snsKind, snsKey, nick = "", loginKey = "", push = "1", token = "", charCode = "1";
        public int gold, gem, logins, dailyCount, adsCount, purchaseSum;
        public string dailyDay = "", rankRewardDay = "", adsDay = "", purchaseMonth = "";
        public HashSet<int> chars = new HashSet<int> { 1 }, items = new HashSet<int>();
        public HashSet<string> unlocked = new HashSet<string> { "1/1" };                 // stage mode "chapter/stage"
        public Dictionary<string, int> best = new Dictionary<string, int>();             // "type/chapter/stage" -> high score
        public Dictionary<string, int> plays = new Dictionary<string, int>();            // "type/chapter" -> games sent
        public HashSet<string> bills = new HashSet<string>();
    }

    readonly ServerCharts m_charts;
    readonly List<User> m_users = new List<User>();
    HttpListener m_listener;
    public Random random = new Random();

    public GameServer(string _chartFolder = null)
    {
        m_charts = new ServerCharts(_chartFolder);
    }

    public static void Main(string[] _args)
    {
        int port = DEFAULT_PORT;
        string charts = null;
        for (int i = 0; i < _args.Length; i++)
        {
            if (_args[i] == "--charts") charts = _args[++i];
            else port = int.Parse(_args[i]);
        }
        new GameServer(charts).Start(port);
        Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/ (state in memory; Ctrl+C stops it)");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start(int _port)
    {
        m_listener = new HttpListener();
        m_listener.Prefixes.Add("http://127.0.0.1:" + _port + "/");
        m_listener.Start();
        HttpListener listener = m_listener;
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        m_listener?.Close();
        m_listener = null;
    }

    void Serve(HttpListenerContext _ctx)
    {
        byte[] answer = null;
        try
        {
            if (_ctx.Request.HttpMethod == "GET")
            {
                if (_ctx.Request.Url.AbsolutePath.StartsWith("/files-domi/")) answer = new byte[16];
                else _ctx.Response.StatusCode = 404;
            }
            else
            {
                string body = new StreamReader(_ctx.Request.InputStream, Encoding.UTF8).ReadToEnd().Trim();
                if (!body.StartsWith("{")) body = WebUtility.UrlDecode(body);
                answer = JsonSerializer.SerializeToUtf8Bytes(Answer(body, _ctx.Request.HttpMethod == "PUT"));
                _ctx.Response.ContentType = "application/json; charset=utf-8";
            }
            if (answer != null) _ctx.Response.OutputStream.Write(answer, 0, answer.Length);
            _ctx.Response.Close();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("game server stand-in: " + e.Message);
            try { _ctx.Response.Abort(); } catch (Exception) { }
        }
    }

    /// <summary>The reply to one request body: always one JSON object with "result" and every list field.</summary>
    Dictionary<string, object> Answer(string _body, bool _mpay)
    {
        var r = new Dictionary<string, object> { ["cmd"] = "", ["result"] = "0", ["message"] = "" };
        foreach (string list in new[] { "list", "list_user_chapter", "rank_list", "reward_list" })
            r[list] = new List<Dictionary<string, string>>();
        try
        {
            var q = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(_body)
                .ToDictionary(p => p.Key, p => p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.ToString());
            r["cmd"] = Get(q, "cmd");
            lock (m_users) r["result"] = _mpay ? MPay(r) : Command(q, r);
        }
        catch (Exception e)
        {
            r["result"] = "0";
            r["message"] = "bad request: " + e.Message;
        }
        return r;
    }

    static string Get(Dictionary<string, string> _q, string _key)
    {
        string v;
        return _q.TryGetValue(_key, out v) && v != null ? v.Trim() : "";
    }

    string Today { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

    /// <summary>M.Pay stand-in: nobody has a wallet account here, so every request answers "not subscribed".</summary>
    static string MPay(Dictionary<string, object> r)
    {
        r["message"] = "not subscribed";
        r["pay_account"] = r["mno"] = "";
        r["balance"] = r["market_price"] = r["before_market_price"] = "0";
        return "2";
    }

    string Command(Dictionary<string, string> q, Dictionary<string, object> r)
    {
        string cmd = Get(q, "cmd");
        if (cmd == "cmd001") return Login(q, r);
        User u = m_users.Find(x => x.code == Get(q, "user_code"));
        if (u == null)
        {
            r["message"] = "unknown user";
            return "0";
        }
        if (q.ContainsKey("login_key") && Get(q, "login_key") != u.loginKey)
        {
            r["message"] = "logged in on another device";
            return "9";
        }
        switch (cmd)
        {
            case "cmd002":
                string nick = Get(q, "nick_name");
                if (nick.Length == 0) { r["message"] = "empty nickname"; return "0"; }
                if (m_users.Any(x => x != u && x.nick == nick)) return "2";
                u.nick = nick;
                return "1";
            case "cmd003":
                u.token = Get(q, "token_id");
                r["user_code"] = u.code;
                return "1";
            case "cmd004": return ChapterInfo(u, Get(q, "type"), r);
            case "cmd005":
                r["list"] = u.chars.OrderBy(c => c).Select(c => Row("char_code", c)).ToList();
                return "1";
            case "cmd006":
                r["list"] = u.items.OrderBy(c => c).Select(c => Row("item_code", c)).ToList();
                return "1";
            case "cmd007": return "1";
            case "cmd009": return BuyJem(u, q, r);
            case "cmd010": return BuyCharacter(u, q, r);
            case "cmd012": return Gacha(u, r);
            case "cmd013": return BuyStage(u, int.Parse(Get(q, "chapter_code")), int.Parse(Get(q, "stage_num")), r);
            case "cmd014":
            case "cmd015":
                if (u.adsDay != Today) { u.adsDay = Today; u.adsCount = 0; }
                if (u.adsCount >= ADS_DAY_LIMIT) return cmd == "cmd014" ? "3" : "2";
                if (cmd == "cmd014") return "1";
                u.adsCount++;
                u.gem += ADS_REWARD;
                r["reward"] = ADS_REWARD.ToString();
                return "1";
            case "cmd016": return PurchasedThisMonth(u) + Digits(Get(q, "price")) > PURCHASE_MONTH_LIMIT ? "2" : "1";
            case "cmd201": return GameResult(u, q);
            case "cmd202": return RankList(u, q, r);
            case "cmd203": return RankRewardCheck(u, r);
            case "cmd204": return RankRewardGain(u, r);
            case "cmd205":
            case "cmd206": return DailyReward(u, cmd == "cmd206", r);
            case "cmd207":
                u.push = Get(q, "push") == "1" ? "1" : "0";
                return "1";
            case "cmd210":
                u.gold += CHEAT_GOLD;
                u.gem += CHEAT_GEM;
                r["gold"] = u.gold.ToString();
                r["gem"] = u.gem.ToString();
                return "1";
            case "cmd211": return PlayCount(u, Get(q, "type"), r);
        }
        r["message"] = "unknown command " + cmd;
        return "0";
    }

    static Dictionary<string, string> Row(params object[] _pairs)
    {
        var row = new Dictionary<string, string>();
        for (int i = 0; i < _pairs.Length; i += 2) row[(string)_pairs[i]] = _pairs[i + 1].ToString();
        return row;
    }

    static int Digits(string _s)
    {
        string d = new string(_s.Where(char.IsDigit).ToArray());
        return d.Length == 0 ? 0 : int.Parse(d);
    }

    /// <summary>cmd001: the account of this sns key ("2"), or a new one ("1"); each login issues a new login key.</summary>
    string Login(Dictionary<string, string> q, Dictionary<string, object> r)
    {
        string kind = Get(q, "sns_kind"), key = Get(q, "sns_key");
        if (key.Length == 0) { r["message"] = "no sns key"; return "0"; }
        User u = m_users.Find(x => x.snsKind == kind && x.snsKey == key);
        string result = u == null ? "1" : "2";
        if (u == null)
        {
            u = new User { code = (1001 + m_users.Count).ToString(), snsKind = kind, snsKey = key };
            m_users.Add(u);
        }
        string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        using (MD5 md5 = MD5.Create())
            u.loginKey = Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(time + u.code + kind + key + ++u.logins)));
        r["user_code"] = u.code;
        r["nick_name"] = u.nick;
        r["gold"] = u.gold.ToString();
        r["gem"] = u.gem.ToString();
        r["push"] = u.push;
        r["character"] = u.charCode;
        r["login_key"] = u.loginKey;
        r["time"] = time;
        r["shop_flag"] = "1";
        r["is_update"] = r["is_manage"] = "0";
        return result;
    }

    /// <summary>cmd004: the unlocked stages of stage mode ("1"), or every user map of Chart_UserMap ("2"), with high scores.</summary>
    string ChapterInfo(User u, string _type, Dictionary<string, object> r)
    {
        IEnumerable<string[]> stages;
        if (_type == "1") stages = u.unlocked.Select(s => (s + "/").Split('/'));
        else if (_type == "2") stages = m_charts.userMap.Select(m => new[] { m["chapter"], m["stage"], m["name"] });
        else { r["message"] = "unknown mode " + _type; return "0"; }
        r["list_user_chapter"] = stages.Select(s =>
        {
            int high;
            u.best.TryGetValue(_type + "/" + s[0] + "/" + s[1], out high);
            return Row("chapter_code", s[0], "stage", s[1], "name", s[2], "name_en", s[2], "value", 0, "high_score", high, "score", high);
        }).ToList();
        return "1";
    }

    /// <summary>cmd009: the receipt of a gem pack of Chart_Shop_Jem (its market_id), each bill once.</summary>
    string BuyJem(User u, Dictionary<string, string> q, Dictionary<string, object> r)
    {
        var pack = m_charts.shopJem.Find(p => p["market_id"] == Get(q, "purchase_code"));
        string bill = Get(q, "bill_number");
        if (pack == null || bill.Length == 0 || u.bills.Contains(bill)) { r["message"] = "invalid receipt"; return "0"; }
        u.bills.Add(bill);
        u.gem += ServerCharts.Int(pack, "jem");
        u.purchaseSum = PurchasedThisMonth(u) + ServerCharts.Int(pack, "price");
        return "1";
    }

    int PurchasedThisMonth(User u)
    {
        if (u.purchaseMonth != DateTime.Now.ToString("yyyy-MM")) { u.purchaseMonth = DateTime.Now.ToString("yyyy-MM"); u.purchaseSum = 0; }
        return u.purchaseSum;
    }

    /// <summary>cmd010: buy_type "1" pays the Chart_Character price in gems; "3" (M.Pay) always lacks: nobody is subscribed.</summary>
    string BuyCharacter(User u, Dictionary<string, string> q, Dictionary<string, object> r)
    {
        var ch = m_charts.character.Find(c => c["id"] == Get(q, "char_code"));
        if (ch == null || ch["shop_type"] != Get(q, "buy_type")) { r["message"] = "not sold so"; return "0"; }
        int id = ServerCharts.Int(ch, "id"), price = ServerCharts.Int(ch, "price");
        if (u.chars.Contains(id)) return "3";
        if (ch["shop_type"] != "1" || u.gem < price) return "2";
        u.gem -= price;
        u.chars.Add(id);
        return "1";
    }

    /// <summary>cmd012: one prize of Chart_Gacha for GACHA_PRICE gold; a character prize already owned is "3" and costs nothing.</summary>
    string Gacha(User u, Dictionary<string, object> r)
    {
        if (u.gold < GACHA_PRICE) return "2";
        var prize = m_charts.gacha[random.Next(m_charts.gacha.Count)];
        int id = ServerCharts.Int(prize, "id"), value = ServerCharts.Int(prize, "item_value");
        bool gold = prize["item_category"] == "Gold";
        r["item_code"] = id.ToString();
        r["type"] = gold ? "2" : "3";
        r["name"] = prize["name_id"];
        r["value"] = value.ToString();
        if (!gold && u.items.Contains(id)) return "3";
        u.gold -= GACHA_PRICE;
        if (gold) u.gold += value;
        else u.items.Add(id);
        return "1";
    }

    /// <summary>Open to the client: unlocked here, or one of chapter 1's stages the client opens itself (InvenChapter).</summary>
    bool IsOpen(User u, int _chapter, int _stage)
    {
        return u.unlocked.Contains(_chapter + "/" + _stage) || (_chapter == 1 && _stage <= TUTORIAL_STAGES + 1);
    }

    /// <summary>cmd013: a stage for STAGE_PRICE gold once the stage before it (InvenChapter.CanOpen) is open.</summary>
    string BuyStage(User u, int _chapter, int _stage, Dictionary<string, object> r)
    {
        if (_chapter < 1 || _stage < 1 || _stage > STAGES_PER_CHAPTER) { r["message"] = "no such stage"; return "0"; }
        if (u.unlocked.Contains(_chapter + "/" + _stage)) return "3";
        if (!(_stage == 1 ? IsOpen(u, _chapter - 1, STAGES_PER_CHAPTER) : IsOpen(u, _chapter, _stage - 1))) { r["message"] = "open the stage before"; return "0"; }
        if (u.gold < STAGE_PRICE) return "2";
        u.gold -= STAGE_PRICE;
        u.unlocked.Add(_chapter + "/" + _stage);
        return "1";
    }

    /// <summary>cmd201: the gold earned, the best score of the stage per mode, the play count; a played stage stays
    /// unlocked (as the client's UpdateScore does); clearing a tutorial stage opens the next one.</summary>
    string GameResult(User u, Dictionary<string, string> q)
    {
        string type = Get(q, "type");
        int chapter = int.Parse(Get(q, "chapter")), stage = int.Parse(Get(q, "stage")), score = int.Parse(Get(q, "score"));
        u.gold += Math.Max(0, int.Parse(Get(q, "gold")));
        string key = type + "/" + chapter + "/" + stage;
        int high;
        u.best[key] = u.best.TryGetValue(key, out high) ? Math.Max(high, score) : score;
        int n;
        u.plays.TryGetValue(type + "/" + chapter, out n);
        u.plays[type + "/" + chapter] = n + 1;
        if (Get(q, "char_code").Length > 0) u.charCode = Get(q, "char_code");
        if (type == "1")
        {
            u.unlocked.Add(chapter + "/" + stage);
            if (Get(q, "is_clear") == "true" && chapter == 1 && stage <= TUTORIAL_STAGES) u.unlocked.Add("1/" + (stage + 1));
        }
        return "1";
    }

    /// <summary>The ranking of a mode: each player who sent a result in it, by the sum of their best stage scores.</summary>
    List<KeyValuePair<User, int>> Ranking(string _type)
    {
        return m_users.Where(x => x.best.Keys.Any(k => k.StartsWith(_type + "/")))
            .Select(x => new KeyValuePair<User, int>(x, x.best.Where(b => b.Key.StartsWith(_type + "/")).Sum(b => b.Value)))
            .OrderByDescending(p => p.Value).ThenBy(p => int.Parse(p.Key.code)).ToList();
    }

    static int RankReward(int _rank)
    {
        return _rank == 1 ? 5000 : _rank == 2 ? 3000 : _rank == 3 ? 1000 : _rank == 4 ? 500 : _rank > 100 ? 50 : _rank > 0 ? 300 : 0;   // the table UiRankReward shows
    }

    /// <summary>cmd202: the top ten, then the caller's own row last (rank "0" without a result), as UiRank reads them.</summary>
    string RankList(User u, Dictionary<string, string> q, Dictionary<string, object> r)
    {
        var ranking = Ranking(Get(q, "type"));
        var list = ranking.Take(10).Select((p, i) => Row("rank", i + 1, "user_code", p.Key.code, "nick_name", p.Key.nick, "score", p.Value, "char_code", p.Key.charCode)).ToList();
        int mine = ranking.FindIndex(p => p.Key == u);
        list.Add(Row("rank", mine + 1, "user_code", u.code, "nick_name", u.nick, "score", mine < 0 ? 0 : ranking[mine].Value,
            "char_code", Get(q, "char_code").Length > 0 ? Get(q, "char_code") : u.charCode));
        r["rank_list"] = list;
        r["size"] = list.Count.ToString();
        return "1";
    }

    /// <summary>cmd203: the caller's rank and reward in each mode; "2" once today's rank reward is taken.</summary>
    string RankRewardCheck(User u, Dictionary<string, object> r)
    {
        r["reward_list"] = new[] { "1", "2" }.Select(type =>
        {
            var ranking = Ranking(type);
            int rank = ranking.FindIndex(p => p.Key == u) + 1;
            return Row("type", type, "rank", rank, "user_code", u.code, "score", rank > 0 ? ranking[rank - 1].Value : 0, "reward", RankReward(rank));
        }).ToList();
        return u.rankRewardDay == Today ? "2" : "1";
    }

    /// <summary>cmd204: the gold that cmd203 offers (the caller's ranks in both modes, under one Gain), once a day; "3" while
    /// neither mode has a rank of theirs.</summary>
    string RankRewardGain(User u, Dictionary<string, object> r)
    {
        if (u.rankRewardDay == Today) return "2";
        int reward = new[] { "1", "2" }.Sum(type => RankReward(Ranking(type).FindIndex(p => p.Key == u) + 1));
        if (reward == 0) return "3";
        u.rankRewardDay = Today;
        u.gold += reward;
        r["reward_gold"] = reward.ToString();
        r["reward_gem"] = "0";
        return "1";
    }

    /// <summary>cmd205 (check) / cmd206 (gain): the next attendance day of Chart_DailyReward, once a day, cycling.</summary>
    string DailyReward(User u, bool _gain, Dictionary<string, object> r)
    {
        if (u.dailyDay == Today) return "2";
        int count = u.dailyCount % m_charts.dailyReward.Count + 1;
        var day = m_charts.dailyReward.Find(d => d["day"] == count.ToString());
        bool gold = day["item_category"] == "Gold";
        int value = ServerCharts.Int(day, "item_value");
        r["count"] = count.ToString();
        r["reward_gold"] = (gold ? value : 0).ToString();
        r["reward_gem"] = (gold ? 0 : value).ToString();
        if (_gain)
        {
            u.dailyDay = Today;
            u.dailyCount++;
            if (gold) u.gold += value;
            else u.gem += value;
        }
        return "1";
    }

    /// <summary>cmd211: per chapter of the mode, how often every player sent a result (use_count), the caller's own count, the best score.</summary>
    string PlayCount(User u, string _type, Dictionary<string, object> r)
    {
        var chapters = m_users.SelectMany(x => x.plays.Keys).Where(k => k.StartsWith(_type + "/")).Distinct().OrderBy(k => k);
        r["list"] = chapters.Select(k =>
        {
            string chapter = k.Substring(_type.Length + 1);
            int mine;
            u.plays.TryGetValue(k, out mine);
            int high = m_users.SelectMany(x => x.best).Where(b => b.Key.StartsWith(k + "/")).Select(b => b.Value).DefaultIfEmpty(0).Max();
            return Row("chapter_code", chapter, "no", chapter, "use_count", m_users.Sum(x => x.plays.TryGetValue(k, out int c) ? c : 0), "count", mine, "high_score", high);
        }).ToList();
        r["size"] = ((List<Dictionary<string, string>>)r["list"]).Count.ToString();
        return "1";
    }
}
