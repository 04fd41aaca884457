using UnityEngine;

/// <summary>
/// What the level holds to collect and what was collected so far.
/// </summary>
public class LevelSuccessHandler : MonoBehaviour
{
    public static LevelSuccessHandler current;
    public int allSpells;
    public int allIngots;
    /// <summary>
    /// Raised by the level's pickups.
    /// </summary>
    public int currentSpells;
    public int currentIngots;

    void Awake()
    {
        current = this;
    }

    public int GetCurrentSpells()
    {
        return currentSpells;
    }

    public int GetCurrentIngots()
    {
        return currentIngots;
    }
}
