/*
 * Fades the tint alpha on each unpaused frame while moving the object. NoneTarget drifts upward
 * and is destroyed when mTime runs out. AutoTarget rises fast until mTime runs out, then eases
 * toward mTargetPos and is destroyed within 3 units of it.
 */
using UnityEngine;

public class AutoAnimText : MonoBehaviour 
{
	private GlobalData mGlobalData;
	
	public enum AutoType
	{
		NoneTarget = 0,
		AutoTarget,
	}
	
	public AutoType mType;
	
	public float mTime;
	public float mAnimSpeed;
	public float mAlphaSpee = 1.5f;
	public Vector3 mTargetPos;
	private Color mColor;
	
	// Use this for initialization
	void Start () 
	{
		mColor = GetComponent< Renderer >().material.GetColor("_TintColor");					
		mGlobalData = GlobalData.GetInstance();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mGlobalData.mPause){ return; }
		
		
		Vector3 pos = transform.position;
		mColor.a -= Time.deltaTime * mAlphaSpee;
		GetComponent< Renderer >().material.SetColor("_TintColor",mColor);
		
		if(mType == AutoType.NoneTarget)
		{
			pos.y += Time.deltaTime * mAnimSpeed;
			
			mTime -= Time.deltaTime;
			if(mTime <= 0.0f)
			{			
				Destroy(this.gameObject);
			}
		}
		else
		{			
			mTime -= Time.deltaTime;
			if(mTime <= 0.0f)
			{
				// Each frame's Lerp covers a fixed fraction of the remaining gap, so the approach
				// slows near the target; the 3-unit cutoff ends it.
				pos = Vector3.Lerp(pos,mTargetPos,Time.deltaTime * mAnimSpeed);
				
				if(Vector3.Distance(pos,mTargetPos) < 3.0f)
				{
					pos = mTargetPos;
					Destroy(this.gameObject);	
				}
			}
			else
			{
				pos.y += Time.deltaTime * (mAnimSpeed * 30.0f);
			}
		}
		
		transform.position = pos;
	}
}
