/*
 * Runs one round of the mosquito-catching minigame as a state machine. Ready counts down and shows
 * the Ready and Go UI, Start spawns regular and boss mosquitoes, Play handles taps and the game
 * clock, End waits, and Result shows a success tier or failure before loading the next stage. Taps
 * are resolved by raycast. Hits lower the remaining count and add score and combo; misses cost a
 * point, reset the combo and leave a scratch mark. Score, misses and combo live in the shared
 * GlobalData.
 */
using UnityEngine;

public class CatchCharlieMgr : MonoBehaviour 
{
	private GlobalData mGlobalData;
	
	public CatchMosquito mMosquito;
	public BossCatchMosquito mBossMosquito;
	
	public Sprite[] mEye = new Sprite[2];
	public GameObject mScratch;
	
	public SpriteText mScoreText;
	public SpriteText mMissCountText;
	
	public LifeManager mLifeMgr;
	
	private float mGameTime;	
	public TimerMgr mTimerMgr;
	
	public UIProgressBar mFeverBar;
	public UIProgressBar mFeverEffectBar;
	public GameObject mFeverShine;
	public GameObject mFeverGaugeTwinkle;
	
	private float mFeverShineTime;
	private float mFeverEffectTime;
	
	private int mSpawnTotalNum;
	private int mBossSpawnTotalNum;
	private int mCurrentCatchCount;
	private int mScratchNum;
	
	public Sprite mMouth;
	private bool mIsEyeAnim;
	private float mEyeAnimTime;
	
	private INGAMESTATE mState; // Ingame State
	
	private GMARESUT mResut;
	
	private CatchCharlieLevel mLevelData;
	
	private GameObject mMissionResult;
	
	private float mReadyTime;
	
	private GameObject mGo;
	private GameObject mReady;
	
	private MiniGameTitleMgr mTitleMgr;
	
	private bool mScoreEffectCntCheck;
	private bool mScoreEffectSizeCheck;
	private int mScoreEffectText;
	
	// Use this for initialization
	void Start () 
	{
		mGlobalData = GlobalData.GetInstance();
		
		mLevelData = mGlobalData.GetCatchCharlieLevel(mGlobalData.mMySpeed);
				
		mGameTime = mLevelData._GameTime;
		
		mSpawnTotalNum = mLevelData._SpawnNum;
		mBossSpawnTotalNum = mLevelData._BossSpawnNum;
		// The round is won when this count of remaining mosquitoes, bosses included, reaches zero.
		mCurrentCatchCount = mLevelData._BossSpawnNum + mLevelData._SpawnNum;
		
		mReadyTime = GlobalData.GAME_READY_TIME;
		
		mState = INGAMESTATE.Ingame_Ready;        
			
		mResut = GMARESUT.Game_Succed;
		mIsEyeAnim = false;
		mEyeAnimTime = 1.0f;
		mScoreText.Text = "" + mGlobalData.TotalScore;
		mMissCountText.Text = "" + mGlobalData.MissCount;
		// Static flag shared with CatchMosquito, cleared here; CheckGameTime fails the round
		// whenever it becomes true.
		CatchMosquito.mMosquitoState = false;
		mTitleMgr = (MiniGameTitleMgr)GameObject.Find("MiniGameTitle").GetComponent(typeof(MiniGameTitleMgr));
		SoundManager.GetInstance().InGameBGMVolume(mGlobalData.mAudioVoulme, true);
		mScoreEffectCntCheck = false;
		mScoreEffectSizeCheck = false;
		ComboBarCheck();
	}
	
	// Update is called once per frame
	void Update () 
	{
        if(mGlobalData.mPause){ return; }

		ScoreEffect();

		if(mState == INGAMESTATE.Ingame_Ready)
		{
			// The timer is reinitialised on every Ready frame, and while the title overlay is
			// paused the countdown is held at 0.5 seconds.
			mTimerMgr.InitTimer(mLevelData._GameTime);
			
			if(mTitleMgr.GetPause())
			{
				mReadyTime = 0.5f;
				return;
			}
				
			if(( mReadyTime -= Time.deltaTime ) <= 0.0f)
			{
				mState = INGAMESTATE.Ingame_Start;
				mGo = mGlobalData.GetGoUI();
			}
			
			// The Ready UI is fetched once, when 0.5 seconds or less remain; Go appears when the
			// countdown expires.
			if(mReadyTime <= 0.5f && mReady == null)
			{
				mReady = mGlobalData.GetReadyUI();
			}
		}	
		else if(mState == INGAMESTATE.Ingame_Start)
		{
			CreateBossMosquito();
		
			CreateMosquito();

			mState = INGAMESTATE.Ingame_Play;
			
			mTimerMgr.PlayClockIcon();
		}
		else if(mState == INGAMESTATE.Ingame_Play)
		{
			// Input is read only while CheckGameTime has not ended the round this frame.
			if(CheckGameTime()){ InputTouch(); }
			
			if(mIsEyeAnim)
			{
				mEyeAnimTime -= Time.deltaTime;
				if(mEyeAnimTime <= 0.0f)
				{
					mIsEyeAnim = false;
					PlayEyeAnim(0);
				}				
			}						
		}
		else if(mState == INGAMESTATE.Ingame_End)
		{
			if(( mReadyTime -= Time.deltaTime ) <= 0.0f)
			{
				mState = INGAMESTATE.Ingame_Result;
				mReadyTime = GlobalData.GAME_RESULT_TIME;
				SoundManager.GetInstance().InGameBGMVolume(mGlobalData.mAudioVoulme * 0.5f, false);
				CatchMosquito.mMosquitoState = false;
			}			
		}
		else if(mState == INGAMESTATE.Ingame_Result)
		{			
			if(( mReadyTime -= Time.deltaTime ) <= 0.0f)
			{
				// After the result time, a MySpeed of 50 or more shows the fever shine for about
				// 1.5 more seconds before the next stage loads; mFeverShineTime starts at its
				// default of 0.
				if(mGlobalData.MySpeed >= 50 && mFeverShineTime <= 1.5f)
				{
					mFeverShineTime += Time.deltaTime;
					mFeverShine.SetActive(true);
					return;
				}
				else
				{
					mGlobalData.LoadNextStage();
				}
			}
			else
			{
				// The null check makes the result UI and its sound happen only once.
				if(mMissionResult == null)
				{
					if(mResut == GMARESUT.Game_Succed)
					{				
						// Success tiers by this stage's score: above 40, above 30, above 20,
						// otherwise the base tier, so a score of 35 gets the _02 UI.
						if(mGlobalData.NowScore > 40)
						{
							mMissionResult = mGlobalData.GetMissionSuccesUI_03();
						}
						else if(mGlobalData.NowScore > 30)
						{
							mMissionResult = mGlobalData.GetMissionSuccesUI_02();
						}
						else if(mGlobalData.NowScore > 20)
						{
							mMissionResult = mGlobalData.GetMissionSuccesUI_01();
						}
						else
						{
							mMissionResult = mGlobalData.GetMissionSuccesUI_00();
						}
						
						SoundManager.GetInstance().OneShotWinSound(mGlobalData.mAudioVoulme);
					}
					else
					{
						mMissionResult = mGlobalData.GetMissionFaildedUI();
						SoundManager.GetInstance().OneShotLoseSound(mGlobalData.mAudioVoulme);
					}
				}
			}
        }
		
		ComboEffect();
	}
	
	void OnDestroy()
	{
		mMissionResult = null;
		mGo = null;
		mEye = null;
		mReady = null;
		
		System.GC.Collect();
	}
	
	private void InputTouch()
	{
		// 반응속도를 위해 Cilck 대신 mouseButtonDwon으로
	    if(Input.GetMouseButtonDown(0))
	    {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			// The ray reaches 100 units. A hit with any other tag matches no case but still runs
			// the end checks below, while hitting nothing counts as a miss.
			if(Physics.Raycast(ray,out hit,100.0f))
			{				
				switch(hit.transform.tag)
				{
				case "BossMosquito": 
					BossCatchMosquito bossMos = (BossCatchMosquito)hit.collider.GetComponent(typeof(BossCatchMosquito));
					// Every boss hit removes one HP and adds to the combo. Only the hit that
					// leaves HP at zero or below while Life is still true scores and lowers the
					// remaining count.
					--bossMos.MosquitoHpNum;
					if(bossMos.MosquitoHpNum <= 0)
					{
						if(bossMos.Life == false)
						{
							return;
						}
						
						bossMos.Life = false;
						bossMos.MosquitoSound(false);
						
						// add Sound
						SoundManager.GetInstance().OneShotBalloonSound(mGlobalData.mAudioVoulme);
						
						--mCurrentCatchCount;
						
						// Score Bonus
						mGlobalData.NowScore += mGlobalData.mComboNum >= 10 ? 6 : 4;
						mGlobalData.TotalScore += mGlobalData.mComboNum >= 10 ? 6 : 4;
					}
					
					ComboEvent();
					break;
				case "Mosquito":
					CatchMosquito catchMos = (CatchMosquito)hit.collider.GetComponent(typeof(CatchMosquito));
					
					// A mosquito already caught returns early, so a second tap neither scores nor
					// refreshes the score text and bar.
					if(catchMos.Life == false)
					{
						return;
					}
					
					catchMos.Life = false;
					catchMos.MosquitoSound(false);
					
					
					// add Sound
					SoundManager.GetInstance().OneShotBalloonSound(mGlobalData.mAudioVoulme);
					
					--mCurrentCatchCount;
					
					// Score Bonus
					mGlobalData.NowScore += mGlobalData.mComboNum >= 10 ? 3 : 2;
					mGlobalData.TotalScore += mGlobalData.mComboNum >= 10 ? 3 : 2;
					
					ComboEvent();
					break;
				}
				
				if(mCurrentCatchCount <= 0)
				{
					mState = INGAMESTATE.Ingame_End;
					mResut = GMARESUT.Game_Succed;
					// Clearing every mosquito ends the round as a success after GAME_END_TIME and
					// adds the time bonus.
					mReadyTime = GlobalData.GAME_END_TIME;
					
					TimeScoreBouns();
				}
			}
			else
			{
				mIsEyeAnim = true;
				mEyeAnimTime = 1.0f;
				PlayEyeAnim(Random.Range(1,3));
				
				
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// The scratch is placed at the tap at z 15, with a random rotation about z.
				pos.z = 15.0f;
				Instantiate(mScratch,
							pos,
							new Quaternion(0.0f,0.0f,UnityEngine.Random.Range(0.0f,1.0f),1.0f));
				mScratchNum++;
				
				mGlobalData.MissCount++;
				mGlobalData.mComboNum = 0;
				
				// Each miss takes one point from both scores, never going below zero.
				mGlobalData.TotalScore -= mGlobalData.TotalScore > 0 ? 1 : 0;
				mGlobalData.NowScore -= mGlobalData.NowScore > 0 ? 1 : 0;
				mMissCountText.Text = "" + mGlobalData.MissCount;
				
				// add Sound
				SoundManager.GetInstance().OneShotCatchFailSound(mGlobalData.mAudioVoulme);
				
				// From the third miss on, each miss destroys one existing scratch, found by its
				// clone name.
				if(mScratchNum >= 3)
				{
					Destroy(GameObject.Find("CatchScratch(Clone)"));
				}
			}
			
			if(mCurrentCatchCount < 0)
			{
				mState = INGAMESTATE.Ingame_End;
				mResut = GMARESUT.Game_Fail;
				mReadyTime = GlobalData.GAME_END_TIME;
				
				mLifeMgr.FaildLife();
			}
			
			mScoreText.Text = "" + mGlobalData.TotalScore;	
			
			ComboBarCheck();
		}
	}
	
	private bool CheckGameTime()
	{
		// mGameTime starts at the level's game time and counts up, and the timer bar gets the
		// running value.
		mGameTime += Time.deltaTime;
		
		mTimerMgr.SetTimerBarValue(mGameTime);
		
		if(CatchMosquito.mMosquitoState)
		{
			mState = INGAMESTATE.Ingame_End;
			mResut = GMARESUT.Game_Fail;
			mReadyTime = GlobalData.GAME_END_TIME;
			
			mLifeMgr.FaildLife();
			
			return false;
		}
		
		return true;
	}
	
	private void CreateMosquito()
	{
		for(int i = 0; i < mSpawnTotalNum; ++i)
		{
			float x = Random.Range(100.0f,mGlobalData.mScreenSize.x - 100.0f);
			float y = Random.Range(-200.0f,-(mGlobalData.mScreenSize.y - 250.0f));
			
			CatchMosquito mos = (CatchMosquito)Instantiate(mMosquito,
															new Vector3(x,
															y,
															GlobalData.GAME_SPRITE_DEPTH),Quaternion.identity);
			// The collider is added at runtime so the raycast in InputTouch can hit the spawned
			// mosquito.
			mos.gameObject.AddComponent< MeshCollider >();
			
			mos.MoveSpeed = mLevelData._MosSpeed;
		}
	}
	
	private void CreateBossMosquito()
	{		
		for(int i = 0; i < mBossSpawnTotalNum; ++i)
		{
			float x = Random.Range(100.0f,mGlobalData.mScreenSize.x - 100.0f);
			float y = Random.Range(-200.0f,-(mGlobalData.mScreenSize.y - 250.0f));
			
			BossCatchMosquito mos = (BossCatchMosquito)Instantiate(mBossMosquito,
															new Vector3(x,
															y,
															GlobalData.GAME_SPRITE_DEPTH),Quaternion.identity);
			mos.gameObject.AddComponent< MeshCollider >();
			
			mos.MoveSpeed = mLevelData._BossMosSpeed;
		}
	}
	
	private void PlayEyeAnim(int idx)
	{
		// Both eyes and the mouth share animation indices; a miss plays 1 or 2, and Update plays 0
		// when the 1-second eye timer expires.
		for(int i = 0; i < 2; ++i){ mEye[i].PlayAnim(idx); }
		mMouth.PlayAnim(idx);
	}
	
	private void TimeScoreBouns()
	{
		mScoreEffectCntCheck = true;
		mScoreEffectSizeCheck = true;
		mScoreEffectText = mGlobalData.TotalScore;
		// The bonus is mGatherMaxScore minus mGameTime, truncated, so 60 minus 42.7 adds 17.
		// mScoreEffectText was captured before it, so ScoreEffect counts up from the old total.
		mGlobalData.NowScore += (int)(mGlobalData.mGatherMaxScore - mGameTime);
		mGlobalData.TotalScore += (int)(mGlobalData.mGatherMaxScore - mGameTime);
    }
	
	private void ScoreEffect()
	{
		if(mScoreEffectCntCheck)
		{
			if(mScoreEffectSizeCheck)
			{
				// The text grows 0.05 per frame until its x scale reaches 2, then shrinks and
				// clamps at 1.
				mScoreText.transform.localScale += new Vector3(0.05f,0.05f, 0.0f);
			}
			
			if(mScoreText.transform.localScale.x >= 2.0f)
			{
				mScoreEffectSizeCheck = false;
			}
			
			if(!mScoreEffectSizeCheck)
			{
				mScoreText.transform.localScale -= new Vector3(0.05f,0.05f, 0.0f);
				
				if(mScoreText.transform.localScale.x <= 1.0f)
				{
					mScoreText.transform.localScale = new Vector3(1.0f,1.0f, 0.0f);
				}
			}
			
			// The shown score climbs 10 per frame and switches to the real total once it gets
			// there.
			mScoreEffectText = mScoreEffectText + 10;
			mScoreText.Text = "" + mScoreEffectText;
			
			if(mScoreEffectText >= mGlobalData.TotalScore)
			{
				mScoreText.Text = "" + mGlobalData.TotalScore;
			}
		}
	}
	
	private void ComboEffect()
	{
		// Runs a 0.3-second blink: the effect bar hides after 0.1 s, shows again after 0.2 s and
		// hides at reset. The twinkle blinks with it only at a combo of 10 or more.
		mFeverEffectTime += Time.deltaTime;
		
		if(mFeverEffectTime > 0.1f)
		{
			mFeverEffectBar.gameObject.SetActive(false);
			if(mGlobalData.mComboNum >= 10)
			{
				mFeverGaugeTwinkle.gameObject.SetActive(false);
			}
		}
		
		if(mFeverEffectTime > 0.2f)
		{
			mFeverEffectBar.gameObject.SetActive(true);
			if(mGlobalData.mComboNum >= 10)
			{
				mFeverGaugeTwinkle.gameObject.SetActive(true);
			}
		}
		
		if(mFeverEffectTime > 0.3f)
		{
			mFeverEffectTime = 0.0f;
			mFeverEffectBar.gameObject.SetActive(false);
			mFeverGaugeTwinkle.gameObject.SetActive(false);
		}
	}
	
	private void ComboEvent()
	{		
		++mGlobalData.mComboNum;
		mGlobalData.DrawCombo();
	}
	
	private void ComboBarCheck()
	{
		// The combo fills the fever bars in tenths, so a combo of 10 gives 1.0 and higher combos
		// give more.
		mFeverBar.Value = (mGlobalData.mComboNum * 0.1f);
		mFeverEffectBar.Value = (mGlobalData.mComboNum * 0.1f);
	}
}
