using System.Collections;
using UnityEngine;

/// <summary>
/// The power bought before the level, used once from its button.
/// </summary>
public class SpecialPower : MonoBehaviour
{
    public static SpecialPower current;
    /// <summary>
    /// In PowerUpSceneManager's order: 0 invulnerability, 1 break enemy, 2 restore health.
    /// </summary>
    public GameObject[] powerButtons;
    public float invulnerableSeconds = 5f;
    public bool isInvulnerable;

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        for (int i = 0; i < powerButtons.Length; i++)
        {
            powerButtons[i].SetActive(i == Preferences.GetSpecialPower());
        }
    }

    // Each button hides once used: the power was paid for once.
    public void BeInvulnerable()
    {
        powerButtons[0].SetActive(false);
        StartCoroutine(Invulnerable());
    }

    IEnumerator Invulnerable()
    {
        isInvulnerable = true;
        for (float t = 0; t < invulnerableSeconds; t += Time.deltaTime)
        {
            yield return null;
        }
        isInvulnerable = false;
    }

    public void BreakEnemy()
    {
        powerButtons[1].SetActive(false);
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            enemy.SetActive(false);
        }
    }

    public void RestoreHealth()
    {
        powerButtons[2].SetActive(false);
        LevelController.current.lifes = new SecureInt(HeroStats.current.Health);
        LevelController.current.restoreLifes();
    }
}
