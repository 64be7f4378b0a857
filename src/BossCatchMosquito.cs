/*
 * While alive, drives a boss mosquito between random screen targets with a looping wobble. After
 * Life is cleared with no HP left, it fades out and destroys itself. CatchCharlieMgr lowers
 * MosquitoHpNum on each hit and clears Life, and this class shows the remaining HP on mBossHpBar.
 * Its buzzing audio plays while unpaused and stops during pause.
 */
using UnityEngine;

public class BossCatchMosquito : MonoBehaviour {
	
	private GlobalData mGlobalData;
	private CatchCharlieLevel mLevelData;
	private Sprite mSprite;
	
	private Vector3 mTargetPos;
	private float mMoveSpeed;
	
	public UIProgressBar mBossHpBar;
	private int mMosquitoHpNum;
	private int mMosquitoHpCheck;
	
	private bool mIsLife;
	private float mLifeTime;
	
	private bool mIsChangeTargetPos;
	private float mMoveTime;
	private AudioSource mAudioSource;
	
	public int MosquitoHpNum
	{
		get{ return mMosquitoHpNum; }
		set{ mMosquitoHpNum = value; }
	}
	
	public float MoveSpeed
	{
		get{ return mMoveSpeed; }
		set{ mMoveSpeed = value; }
	}
	
	public bool Life
	{
		get{ return mIsLife; }
		set
		{
			Vector3 pos = transform.position;
			mIsLife = value;
			// Plays animation index 2 or 3, since the int overload excludes the maximum, and
			// pushes the sprite one unit deeper in z.
			mSprite.PlayAnim( Random.Range(2,4) );
			pos.z++;
			transform.position = pos;
		}
	}
	
	// use for initialize
	void Start ()
	{
		mGlobalData = GlobalData.GetInstance();
		
		mSprite = GetComponent< Sprite >();
		
		mTargetPos = transform.position;
		
		mLevelData = mGlobalData.GetCatchCharlieLevel(mGlobalData.mMySpeed);
		
		mMosquitoHpNum = mLevelData._BossMosquitoHpNum;
		// Keeps the starting HP, taken from the level chosen by the player's speed, as the
		// denominator for the HP bar.
		mMosquitoHpCheck = mLevelData._BossMosquitoHpNum;
		mIsLife = true;
		
		mLifeTime = 1.0f;
		mIsChangeTargetPos = false;
		mMoveTime = 0.0f;
		
		mAudioSource = (AudioSource)GetComponent(typeof(AudioSource));
		mAudioSource.volume = mGlobalData.mAudioVoulme;
		mAudioSource.Play();
		mBossHpBar.Value = 1.0f;
	}
	
	// update	
	void Update ()
	{
		if(mGlobalData.mPause)
		{
			MosquitoSound(false);
			return;
		}		
		MosquitoSound(true);		
		if(mIsLife == true)
		{
			if(!mIsChangeTargetPos)
			{
				mTargetPos.x = Random.Range(100.0f,mGlobalData.mScreenSize.x - 100.0f);
				// Targets stay 100 units inside the side edges, and between 200 units and screen
				// height minus 250 below the top, in the negative-y layout.
				mTargetPos.y = Random.Range(-200.0f,-(mGlobalData.mScreenSize.y - 250.0f) );
				
				mIsChangeTargetPos = true;
				
				if(mTargetPos.x >= transform.position.x)
				{
					mSprite.PlayAnim("right");
				}
				else
				{
					mSprite.PlayAnim("left");
				}
			}
			else
			{			
				Vector3 pos = transform.position;
				
				mMoveTime += Time.deltaTime;
				if(mTargetPos.x < pos.x)
				{
					// Cosine and sine offsets of up to 5 units add a looping wobble. The Lerps
					// below then pull a fixed fraction of the gap toward the target, and within 50
					// units a new target is picked.
					pos.x += Mathf.Cos(mMoveTime * 10.0f) * 5.0f;
				}
				else
				{
					pos.x -= Mathf.Cos(mMoveTime * 10.0f) * 5.0f;
				}
				
				if(mTargetPos.y < pos.y)
				{
					pos.y -= Mathf.Sin(mMoveTime * 10.0f) * 5.0f;		
				}
				else
				{
					pos.y += Mathf.Sin(mMoveTime * 10.0f) * 5.0f;
				}		
				
				pos.x = Mathf.Lerp(pos.x,mTargetPos.x,mMoveSpeed * Time.deltaTime);
				pos.y = Mathf.Lerp(pos.y,mTargetPos.y,mMoveSpeed * Time.deltaTime);
								
				transform.position = pos;
				
				if(Vector3.Distance(pos,mTargetPos) <= 50.0f)
				{
					mIsChangeTargetPos = false;
				}
			}
		}
		else
		{
			if(MosquitoHpNum <= 0)
			{
				Color color = mSprite.Color;
				mLifeTime -= Time.deltaTime;				
				
				color.a -= Time.deltaTime;
				mSprite.Color = color;
				
				if(mLifeTime <= 0.0f)
				{
					Destroy(this.gameObject);	
				}
			}
			
	    }
		
		// With 3 of 10 HP left the bar reads 0.3; the float multiply avoids integer division.
		mBossHpBar.Value = ( MosquitoHpNum / ( mMosquitoHpCheck * 1.0f ) );
	}
	
	public void MosquitoSound( bool play )
	{
		if( play == true )
		{
			if(mAudioSource.isPlaying == false)
			{	
				mAudioSource.Play();
			}
		}
		else
		{
			if(mAudioSource.isPlaying == true)
			{		
				mAudioSource.Stop();
			}
		}
	}	
}
