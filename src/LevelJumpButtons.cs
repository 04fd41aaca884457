/*
 * Play fires the Jump trigger on this object's Animator.
 */
using UnityEngine;
public class LevelJumpButtons : MonoBehaviour {
    Animator anim;
    /// <summary>
    /// Play needs Start to have run first to cache the Animator.
    /// </summary>
    void Start()
    {
        anim = GetComponent<Animator>();
    }
    public void Play() {
        anim.SetTrigger("Jump");
    }
}
