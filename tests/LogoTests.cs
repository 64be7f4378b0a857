/*
 * Plays the Logo scene. A tap while the logo fades in is ignored; sign-in, the achievements view
 * and a bottom banner ad are asked for; and a tap once the logo is fully shown fades it out and
 * leads to Login.
 */
using Xunit;

public class LogoTests
{
    [Fact]
    public void LogoFadesInSignsInAsksForABannerAndATapOnceShownLeadsToLogin()
    {
        Play.Start("Logo");
        Play.Tap(UnityEngine.Vector3.zero);
        Play.Wait(3f);

        string said = Play.Output.ToString();
        Assert.Contains("PlayGames: Activate", said);
        Assert.Contains("Social: Authenticate", said);
        Assert.Contains("Social: ShowAchievementsUI", said);
        Assert.Contains("Ads: banner YOUR_AD_UNIT_ID SmartBanner at Bottom requested", said);
        UnityEngine.SpriteRenderer logo = Play.Get<UnityEngine.SpriteRenderer>("Logo");
        Assert.True(logo.color.a >= 1f, "fully shown, and the early tap did not start the fade-out");

        Play.Tap(UnityEngine.Vector3.zero);
        Play.Wait(1f);
        Assert.True(logo.color.a < 1f);
        Play.Wait(2f);
        Assert.Equal("Login", UnityEngine.Host.SceneName);
    }
}
