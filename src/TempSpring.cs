/*
 * Turns off the PlatformChild's edge collider while a Player-tagged collider is inside this
 * object's trigger, and turns it back on when it leaves.
 */
using UnityEngine;

public class TempSpring : MonoBehaviour
{
    public GameObject PlatformChild;

    EdgeCollider2D childCollider;
    // Start is called before the first frame update
    void Start()
    {
        // Looked up once here, so PlatformChild must be assigned and have an EdgeCollider2D before
        // either trigger handler runs.
        childCollider = PlatformChild.GetComponent<EdgeCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            childCollider.enabled = false;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            childCollider.enabled = true;
        }
    }
}
