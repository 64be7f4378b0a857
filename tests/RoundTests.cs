/*
 * Plays whole rounds of the CatchCharlie scene: the intro, Ready and Go, catching mosquitoes and
 * bosses by tapping them, misses, failure, clearing and pausing. Play.Start's second argument is
 * the stage speed: speed 1 shows the intro, while speed 2 skips it and brings a boss. Play.ToPlay
 * taps the intro away and waits for Go; tests then tap the world positions of live mosquitoes,
 * three frames a tap, and read score, combo and lives from the returned GlobalData.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void IntroHoldsTheRoundUntilATapThenSlidesUp()
    {
        Play.Start("CatchCharlie");
        // Stage 1 waits on its intro: after 3 s there is still no Ready, and the info box stands
        // at y -302.
        Play.Wait(3f);
        Assert.Empty(Play.All("UI_Ready(Clone)"));
        Assert.Equal(-302f, Play.All("InfoBox")[0].transform.position.y);

        Play.Tap(new Vector3(360f, -300f, 0f));
        Play.Wait(0.5f);
        Assert.Null(GameObject.Find("MiniGameTitle"));
        Assert.Single(Play.All("UI_Ready(Clone)"));
    }

    [Fact]
    public void IntroIsInKoreanOnKoreanDevicesAndSkippedPastStageOne()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
        // The stub's Application.systemLanguage reports Korean when the UI culture is ko, so the
        // Korean info box is built instead of the English one.
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("ko-KR");
        try
        {
            Play.Start("CatchCharlie");
            Assert.Single(Play.All("InfoBoxKorean"));
            Assert.Empty(Play.All("InfoBox"));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentUICulture = culture;
        }

        // At speed 2 there is no title, and Go follows within about 2 s.
        Play.Start("CatchCharlie", 2);
        Play.Wait(0.1f);
        Assert.Null(GameObject.Find("MiniGameTitle"));
        Play.Wait(2f);
        Assert.Single(Play.All("UI_Go(Clone)"));
    }

    [Fact]
    public void ReadyThenGoThenTheLevelsMosquitoesAndBossesWithTheClockAndMusic()
    {
        Play.Start("CatchCharlie", 2);
        Play.Wait(1.6f);
        Assert.Single(Play.All("UI_Ready(Clone)"));
        Assert.Empty(Play.All("UI_Go(Clone)"));
        // At 1.6 s Ready is shown without Go, and the timer bar is expected at 0.75.
        Assert.Equal(0.75f, Play.Get<UIProgressBar>("TimerBar").Value, 3);

        Play.Wait(0.5f);
        Assert.Single(Play.All("UI_Go(Clone)"));
        // Level 2 gives four mosquitoes at _MosSpeed 1.2 and one boss at speed 1, and the music is
        // playing once Go shows.
        Assert.Equal(4, Play.Mosquitoes().Length);
        Assert.All(Play.Mosquitoes(), m => Assert.Equal(1.2f, m.MoveSpeed));
        GameObject boss = Assert.Single(Play.All("BossMosquito(Clone)"));
        Assert.Equal(1f, boss.GetComponent<BossCatchMosquito>().MoveSpeed);
        Assert.True(Play.Get<AudioSource>("SoundManager").isPlaying);

        Play.Wait(0.3f);
        Assert.True(Play.Get<UIProgressBar>("TimerBar").Value < 0.745f);
    }

    [Fact]
    public void ACaughtMosquitoScoresTwoDiesAndFadesAndIsNotCaughtTwice()
    {
        GlobalData data = Play.Start("CatchCharlie");
        Play.ToPlay();
        CatchMosquito mos = Play.Mosquitoes()[0];
        // The others are switched off so that this one is the only mosquito left in play for the
        // taps.
        foreach (CatchMosquito other in Play.Mosquitoes().Skip(1)) other.gameObject.SetActive(false);

        Play.Tap(mos.transform.position);
        Assert.Equal(2, data.TotalScore);
        Assert.Equal("2", Play.Get<SpriteText>("ScoreText").Text);
        Assert.Contains(mos.GetComponent<Sprite>().CurAnimIndex, new[] { 2, 3 });
        Assert.Equal("Balloon", Play.Get<AudioSource>("SoundManager").lastOneShot.name);

        // Tapping the dying mosquito again neither scores nor counts a miss, and it fades and is
        // gone within 1 s.
        Play.Tap(mos.transform.position);
        Assert.Equal(2, data.TotalScore);
        Assert.Equal(0, data.MissCount);
        Assert.True(mos.GetComponent<Sprite>().Color.a < 1f);
        Play.Wait(1f);
        Assert.True(mos == null);
    }

    [Fact]
    public void ABossLosesOneHpATapAndPaysFourAtZero()
    {
        GlobalData data = Play.Start("CatchCharlie", 2);
        Play.ToPlay();
        BossCatchMosquito boss = Play.All("BossMosquito(Clone)")[0].GetComponent<BossCatchMosquito>();

        Play.Tap(boss.transform.position);
        // The boss starts with three HP: one tap leaves 2 and the bar at 2/3, and the third tap
        // kills it for a NowScore of 4.
        Assert.Equal(2, boss.MosquitoHpNum);
        Assert.Equal(2f / 3f, boss.mBossHpBar.Value, 3);
        Assert.True(boss.Life);
        Play.Tap(boss.transform.position);
        Play.Tap(boss.transform.position);
        Assert.False(boss.Life);
        Assert.Equal(4, data.NowScore);
        Play.Wait(1f);
        Assert.True(boss == null);
    }

    [Fact]
    public void FromAComboOfTenAMosquitoPaysThreeAndABossSix()
    {
        GlobalData data = Play.Start("CatchCharlie", 2);
        Play.ToPlay();
        data.mComboNum = 10;
        BossCatchMosquito boss = Play.All("BossMosquito(Clone)")[0].GetComponent<BossCatchMosquito>();
        boss.gameObject.SetActive(false);
        Play.Tap(Play.Mosquitoes()[0].transform.position);
        // At combo 10 a mosquito pays 3 instead of 2, and the boss then adds 6 instead of 4,
        // making 9.
        Assert.Equal(new[] { 3, 3 }, new[] { data.NowScore, data.TotalScore });

        boss.gameObject.SetActive(true);
        while (boss.MosquitoHpNum > 0) Play.Tap(boss.transform.position);
        Assert.Equal(new[] { 9, 9 }, new[] { data.NowScore, data.TotalScore });
    }

    [Fact]
    public void EachCatchRaisesTheComboShownFromTwoAndFillsTheFeverBar()
    {
        GlobalData data = Play.Start("CatchCharlie");
        Play.ToPlay();
        Play.Tap(Play.Mosquitoes()[0].transform.position);
        // The first catch shows no combo text but fills the fever bar by 0.1; the second shows
        // COMBOx2 and brings the bar to 0.2.
        Assert.Empty(Play.All("ComboGroup(Clone)"));
        Assert.Equal(0.1f, Play.Get<UIProgressBar>("FeverBar").Value, 3);

        Play.Tap(Play.Mosquitoes()[0].transform.position);
        Assert.Equal(2, data.mComboNum);
        Assert.Equal("COMBOx2", Play.Get<SpriteText>("ComboGroup(Clone)").Text);
        Assert.Equal(0.2f, Play.Get<UIProgressBar>("FeverBar").Value, 3);
    }

    [Fact]
    public void AMissCostsAPointNeverBelowZeroResetsTheComboAndLeavesAScratch()
    {
        GlobalData data = Play.Start("CatchCharlie");
        Play.ToPlay();
        Vector3 empty = new Vector3(40f, -1060f, 0f);
        Play.Tap(empty);
        // With nothing scored yet, the miss leaves the total at 0 rather than -1.
        Assert.Equal(0, data.TotalScore);
        Assert.Equal("1", Play.Get<SpriteText>("MissCountText").Text);
        Assert.NotEqual(0, Play.Get<Sprite>("EyeLeft").CurAnimIndex);
        Assert.Equal("CatchFail", Play.Get<AudioSource>("SoundManager").lastOneShot.name);
        Assert.Single(Play.All("CatchScratch(Clone)"));

        Play.Tap(Play.Mosquitoes()[0].transform.position);
        Play.Tap(Play.Mosquitoes()[0].transform.position);
        Play.Tap(empty);
        // Two catches make 4, and the miss takes one point back to 3 and resets the combo.
        Assert.Equal(3, data.TotalScore);
        Assert.Equal(0, data.mComboNum);
        Play.Tap(empty);
        Assert.Equal(2, Play.All("CatchScratch(Clone)").Length);
        Play.Wait(1f);
        Assert.Equal(0, Play.Get<Sprite>("EyeLeft").CurAnimIndex);
    }

    [Fact]
    public void AMosquitoLeftAloneTurnsIntoTheBloodMosquitoAndTheRoundFails()
    {
        GlobalData data = Play.Start("CatchCharlie");
        Play.ToPlay();
        // A mosquito left untouched becomes the BloodMosquito within 3.5 s, and the failure banner
        // comes only after that, within 3 s more.
        Assert.True(Play.Until(() => Play.All("BloodMosquito").Length > 0, 3.5f));
        Assert.Empty(Play.All("UI_MissionFailed(Clone)"));

        Assert.True(Play.Until(() => Play.All("UI_MissionFailed(Clone)").Length > 0, 3f));
        Assert.Equal("Lose", Play.Get<AudioSource>("SoundManager").lastOneShot.name);
        // The failure costs one of the three lives and removes Heart2.
        Assert.Equal(2, data.mMyLife);
        Assert.Null(GameObject.Find("Heart2"));
    }

    [Fact]
    public void AClearedRoundPaysTheTimeBonusShowsABannerAndLoadsTheNextStage()
    {
        GlobalData data = Play.Start("CatchCharlie");
        Play.ToPlay();
        Play.CatchAll();
        // Stage 1 has three mosquitoes at 2 points each, so everything above 6 is the time bonus,
        // expected between 25 and 30.
        int bonus = data.NowScore - 6;
        Assert.InRange(bonus, 25, 30);
        Assert.Equal(data.TotalScore, data.NowScore);
        Play.Wait(0.5f);
        Assert.Equal("" + data.TotalScore, Play.Get<SpriteText>("ScoreText").Text);

        Play.Wait(1f);
        Assert.Single(Play.All("UI_MissionSucces02(Clone)"));
        Assert.Equal("Win", Play.Get<AudioSource>("SoundManager").lastOneShot.name);
        Play.Wait(2.5f);
        // After 2.5 s more the next stage has loaded: speed 2, with NowScore back at 0.
        Assert.Equal(2, data.MySpeed);
        Assert.Equal(0, data.NowScore);
        Assert.Single(Play.All("CatchCharlieMgr"));
    }

    [Theory]
    [InlineData(50, "UI_MissionSucces03(Clone)")]
    [InlineData(40, "UI_MissionSucces02(Clone)")]
    [InlineData(30, "UI_MissionSucces01(Clone)")]
    [InlineData(20, "UI_MissionSucces00(Clone)")]
    public void TheSuccessBannerIsTieredByTheStagesScore(int gatherMaxScore, string banner)
    {
        GlobalData data = Play.Start("CatchCharlie");
        // The round's score stays about the same, so only mGatherMaxScore changes the tier, and a
        // higher setting gives a higher banner number.
        data.mGatherMaxScore = gatherMaxScore;
        Play.ToPlay();
        Play.CatchAll();
        Play.Wait(1.5f);
        Assert.Single(Play.All(banner));
    }

    [Fact]
    public void AFailedRoundCostsALifeAndTheGameIsOverOnlyWhenNoneIsLeft()
    {
        GlobalData data = Play.Start("CatchCharlie", 3);
        data.mMyLife = 2;
        Play.ToPlay();
        CatchMosquito.mMosquitoState = true;
        Play.Wait(0.2f);
        Assert.True(Play.Get<SimpleSprite>("Heart1").width > 40f);
        Play.Wait(4f);
        // The failed round still moves on, from speed 3 to 4, with one heart left; failing again
        // on that last life loads TotalScore.
        Assert.Equal(4, data.MySpeed);
        Assert.Equal(1, Host.Objects.Count(o => o.name.StartsWith("Heart")));

        Play.ToPlay();
        CatchMosquito.mMosquitoState = true;
        Play.Wait(4.5f);
        Assert.Equal("TotalScore", Host.SceneName);
    }

    [Fact]
    public void FromSpeedFiftyTheShineShowsThenGuidanceLoads()
    {
        GlobalData data = Play.Start("CatchCharlie", 50);
        // Level 50 returns the shared last row, so this takes the boss out of this round.
        data.GetCatchCharlieLevel(50)._BossSpawnNum = 0;
        Play.ToPlay();
        Play.CatchAll();
        Play.Wait(3.5f);
        // A cleared round at speed 50 shows FeverShine while still in CatchCharlie, then loads
        // Guidance, by which time the SoundManager instance is gone.
        Assert.Single(Play.All("FeverShine"));
        Assert.Equal("CatchCharlie", Host.SceneName);

        Play.Wait(1.5f);
        Assert.Equal("Guidance", Host.SceneName);
        Assert.True(SoundManager.GetInstance() == null);
    }

    [Fact]
    public void WhilePausedTheRoundAndItsMosquitoesStandStillAndTheBuzzStops()
    {
        GlobalData data = Play.Start("CatchCharlie", 2);
        Play.ToPlay();
        Play.Wait(0.2f);
        CatchMosquito mos = Play.Mosquitoes()[0];
        Vector3 before = mos.transform.position;
        float timer = Play.Get<UIProgressBar>("TimerBar").Value;

        // During 3 s of pause the mosquito and the timer bar stay put, the buzz stops and no
        // mosquito turns into the BloodMosquito; 0.1 s after unpausing it buzzes and moves again.
        data.mPause = true;
        Play.Wait(3f);
        Assert.Equal(before, mos.transform.position);
        Assert.Equal(timer, Play.Get<UIProgressBar>("TimerBar").Value);
        Assert.False(mos.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Play.All("BloodMosquito"));

        data.mPause = false;
        Play.Wait(0.1f);
        Assert.True(mos.GetComponent<AudioSource>().isPlaying);
        Assert.NotEqual(before, mos.transform.position);
    }
}
