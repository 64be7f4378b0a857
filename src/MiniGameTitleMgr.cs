/*
 * Shows the intro info box on the first stage only, choosing the Korean or the other box by system
 * language. Above speed 1 it destroys itself in Start; otherwise it holds the pause until the
 * first click starts the box animation and the box reaches y 150. Other scripts read the pause
 * state through GetPause.
 */
using UnityEngine;

public class MiniGameTitleMgr : MonoBehaviour
{
    private bool mOnesTestFlag = false;   
    private bool mPause = true;
    public GameObject[] mInfoBox;
    public UICharacterAnim mReadyBtn;
    GameObject infoBox;
    void Awake()
    {
        // Index 1 is the Korean box and index 0 the other, so the array needs two entries.
        infoBox = (Application.systemLanguage == SystemLanguage.Korean) ? mInfoBox[1] : mInfoBox[0];

        infoBox.SetActive(true);
        mOnesTestFlag = true;

    }
    // Use this for initialization
    void Start ()
    {
        infoBox.GetComponent<UICharacterAnim>().enabled = false;
        mReadyBtn.enabled = false;

        // The flag is set in Awake, which runs before Start, so only the speed check decides here.
        if (GlobalData.GetInstance().mMySpeed > 1 || !mOnesTestFlag)
        {
            // Destroy takes effect at the end of the frame, so the line after it still runs.
            Destroy(gameObject);
            mPause = false;
        }
        else
        {
            AutoDestroy autoDestoy = (AutoDestroy)infoBox.transform.GetChild(0).GetComponent(typeof(AutoDestroy));
            autoDestoy.PlayAnim = false;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (mPause && Input.GetMouseButtonDown(0))
        {
            infoBox.GetComponent<UICharacterAnim>().enabled = true;
            mReadyBtn.enabled = true;
        }

        // This check runs every frame, even before the click starts the animation.
        if (infoBox.transform.position.y >= 150)
        {
            Destroy(gameObject);
            mPause = false;
            mOnesTestFlag = false;
        }
    }

    public bool GetPause()
    {
        return mPause;
    }
}
