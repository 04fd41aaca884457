/// <summary>
/// The player's spells, gold and the power bought for the next level, saved through SPlayerPrefs.
/// </summary>
public static class Preferences
{
    public static int GetSpells()
    {
        return SPlayerPrefs.GetInt("Spells", 0);
    }

    /// <summary>
    /// A negative count pays.
    /// </summary>
    public static void AddSpell(int count)
    {
        SPlayerPrefs.SetInt("Spells", GetSpells() + count);
        SPlayerPrefs.Save();
    }

    public static int GetGold()
    {
        return SPlayerPrefs.GetInt("Gold", 0);
    }

    /// <summary>
    /// -1 until a power is bought.
    /// </summary>
    public static int GetSpecialPower()
    {
        return SPlayerPrefs.GetInt("SpecialPower", -1);
    }

    public static void SetSpecialPower(int power)
    {
        SPlayerPrefs.SetInt("SpecialPower", power);
        SPlayerPrefs.Save();
    }
}
