/*
 * Deactivates the GameObject this component is attached to when Close is called.
 */
using UnityEngine;

public class PressToStart : MonoBehaviour
{
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
