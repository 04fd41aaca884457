/*
 * Reactivates every listed platform through current, bringing back any that were turned off.
 */
using UnityEngine;

public class RenewBrokenPlatform : MonoBehaviour
{
    public static RenewBrokenPlatform current;
    public GameObject[] platforms;

    void Awake()
    {
        current = this;
    }

    public void RenewPlatforms()
    {
        foreach (GameObject platform in platforms)
        {
            platform.SetActive(true);
        }
    }
}
