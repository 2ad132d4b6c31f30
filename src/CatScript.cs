/*
 * Runs a two-step cat puzzle: the cat button starts the cat's fall, a garbage action counts only
 * after that, and when the fall animation completes the garbage container drops.
 * isSatisfiedCondition reports whether both steps happened.
 */
using UnityEngine;

public class CatScript : MonoBehaviour
{
    private bool isGarbageWillFall;
    private bool isCatAnimationStart;
    [SerializeField] public GameObject garbageContainer;

    void Start()
    {
        isGarbageWillFall = false;
    }
    public void CatFallAnimationComplete()
    {
        if (isGarbageWillFall)
        {
            Animator animator = garbageContainer.GetComponent<Animator>();
            animator.SetBool("isGarbageFall",true);
        }
    }

    public void GarbageAction()
    {
        // A garbage action before the cat button is ignored, so the order of the two calls
        // matters.
        if (isCatAnimationStart)
        {
            isGarbageWillFall = true;
        }
    }

    public void CatButtonAction()
    {
        isCatAnimationStart = true;
        Animator animator = gameObject.GetComponent<Animator>();
        animator.SetBool("isFall", true);
    }

    public bool isSatisfiedCondition()
    {
        return isCatAnimationStart && isGarbageWillFall;
    }
}
