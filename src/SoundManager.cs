using UnityEngine;

/// <summary>
/// The one "SoundManager" object, kept across scene loads: the background music on its AudioSource
/// and the one-shot clips. A copy that a later scene brings removes itself.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioClip mWinSound, mLoseSound, mBalloonSound, mCatchFailSound;
    private AudioSource mAudioSource;

    private static SoundManager instance = null;
    public static SoundManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        mAudioSource = (AudioSource)GetComponent(typeof(AudioSource));
        DontDestroyOnLoad(gameObject);
    }

    public void InGameBGMVolume(float volume, bool play)
    {
        mAudioSource.volume = volume;
        if (play)
            mAudioSource.Play();
        else
            mAudioSource.Stop();
    }

    public void OneShotWinSound(float volume)
    {
        mAudioSource.PlayOneShot(mWinSound, volume);
    }

    public void OneShotLoseSound(float volume)
    {
        mAudioSource.PlayOneShot(mLoseSound, volume);
    }

    public void OneShotBalloonSound(float volume)
    {
        mAudioSource.PlayOneShot(mBalloonSound, volume);
    }

    public void OneShotCatchFailSound(float volume)
    {
        mAudioSource.PlayOneShot(mCatchFailSound, volume);
    }
}
