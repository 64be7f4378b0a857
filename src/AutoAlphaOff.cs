/*
 * Once StartAnim is set, fades the renderer's _TintColor alpha toward zero and then deactivates
 * the object. Setting StartAnim also grows the sibling SimpleSprite by 10 in width and height.
 */
using UnityEngine;

public class AutoAlphaOff : MonoBehaviour
{
	public float mAlpha;
	private Color mColor;
	private bool mStartAnim;
	
	public bool StartAnim
	{
		set
		{
			mStartAnim = value;
			
			SimpleSprite spriteComponent = (SimpleSprite)GetComponent(typeof(SimpleSprite));
			spriteComponent.SetSize(spriteComponent.width + 10 , spriteComponent.height + 10);
		}
	}
	
	// Use this for initialization
	void Start ()
	{		
		if(GetComponent< Renderer >().material.HasProperty("_TintColor"))
		{
			mColor = GetComponent< Renderer >().material.GetColor("_TintColor");	
		}
		mStartAnim = false;	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(mStartAnim)
		{
			// Alpha falls by mAlpha per second, so from an alpha of 1 with mAlpha 2 the object
			// turns off after half a second.
			mColor.a -= Time.deltaTime * mAlpha;
			if(GetComponent< Renderer >().material.HasProperty("_TintColor"))
			{
				GetComponent< Renderer >().material.SetColor("_TintColor",mColor);
			}
			
			if(mColor.a <= 0.0f)
			{
				this.gameObject.SetActive(false);
			}
		}
	}
}
