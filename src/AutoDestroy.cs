/*
 * On each frame that is neither paused nor stopped through PlayAnim, counts mTime down and fades
 * the _TintColor alpha at mAlphaSpee per second. Destroys the object once mTime reaches zero,
 * whatever the alpha is by then.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{
	private GlobalData mGlobalData;
	
	public float mTime;
	public float mAlphaSpee = 1.5f;
	private bool mIsAnim = true;
	private Color mColor;
	
	public bool PlayAnim
	{
		get{ return mIsAnim; }
		set{ mIsAnim = value; }
	}
	
	// Use this for initialization
	void Start () 
	{
		mGlobalData = GlobalData.GetInstance();
		mColor = GetComponent< Renderer >().material.GetColor("_TintColor");		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mGlobalData.mPause || (!mIsAnim)){ return; }
		
		mTime -= Time.deltaTime;
		
		mColor.a -= Time.deltaTime * mAlphaSpee;
		GetComponent< Renderer >().material.SetColor("_TintColor",mColor);
		
		if(mTime <= 0.0f)
		{			
			Destroy(this.gameObject);
		}
	}
}
