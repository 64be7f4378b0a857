/*
 * Animates a combo label in three phases: the character size shrinks from the value given to
 * SetAnim down to 65, the group then slides to the target position, and afterwards its size pulses
 * without end. Nothing happens until SetAnim moves the state out of Anim_None;
 * GlobalData.DrawCombo calls SetComboNum and then SetAnim right after instantiating the prefab.
 */
using UnityEngine;

public class ComboGroup : MonoBehaviour
{
    //==========================================
    //                Variable
    //==========================================
    public SpriteText mComboText;
    public float mScaleSpeed;

    private Vector3 mTargetPos;
    private float mCharSize;
    private AnimState mAnimState = AnimState.Anim_None;

    private float mTempScale;
    private float mScaleTime;
    private bool mScaleFlag;

    public const float TEMP_SCALE_MAXTIME = 1.0f;

    public enum AnimState {
        Anim_None = 0,
        Anim_Scale = 1,
        Anim_Move = 2,
        Anim_Finsh = 3
    }

    //==========================================
    //              Member Function
    //==========================================
    public void SetComboNum(int cnt)
    {
        mComboText.Text = "COMBOx" + cnt;
    }

    public void SetAnim(Vector3 targetPos, float scale)
    {
        mTargetPos = targetPos;
        mCharSize = scale;
        mAnimState = AnimState.Anim_Scale;

        mComboText.SetCharacterSize(mCharSize);
    }

    void Update()
    {
        if (mAnimState == AnimState.Anim_Scale)
        {
            // Example: starting at 200 with mScaleSpeed 300, the size reaches the 65 floor after
            // 135/300 = 0.45 s.
            mCharSize -= Time.deltaTime * mScaleSpeed;
            if (mCharSize <= 65f)
            {
                mCharSize = 65f;
                mAnimState = AnimState.Anim_Move;
            }
            mComboText.SetCharacterSize(mCharSize);
        }
        else if (mAnimState == AnimState.Anim_Move)
        {
            Vector3 pos = transform.position;

            // Each frame moves a share of the remaining distance set by 15 times the frame time,
            // so the target is only approached; the 1-unit check below snaps the label onto it.
            pos = Vector3.Lerp(pos, mTargetPos, Time.deltaTime * 15f);

            if (Vector3.Distance(pos, mTargetPos) < 1.0f)
            {
                mAnimState = AnimState.Anim_Finsh;
                pos = mTargetPos;

                // Finsh
                mTempScale = mComboText.characterSize;
                mScaleFlag = false;
            }

            transform.position = pos;
        }
        else if (mAnimState == AnimState.Anim_Finsh)
        {
            // The flag flips every second, so the size grows by 5 per second for one second and
            // then shrinks back, e.g. 65 to 70 and back to 65.
            mScaleTime += Time.deltaTime;
            if (mScaleTime >= TEMP_SCALE_MAXTIME)
            {
                if (mScaleFlag == false)
                {
                    mScaleFlag = true;
                }
                else
                {
                    mScaleFlag = false;
                }
                mScaleTime = 0.0f;
            }

            if (mScaleFlag == false)
            {
                mTempScale += Time.deltaTime * 5f;
            }
            else
            {
                mTempScale -= Time.deltaTime * 5f;
            }
            mComboText.SetCharacterSize(mTempScale);
        }

    }



}
