using UnityEngine;

public class CatchBloodMosquito : MonoBehaviour
{
	private Sprite mSprite;
	
	// Use this for initialization
	void Start () {
		mSprite = GetComponent< Sprite >();
		// The int overload excludes 2, so the left and right animations are equally likely.
		if(Random.Range(0,2)==0)
		{
			mSprite.PlayAnim("right");
		}
		else
		{
			mSprite.PlayAnim("left");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
