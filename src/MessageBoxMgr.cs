/*
 * Shows a prefab dialog. CreateMessageBox sets the text and hides the buttons the type does not
 * use. Yes and No taps only set PUSH_STATE for the owner to poll and then destroy, while an OK tap
 * destroys the box itself. Button handlers are registered in Start, on the box's first frame.
 */
using UnityEngine;

public class MessageBoxMgr : MonoBehaviour {
    public SpriteText mMessageText;
    public UIButton mYesBtn, mNoBtn, mOkBtn;
    private BUTTONSTATE mPushState;

    public enum BUTTONSTATE{
        BTN_NONE = 0,
        BTN_YES = 1,
        BTN_NO = 2
    }

    public enum MSGBOX_TYPE
    {
        MSG_YESNO = 0,
        MSG_OK = 1
    }

    public BUTTONSTATE PUSH_STATE
    {
        get { return mPushState; }
        set { mPushState = value; }
    }
    // Use this for initialization
    void Start () {
        // The caller calls CreateMessageBox right after Instantiate and before Start runs, so this
        // reset cannot wipe a tap.
        mPushState = BUTTONSTATE.BTN_NONE;
        mYesBtn.AddInputDelegate(YesButton);
        mNoBtn.AddInputDelegate(NoButton);
        mOkBtn.AddInputDelegate(OkButton);
    }
	
	public void MessageboxDestroy()
    {
        Destroy(gameObject);
    }

    public void CreateMessageBox(string msg, MSGBOX_TYPE type)
    {
        mMessageText.Text = msg;
        // A yes/no box keeps Yes and No and hides OK, while an OK box keeps only OK.
        switch (type)
        {
            case MSGBOX_TYPE.MSG_YESNO:
                mOkBtn.gameObject.SetActive(false);
                break;
            case MSGBOX_TYPE.MSG_OK:
                mYesBtn.gameObject.SetActive(false);
                mNoBtn.gameObject.SetActive(false);
                break;
        }
    }

    public void YesButton(ref POINTER_INFO ptr)
    {
        // Only TAP events count; any other pointer event on the button is ignored.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            mPushState = BUTTONSTATE.BTN_YES;
        }
    }

    public void NoButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            mPushState = BUTTONSTATE.BTN_NO;
        }
    }

    public void OkButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // OK leaves PUSH_STATE unchanged, so a polling owner sees only that the object is
            // gone.
            Destroy(gameObject);
        }
    }
}
