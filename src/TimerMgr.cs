using UnityEngine;

/// <summary>
/// The round's clock: the bar shows the time bonus still to be had, which CatchCharlieMgr pays as
/// mGatherMaxScore - time.
/// </summary>
public class TimerMgr : MonoBehaviour
{
    public UIProgressBar mTimerBar;
    public Sprite mClockIcon;

    public void InitTimer(float time)
    {
        SetTimerBarValue(time);
    }

    public void SetTimerBarValue(float time)
    {
        mTimerBar.Value = 1.0f - time / GlobalData.GetInstance().mGatherMaxScore;
    }

    public void PlayClockIcon()
    {
        mClockIcon.PlayAnim(0);
    }
}
