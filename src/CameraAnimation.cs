/*
 * Drives the Animator on this object with "Left", "Right" and "Drag" triggers, and switches two
 * button groups on or off. Start caches the Animator, so it must run before any scroll call.
 */
using UnityEngine;

public class CameraAnimation : MonoBehaviour
{
    public GameObject[] LeftButtons;
    public GameObject[] RightButtons;
    private Animator anim; 
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void LeftScroll()
	{
        anim.SetTrigger("Left");
        // Clears a Drag trigger the Animator has not yet consumed, such as one left by RightScroll
        // or ShowRight.
        ResetDrag();
	}

    public void RightScroll()
    {
        anim.SetTrigger("Right");
        Drag();
    }
    public void Drag()
	{
        anim.SetTrigger("Drag");
	}
    public void ResetDrag()
	{
        anim.ResetTrigger("Drag");
	}

    public void HideLeft()
	{
        foreach(GameObject item in LeftButtons)
		{
            item.SetActive(false);
		}
		
	}
    public void HideRight()
    {
        foreach (GameObject item in RightButtons)
        {
            item.SetActive(false);
        }

    }

    public void ShowLeft()
    {
        foreach (GameObject item in LeftButtons)
        {
            item.SetActive(true);
        }
    }
    public void ShowRight()
    {
        foreach (GameObject item in RightButtons)
        {
            item.SetActive(true);
        }
        // Showing the right buttons also sets Drag, the same as RightScroll.
        Drag();
    }
}
