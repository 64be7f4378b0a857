/*
 * Tracks a runner's speed and distance. Once MoveStart is set, an AutoBot gains mBotSpeed plus a
 * random 0 to 30 every SpeedTime seconds and is placed along x relative to the user's distance. A
 * User runner's speed comes from AddSpeed and decays by 80 per second. Above a speed of 350,
 * mFastLine is shown.
 */
using UnityEngine;

public class AutoRuningEnemy : MonoBehaviour 
{
	private GlobalData mGlobalData;
	
	public enum AutoRunType
	{
		Type_AutoBot = 0,
		Type_User,
	}
	
	public AutoRunType mType;
	public GameObject mFastLine;
	private Sprite mSprite;
	private float mBotAddSpeedTime;
	private float mBotSpeed;
	private float mAddTime;
	private float mSpeed;
	private float mUserMoveLength;
	
	private bool mIsStart;	
	private float mMoveLength;
	private Vector3 mOriginPos;
	
	public float Speed
	{
		get
		{
			return mSpeed;
		}
	}
	
	public float BotSpeed
	{
		set
		{
			mBotSpeed = value;
		}
	}
	
	public float SpeedTime
	{
		set
		{
			mBotAddSpeedTime = value;
			// Starting the counter at the interval itself makes the first speed boost land on the
			// first running frame.
			mAddTime = value;
		}
	}
	
	public float TargetMoveLength
	{
		get
		{
			return mUserMoveLength;
		}
		set
		{
			mUserMoveLength = value;
		}
	}
	
	public bool MoveStart
	{
		get
		{
			return mIsStart;
		}
		
		set
		{
			mIsStart = value;
			
			mSprite.PlayAnim("Run");
		}
	}
	
	public float MoveLength
	{
		get
		{
			return mMoveLength;
		}
	}
	
	// add Speed
	public void AddSpeed( float speed )
	{
		mSpeed += speed;	
	}

	// Use this for initialization
	void Start () 
	{		
		mGlobalData = GlobalData.GetInstance();
		
		mSpeed = 0.0f;
		mIsStart = false;
		mMoveLength = 0;
		
		mOriginPos = transform.position;
		mSprite = (Sprite)GetComponent(typeof(Sprite));
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mGlobalData.mPause){ return; }
		
		if(mType == AutoRunType.Type_AutoBot && mIsStart)
		{
			mAddTime += Time.deltaTime;
			if(mAddTime >= mBotAddSpeedTime)
			{
				mSpeed += mBotSpeed + Random.Range(0.0f,30.0f);
				mAddTime = 0.0f;
			}
			
			mMoveLength += mSpeed * Time.deltaTime;
						
			Vector3 addPos = transform.position;			
			// X is offset from the start by the user's distance minus this bot's, so a user at 500
			// and a bot at 420 puts the bot 80 units right of its starting x.
			float checkPos = mUserMoveLength - mMoveLength;
			addPos.x = mOriginPos.x + checkPos;
			
			transform.position = addPos;
		}
		else if(mType == AutoRunType.Type_User)
		{
			mSpeed -= Time.deltaTime * 80.0f;
			if(mSpeed <= 0.0f)
			{
				mSpeed = 0.0f;
				
				mSprite.PlayAnim("Idle");
			}
			
			// Once speed is positive again, Run restarts only while the sprite is on animation
			// index 0.
			if(mSpeed != 0 && mSprite.CurAnimIndex == 0)
			{
				mSprite.PlayAnim("Run");
			}
			
			mMoveLength += mSpeed * Time.deltaTime;
		}
		
		if(mSpeed > 350.0f)
		{
			mFastLine.active = true;
		}
		else
		{
			mFastLine.active = false;
		}
	}
}
