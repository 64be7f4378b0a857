using UnityEngine;

public class AutoRotation : MonoBehaviour 
{
	private GlobalData mGlobalData;
	public float mSpeed;
	
	// Use this for initialization
	void Start ()
	{
		mGlobalData = GlobalData.GetInstance();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(mGlobalData.mPause){ return; }
		
		// Spins about the Z axis at mSpeed degrees per second and stops while the game is paused.
		transform.Rotate(0.0f,0.0f,mSpeed * Time.deltaTime);
	}
}
