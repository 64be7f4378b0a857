using UnityEngine;

/// <summary>
/// While enabled, moves its object toward mTargetPos, a fraction mSpeed * deltaTime of the gap a
/// frame.
/// </summary>
public class UICharacterAnim : MonoBehaviour
{
    public Vector3 mTargetPos;
    public float mSpeed;

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, mTargetPos, mSpeed * Time.deltaTime);
    }
}
