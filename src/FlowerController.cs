/*
 * Plays the Animator's "grow" state when SetState gets true and "idle" otherwise; the Animator is
 * looked up once in Awake.
 */
using UnityEngine;

public class FlowerController : MonoBehaviour
{
    private Animator animator;
    
    void Awake()
    {
        animator = GetComponent<Animator>();
    }
    
    void Update()
    {
    }

    public void SetState(bool isGrow)
    {
        if (isGrow)
            animator.Play("grow");
        else
            animator.Play("idle");
    }
}
