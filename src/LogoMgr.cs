/*
 * Runs the logo scene. The logo fades in at 0.35 alpha per second, and once it is opaque a
 * left-button or tap release starts a fade-out at the same rate, after which the Login scene
 * loads. Start also activates Google Play Games and signs in, opening the achievements UI in the
 * callback whatever the result, and requests a banner ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

using GoogleMobileAds.Api;

public class LogoMgr : MonoBehaviour
{
    public SpriteRenderer   mLogo;
    private Color           mLogoColor;
    private bool            loadScene = false;

    // Use this for initialization
    void Start()
    {
        GPGSSetting();
        mLogoColor = mLogo.color;
        AdsBannerSetting();
    }

    // Update is called once per frame
    void Update()
    {
        if (loadScene)
        {
            // A full fade from 1 to 0 takes about 1/0.35, close to 2.9 seconds.
            mLogoColor.a -= Time.deltaTime * 0.35f;
            mLogo.color = mLogoColor;

            if (mLogo.color.a <= 0.0f)
            {
                SceneManager.LoadScene("Login");
            }
        }
        else
        {
            if (mLogo.color.a < 1.0f)
            {
                mLogoColor.a += Time.deltaTime * 0.35f;
                mLogo.color = mLogoColor;
            }
            else
            {
                // Input is only read once the logo is fully opaque.
                if (Input.GetMouseButtonUp(0) && !loadScene)
                {
                    loadScene = true;
                }
            }
        }
    }

    // 하단 Adds 보여주기
    void AdsBannerSetting()
    {
		string appId = "YOUR_AD_UNIT_ID";
        BannerView bannerView = new BannerView(appId, AdSize.SmartBanner, AdPosition.Bottom);

        // Requests from the listed devices are marked as test devices, so they are served test
        // ads.
        AdRequest request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")         // My test device.
                .AddTestDevice("YOUR_TEST_DEVICE_ID")  // An example device ID
                .Build();
        bannerView.LoadAd(request);
    }

    void GPGSSetting()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        // The callback runs on both success and failure because the flag is never checked.
        Social.localUser.Authenticate((bool success) => {
            Social.ShowAchievementsUI();
        });
    }
}
