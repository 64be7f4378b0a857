/*
 * Shows remaining lives as child icons: Start hides each icon at or above mMyLife, and FaildLife
 * starts the fade on the last icon still active. It expects at least five AutoAlphaOff children.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour
{
    private AutoAlphaOff[]      mLifes;

    // Use this for initialization
    void Start()
    {
        mLifes = gameObject.GetComponentsInChildren<AutoAlphaOff>();

        for(int i = 0; i < 5; i++)
        {
            if (i >= GlobalData.GetInstance().mMyLife)
            {
                mLifes[i].gameObject.SetActive(false);
            }
        }
    }

    public void FaildLife()
    {
        int num = 0;
        for (int i = 0; i < 5; i++)
        {
            if (mLifes[i].gameObject.activeInHierarchy)
                num++;
        }

        // Example: with three icons active, index 2 starts its animation.
        if (num > 0)
        {
            mLifes[num - 1].StartAnim = true;
        }
    }

}
