using UnityEngine;

public class HeroStats : MonoBehaviour
{
    public static HeroStats current;
    /// <summary>
    /// The hero's full lives.
    /// </summary>
    public int Health = 3;

    void Awake()
    {
        current = this;
    }
}
