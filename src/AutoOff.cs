/*
 * Deactivates its object mOffTime seconds after it starts or is re-enabled. OnEnable resets the
 * countdown, which holds still while the game is paused.
 */
using UnityEngine;

public class AutoOff : MonoBehaviour 
{
	private GlobalData mGlobalData;
	public float mOffTime;
	private float mTime;
	
	void Start () 
	{
		mTime = mOffTime;
		mGlobalData = GlobalData.GetInstance();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mGlobalData.mPause){ return; }
		
		if(mTime > 0.0f)
		{
			mTime -= Time.deltaTime;
			
			if(mTime <= 0.0f)
			{
				this.gameObject.active = false;
			}
		}
	}
	
	void OnEnable()
	{
		mTime = mOffTime;	
	}
}
