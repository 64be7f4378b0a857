// Stand-in for the sprite/GUI library's button: a tap is the left button released over the
// button's collider, as any camera sees it. Written from its callers.
using UnityEngine;

public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, TAP }

    public INPUT_EVENT evt;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class UIButton : MonoBehaviour
{
    private EZInputDelegate mInputDelegate;

    public void AddInputDelegate(EZInputDelegate del)
    {
        mInputDelegate += del;
    }

    void Update()
    {
        if (!Input.GetMouseButtonUp(0) || mInputDelegate == null)
            return;

        Collider collider = GetComponent<Collider>();
        foreach (Camera cam in Camera.allCameras)
        {
            RaycastHit hit;
            if (collider.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue))
            {
                POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
                mInputDelegate(ref ptr);
                return;
            }
        }
    }
}
