/*
 * Checks the shared GlobalData: level rows read from its table, a fresh run after a lost one, and
 * the time-bonus text it creates. Each test begins with Play.Start, which destroys the previous
 * instance, so changes made here do not carry into the next test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GlobalDataTests
{
    [Fact]
    public void LevelDataComesFromTheTableAndTheLastRowServesPastItsEnd()
    {
        GlobalData data = Play.Start("Empty");

        // Level 1 has three mosquitoes and no boss, and level 2 brings the first boss. Asking for
        // level 49 returns the very same row object as level 4, so that last row serves every
        // higher level.
        CatchCharlieLevel first = data.GetCatchCharlieLevel(1);
        Assert.Equal(3, first._SpawnNum);
        Assert.Equal(0, first._BossSpawnNum);
        Assert.Equal(1, data.GetCatchCharlieLevel(2)._BossSpawnNum);
        Assert.Equal(6, data.GetCatchCharlieLevel(4)._SpawnNum);
        Assert.Same(data.GetCatchCharlieLevel(4), data.GetCatchCharlieLevel(49));
        Assert.Equal(3, data.mMyLife);
        Assert.Equal(40, data.mGatherMaxScore);

        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // German uses a comma as the decimal separator, so "1.2" read with the current culture
        // would not give 1.2. The old culture is put back in finally so that other tests are
        // unaffected.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            data = Play.Start("Empty");
            Assert.Equal(1.2f, data.GetCatchCharlieLevel(2)._MosSpeed);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void NewRunGivesBackTheLivesAndStartsAtStageOne()
    {
        GlobalData data = Play.Start("Empty");
        data.GetMissionFaildedUI();
        // The run is left as a lost one, with no lives, a score of 50 and four misses, before
        // InitGameData and LoadNextStage begin a new one.
        data.mMyLife = 0;
        data.TotalScore = 50;
        data.MissCount = 4;

        data.InitGameData();
        data.LoadNextStage();
        Play.Wait(0.1f);

        Assert.Equal("CatchCharlie", Host.SceneName);
        Assert.Equal(1, data.MySpeed);
        Assert.Equal(3, data.mMyLife);
        Assert.Equal(0, data.TotalScore + data.MissCount);
        Assert.Equal(3, Host.Objects.Count(o => o.name.StartsWith("Heart")));
        Assert.False(data.IsGameOver());

        // Once DestoryInstance drops the singleton, GetInstance builds a new one, again at speed
        // 1.
        GlobalData.DestoryInstance();
        Assert.NotSame(data, GlobalData.GetInstance());
        Assert.Equal(1, GlobalData.GetInstance().MySpeed);
    }

    [Fact]
    public void TimeBonusTextShowsWhiteWhereItIsTold()
    {
        GlobalData data = Play.Start("Empty");
        // The template is turned orange first, so a white clone shows that its colour is not
        // copied from the template.
        data.mTimeBounsScoreText.Color = new Color(1f, 0.8f, 0f, 1f);
        data.CreateTimeBounsText(new Vector3(-1300f, -200f, -5f), "+29");

        SpriteText text = Play.Get<SpriteText>("TimeScoreText(Clone)");
        Assert.Equal("+29", text.Text);
        Assert.Equal(Color.white, text.Color);
        Assert.Equal(-200f, text.transform.position.y);
    }
}
