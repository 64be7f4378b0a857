/*
 * Plays the Guidance scene at the end of a run. It keeps the high score in PlayerPrefs and reports
 * it, with the achievements reached, through Social, and the back key there asks before quitting.
 * Reports are checked in the console text that Play.Start captures, because the Social stub only
 * prints them.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GuidanceTests
{
    [Fact]
    public void ANewHighScoreIsKeptAndReportedWithTheAchievementsItReaches()
    {
        // Deleting the prefs file leaves no earlier high score, so 120 counts as new.
        File.Delete("PlayerPrefs.txt");
        GlobalData data = Play.Start("Empty");
        data.TotalScore = 120;
        data.MissCount = 0;
        // Host.Start reloads the scene but keeps this GlobalData, so Guidance reads the score set
        // above.
        Host.Start("Guidance");
        Play.Wait(0.1f);

        Assert.Equal(120, PlayerPrefs.GetInt("HighScore"));
        string said = Play.Output.ToString();
        Assert.Contains("Social: ReportScore 120 YOUR_LEADERBOARD_ID", said);
        // 120 reaches the 100 achievement but not the 500 one, and no misses earns PERFECT_JOB.
        Assert.Contains("YOUR_ACHIEVEMENT_ID_BEGINNER", said);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_SCORE_100", said);
        Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_SCORE_500", said);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_PERFECT_JOB", said);

        data.TotalScore = 80;
        data.MissCount = 1;
        // The captured output is cleared, so the checks below see only the second visit, where 80
        // does not beat the kept 120.
        Play.Output.GetStringBuilder().Clear();
        Host.Start("Guidance");
        Play.Wait(0.1f);
        Assert.Equal(120, PlayerPrefs.GetInt("HighScore"));
        Assert.DoesNotContain("ReportScore", Play.Output.ToString());
        Assert.DoesNotContain("PERFECT_JOB", Play.Output.ToString());
    }

    [Fact]
    public void TheBackKeyOpensOneEndTheGameBoxNoClosesItAndYesQuits()
    {
        Play.Start("Guidance");
        Back();
        // A second back press opens no second box.
        Back();
        Assert.Single(Play.All("MessageBox(Clone)"));
        Assert.Equal("End the game?", Play.Get<SpriteText>("MessageBox(Clone)").Text);
        Assert.Empty(Play.All("OkButton"));

        // Play.Tap turns the button's world position into a screen point through the main camera.
        Play.Tap(GameObject.Find("NoButton").transform.position);
        Assert.Empty(Play.All("MessageBox(Clone)"));
        Assert.False(Application.quitRequested);

        Back();
        Play.Tap(GameObject.Find("YesButton").transform.position);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void AnOkBoxShowsOnlyOkAndClosesItself()
    {
        Play.Start("Guidance");
        MessageBoxMgr box = GlobalData.GetInstance().CreateMessageBox("Saved.", MessageBoxMgr.MSGBOX_TYPE.MSG_OK);
        Play.Wait(0.1f);
        Assert.Equal("Saved.", box.mMessageText.Text);
        Assert.Empty(Play.All("YesButton"));
        Assert.Empty(Play.All("NoButton"));

        Play.Tap(GameObject.Find("OkButton").transform.position);
        Assert.True(box == null);
        Assert.False(Application.quitRequested);
    }

    static void Back()
    {
        // Escape is held for a single 1/30 s frame.
        Input.SetKeyDown(KeyCode.Escape);
        Host.Frame(1f / 30f);
    }
}
