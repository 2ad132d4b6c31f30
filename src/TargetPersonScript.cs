/*
 * Holds a jump-finished flag that JumpComplete sets and HotelSceneManager polls through
 * IsJumpComplete while waiting for the jump.
 */
using UnityEngine;

public class TargetPersonScript : MonoBehaviour
{
    private bool isJumpComplete;
    void Start()
    {
        isJumpComplete = false;
    }
    public void JumpComplete()
    {
        isJumpComplete = true;
    }

    public bool IsJumpComplete()
    {
        return isJumpComplete;
    }
}
