/*
 * Checks the chart tables through the game's own loaders: texts change only when Chart_Lng.Ready
 * runs again after the language changes, each listed language gives every Msg property and every
 * character and gacha text id a real text, and setting and judge values arrive as the play code
 * reads them.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The data tables (Resources/Chart/*.txt) as the game's own code reads them.
public class ChartTests
{
    [Fact]
    public void TextsFollowTheLanguageAfterReadyAndEveryIdHasATextInEveryLanguage()
    {
        Chart_Manager.IntilizeCommon();
        SystemLanguage before = LocalLanguage.currentLanguage;
        try
        {
            LocalLanguage.currentLanguage = SystemLanguage.Korean;
            Chart_Lng.Ready();
            Assert.Equal("알림", Msg.Notice);
            LocalLanguage.currentLanguage = SystemLanguage.English;
            // Setting the language alone keeps the old text until Ready reloads it.
            Assert.Equal("알림", Msg.Notice);
            Chart_Lng.Ready();
            Assert.Equal("Notice", Msg.Notice);
            Assert.Equal("Unlock stage 2-3 with gold?", string.Format(Msg.ASK_BUY_STAGE, 2, 3));
            Assert.Equal("Llama", Chart_Lng.Get(Chart_Character.dicData[Chart_Character.START_ID].name_id));

            foreach (SystemLanguage language in new[] { SystemLanguage.Korean, SystemLanguage.English, SystemLanguage.Indonesian,
                SystemLanguage.Thai, SystemLanguage.Vietnamese, SystemLanguage.Japanese, SystemLanguage.Chinese })
            {
                LocalLanguage.currentLanguage = language;
                Chart_Lng.Ready();
                foreach (PropertyInfo p in typeof(Msg).GetProperties(BindingFlags.Public | BindingFlags.Static))
                {
                    string text = (string)p.GetValue(null);
                    // A blank text, or one that parses as a number, counts as missing.
                    Assert.False(text.Trim().Length == 0 || int.TryParse(text, out _), language + " " + p.Name);
                }
                foreach (var c in Chart_Character.dicData.Values)
                    Assert.NotEqual(c.desc_id.ToString(), Chart_Lng.Get(c.desc_id));
                foreach (var g in Chart_Gacha.dicData.Values)
                    Assert.NotEqual(g.name_id.ToString(), Chart_Lng.Get(g.name_id));
            }
        }
        finally
        {
            // Restored in finally so a failed assert cannot leave later tests in another language.
            LocalLanguage.currentLanguage = before;
            Chart_Lng.Ready();
        }
    }

    [Fact]
    public void SettingAndJudgeValuesReachThePlayAsTheCodeReadsThem()
    {
        // Zeroing first proves the 100 comes from the chart; the second call checks a repeated
        // load still gives it.
        GameSetting.LIFE_ENERGY_MAX = 0;
        Chart_Manager.IntilizeCommon();
        Chart_Manager.IntilizeCommon();
        Assert.Equal(100f, GameSetting.LIFE_ENERGY_MAX);
        Assert.True(Chart_Setting.GetFloat("time_to_life_hard") < Chart_Setting.GetFloat("time_to_life_easy"), "life drains faster on hard");
        Assert.True(Chart_Setting.GetFloat("time_to_life_easy") < 0);
        Assert.Equal(2, Chart_Judge.JudgeToHeart(HitJudgeType.Perfect, Difficulty.Normal));
        Assert.Equal(-10, Chart_Judge.JudgeToHeart(HitJudgeType.Miss, Difficulty.Hard));
        Assert.True(Chart_Judge.JudgeToHeart(HitJudgeType.Bad, Difficulty.Easy) > Chart_Judge.JudgeToHeart(HitJudgeType.Bad, Difficulty.Hard));
    }
}
