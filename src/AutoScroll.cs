/*
 * Scrolls at mScrollXTempo and mScrollYTempo units per second on each unpaused frame.
 * SType_Texture shifts the Sprite's lower-left texture pixel; SType_Position moves the transform.
 */
using UnityEngine;

public class AutoScroll : MonoBehaviour 
{
	public enum ScrollType
	{
		SType_Texture = 0,
		SType_Position,
	}
	
	private Sprite mSprite;
	public float mScrollXTempo;
	public float mScrollYTempo;
	public ScrollType mType;
	private GlobalData mGlobalData;
	
	public float ScrollXTempo
	{
		get{ return mScrollXTempo; }
		set{ mScrollXTempo = value; }
	}
	
	public float ScrollYTempo
	{
		get{ return mScrollYTempo; }
		set{ mScrollYTempo = value; }
	}
	
	// Use this for initialization
	void Start () 
	{
		mSprite = (Sprite)GetComponent(typeof(Sprite));
		mGlobalData = GlobalData.GetInstance();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mGlobalData.mPause){ return; }
		
		if(mType == ScrollType.SType_Texture)
		{
			// Moving the lower-left pixel shifts the sampled texture region, so the image scrolls
			// while the object stays put; an X tempo of 60 shifts it 60 pixels per second.
			Vector2 pos = mSprite.lowerLeftPixel;
			pos.x += mScrollXTempo * Time.deltaTime;
			pos.y += mScrollYTempo * Time.deltaTime;
			
			mSprite.SetLowerLeftPixel(pos);
		}
		else if(mType == ScrollType.SType_Position)
		{
			Vector3 pos = transform.position;
			pos.x += mScrollXTempo * Time.deltaTime;
			pos.y += mScrollYTempo * Time.deltaTime;
			
			transform.position = pos;
		}
	}
}
