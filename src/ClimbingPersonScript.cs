/*
 * Runs the banana-peel puzzle: the peel action drops the peel and arms a flag, and the climbing
 * action starts the climb down. When that fall completes with the flag armed, the person lies
 * down, the only state isSatisfiedCondition accepts.
 */
using UnityEngine;

public class ClimbingPersonScript : MonoBehaviour
{
    public bool isClimbingPersonLaydown;
    public bool isClimbingPersonWilllaydown;
    [SerializeField] private GameObject bananaPeel;

    void Start()
    {
        isClimbingPersonWilllaydown = false;
        isClimbingPersonLaydown = false;
    }

    public void ClimbingPersonFallComplete()
    {
        // If the peel was not dropped before the fall completes, nothing happens and the condition
        // stays false.
        if (isClimbingPersonWilllaydown)
        {
            Animator animator = GetComponent<Animator>();
            animator.SetBool("isLayDown", true);
            isClimbingPersonLaydown = true;
        }
    }
    public void ClimbingPersonAction()
    {
        Animator animator = GetComponent<Animator>();
        animator.SetBool("isClimbDown", true);
    }

    public void BananaPeelAction()
    {
        isClimbingPersonWilllaydown = true;
        Animator animator = bananaPeel.GetComponent<Animator>();
        animator.SetBool("isFall", true);
    }

    public bool isSatisfiedCondition()
    {
        return isClimbingPersonLaydown;
    }

}
