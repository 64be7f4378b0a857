/*
 * Runs the closing scene after a full run. On start it saves a new best score in PlayerPrefs,
 * reports it to the leaderboard, and reports achievements through Unity's Social API based on
 * total score and misses. Each frame it opens a yes/no box on Escape or a right-button release,
 * then polls that box to either quit or close it. The results of the Social callbacks are ignored.
 */
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GuidanceManager : MonoBehaviour {
    private GlobalData mGlobalData;
    private MessageBoxMgr mMessageBox;

    // Use this for initialization
    void Start () {
        mGlobalData = GlobalData.GetInstance();
        mMessageBox = null;
        HighScoreCheck();
        AchievementCheck();
    }
	
	// Update is called once per frame
	void Update () {
        BackButtonCheck();
        MessageBoxCheck();
    }

    void HighScoreCheck()
    {
        // GetInt returns 0 for a missing key, so the first positive total is always stored.
        if (PlayerPrefs.GetInt("HighScore") < mGlobalData.TotalScore)
        {
            PlayerPrefs.SetInt("HighScore", mGlobalData.TotalScore);
            // The value read back is the total just stored, so the leaderboard gets the same
            // number.
            Social.ReportScore(PlayerPrefs.GetInt("HighScore"), "YOUR_LEADERBOARD_ID", (bool success) =>
             {
            });
        }
    }

    // 업적 체크
    void AchievementCheck()
    {
        // The beginner achievement is reported every time this scene starts.
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_BEGINNER", 100.0f, (bool success) =>
        {
        });

        // The thresholds add up, e.g. a total of 600 reports both the 100 and the 500
        // achievements.
        if (mGlobalData.TotalScore >= 100)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SCORE_100", 100.0f, (bool success) =>
            {
            });
        }
        if (mGlobalData.TotalScore >= 500)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SCORE_500", 100.0f, (bool success) =>
            {
            });
        }
        if (mGlobalData.TotalScore >= 1000)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SCORE_1000", 100.0f, (bool success) =>
            {
            });
        }

        // A run finished without a single miss earns the perfect job.
        if (mGlobalData.MissCount == 0)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_PERFECT_JOB", 100.0f, (bool success) =>
            {
                
            });
        }
    }

    void BackButtonCheck()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonUp(1))
        {
            // The null check keeps a second box from opening while one is still on screen.
            if (mMessageBox == null)
            {
                mMessageBox = mGlobalData.CreateMessageBox("End the game?", MessageBoxMgr.MSGBOX_TYPE.MSG_YESNO);
            }
        }
    }

    void MessageBoxCheck()
    {
        if (mMessageBox != null)
        {
            // The box stays BTN_NONE until one of its buttons is tapped; No destroys it and clears
            // the reference so Back can open a new one.
            if (mMessageBox.PUSH_STATE == MessageBoxMgr.BUTTONSTATE.BTN_YES)
            {
                mMessageBox.MessageboxDestroy();
                mMessageBox = null;
                Application.Quit();
            }
            else if (mMessageBox.PUSH_STATE == MessageBoxMgr.BUTTONSTATE.BTN_NO)
            {
                mMessageBox.MessageboxDestroy();
                mMessageBox = null;
            }
        }
    }
}
