/*
 * Gives other scripts one reachable level object through current, set in Awake. Spell counts pass
 * straight through to the saved Preferences, and restoreLifes makes the hearts match the lives
 * left.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
    public static LevelController current;
    public GameObject Player;
    public GameObject lastCheckpoint;
    public GameObject[] hearts;
    public SecureInt lifes;
    public int RevivesNum;

    void Awake()
    {
        current = this;
    }

    public int GetSpells()
    {
        return Preferences.GetSpells();
    }

    public void AddSpell(int count)
    {
        Preferences.AddSpell(count);
    }

    /// <summary>
    /// Shows one heart for each life left.
    /// </summary>
    public void restoreLifes()
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            // Here lifes unmasks to a plain int, so with 2 lives and 3 hearts, hearts 0 and 1 show
            // and heart 2 hides.
            hearts[i].SetActive(i < lifes);
        }
    }
}
