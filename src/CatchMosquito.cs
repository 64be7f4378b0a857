/*
 * Moves one mosquito each frame while it is alive: it picks a random point on screen, flies toward
 * it with a wobble, and on its chosen second swaps its own sprite for the blood-fed mosquito
 * object. Once killed, it fades out and destroys itself. Start reads the level for the current
 * speed from the shared GlobalData instance, and Update freezes everything and stops the buzz
 * while GlobalData reports a pause. The static flag is shared by every instance and is raised once
 * the blood-fed mosquito has been shown for 1.5 seconds. The Life setter uses mSprite, which is
 * only assigned in Start.
 */
using UnityEngine;

public class CatchMosquito : MonoBehaviour
{
    //==========================================
    //                Variable
    //==========================================
    private GlobalData mGlobalData = null;
    private CatchCharlieLevel mLevelData = null;
    private Sprite mSprite;
    private Vector3 mTargetPos;
    private float mMoveSpeed;               //모기 이동 속도 
    private int mSpawnTotalNum = 0;

    /// <summary>
    /// Used in Update as the per-second Lerp factor toward the target; at 0 the mosquito only
    /// wobbles and never closes in.
    /// </summary>
    public float MoveSpeed
    {
        get { return mMoveSpeed; }
        set { mMoveSpeed = value; }
    }

    private int mBloodChoice;               //피를 먹인 모기 선택 변수
    private float mBloodTime;               //피를 먹인 모기의 위치까지 가는 시간

    private bool mIsLife;

    public bool Life
    {
        get { return mIsLife; }

        // Any assignment, true or false, plays a death animation, picking 2 or 3 because the
        // integer Random.Range excludes its maximum, and moves the mosquito one unit along z;
        // Update takes the dead branch only once the value is false.
        set
        {
            Vector3 pos = transform.position;
            mIsLife = value;
            mSprite.PlayAnim(Random.Range(2, 4));       // 손에 죽울 때 애니메이션 실행
            pos.z++;
            transform.position = pos;                   // 손에 죽을 때의 위치 보정 
        }
    }

    private float mLifeTime;                            //모기 잡혔을 때 사라지는 시간
    private bool mIsChangeTargetPos;                    //모기의 타겟 포지션이 변경이 되었는지 안 되었는지를 체크 하는 변수
    private float mMoveTime;                            //모기 움직이는 시간 체크 변수 
    private AudioSource mAudioSource;

    public Transform mBloodMosquito;                    //피를 먹인 모기 
    public static bool mMosquitoState = false;                  //피를 먹인 모기가 화면 상단에  있는가 체크

    // Use this for initialization
    void Start()
    {
        mGlobalData = GlobalData.GetInstance();
        mLevelData = mGlobalData.GetCatchCharlieLevel(mGlobalData.mMySpeed);
        mSpawnTotalNum = mLevelData._SpawnNum;
        mSprite = GetComponent<Sprite>();
        mTargetPos = transform.position;
        mIsLife = true;

        mLifeTime = 1f;
        mIsChangeTargetPos = false;
        mMoveTime = 0.0f;
        // The result is 0 to N-1, and mosquito i turns blood-fed once mMoveTime passes i+1
        // seconds, e.g. N=3 and choice 1 gives 2 seconds; with N=0 the loop in Update never runs,
        // so nothing turns blood-fed.
        mBloodChoice = Random.Range(0, mSpawnTotalNum);
        mAudioSource = (AudioSource)GetComponent(typeof(AudioSource));
        mAudioSource.volume = mGlobalData.mAudioVoulme;
        mAudioSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // While paused, both movement and the fade-out timer stand still because the rest of
        // Update is skipped.
        if (mGlobalData.mPause) {
            MosquitoSound(false);
            return;
        } else {
            MosquitoSound(true);
        }


        if (mIsLife) //모기가 살아 있을 때
        {
            // On the 720x1024 logical screen this gives x in 100..620 and y in -774..-200, with y
            // negative because positions run downward from the top.
            if (!mIsChangeTargetPos) //목표 지점이 아직 변경되지 않았을 때 
            {
                //랜덤 포지션 구하기
                mTargetPos.x = Random.Range(100f, mGlobalData.mScreenSize.x - 100f);
                mTargetPos.y = Random.Range(-200f, -(mGlobalData.mScreenSize.y - 250f));
                mIsChangeTargetPos = true;

                if (mTargetPos.x >= transform.position.x)
                    mSprite.PlayAnim("right");
                else
                    mSprite.PlayAnim("left");
            }
            else // 목표 지점이 지정이 되었을 때 
            {
                Vector3 move = transform.position;

                mMoveTime += Time.deltaTime;

                // Only the iteration where i equals mBloodChoice can match, and it matches on
                // every frame after i+1 seconds, so mBloodTime keeps growing and wraps to 0 each
                // time it raises the shared flag.
                for (int i = 0; i < mSpawnTotalNum; i++) {
                    if (mMoveTime > i + 1 && mBloodChoice == i) {
                        mBloodTime += Time.deltaTime;
                        mBloodMosquito.gameObject.SetActive(true);
                        transform.GetComponent<Renderer>().enabled = false;
                        MosquitoSound(false);
                        if (mBloodTime >= 1.5f) {
                            mMosquitoState = true;
                            mBloodTime = 0.0f;
                        }
                    }

                }

                // While the blood-fed object is shown this mosquito stops moving entirely.
                if (!mBloodMosquito.gameObject.activeInHierarchy) {
                    // The cosine and sine terms add up to 5 units per frame with a period of about
                    // 0.63 s, with sign chosen by which side the target lies on, before the Lerp
                    // pulls toward the target.
                    if (mTargetPos.x < move.x)
                        move.x += Mathf.Cos(mMoveTime * 10f) * 5f;
                    else
                        move.x -= Mathf.Cos(mMoveTime * 10f) * 5f;

                    if (mTargetPos.y < move.y)
                        move.y -= Mathf.Sin(mMoveTime * 10f) * 5f;
                    else
                        move.y += Mathf.Sin(mMoveTime * 10f) * 5f;

                    //이동시킨다.
                    move.x = Mathf.Lerp(move.x, mTargetPos.x, mMoveSpeed * Time.deltaTime);
                    move.y = Mathf.Lerp(move.y, mTargetPos.y, mMoveSpeed * Time.deltaTime);

                    //위치 삽입
                    transform.position = move;

                    //목표지점에 도착하였을 때 
                    if (Vector3.Distance(move, mTargetPos) <= 50f) {
                        // Within 50 units the target counts as reached, and the next frame picks a
                        // new one and a new facing animation.
                        mIsChangeTargetPos = false;
                    }
                }
            }
        }
        else//모기가 죽었을 때 
        {
            // Alpha drops by 1 per second while mLifeTime counts down from 1, so the sprite is
            // nearly transparent when the object is destroyed about a second later.
            mBloodMosquito.gameObject.SetActive(false);
            transform.GetComponent<Renderer>().enabled = true;

            Color color = mSprite.Color;

            mLifeTime -= Time.deltaTime;
            color.a -= Time.deltaTime;
            mSprite.Color = color;

            if (mLifeTime <= 0)
                Destroy(gameObject);
        }
    }

    /// <summary>
    /// Play and Stop are only called on a change of state, so calling this every frame does not
    /// restart the clip.
    /// </summary>
    public void MosquitoSound(bool play)
    {
        if (play && !mAudioSource.isPlaying) {
            mAudioSource.Play();
        }
        else if(!play && mAudioSource.isPlaying) {
            mAudioSource.Stop();
        }
    }


}
