using UnityEngine;

/// <summary>
/// An int kept masked in memory with a key picked at construction.
/// </summary>
public struct SecureInt
{
    readonly int key;
    readonly int masked;

    public SecureInt(int value)
    {
        key = Random.Range(1, int.MaxValue);
        masked = value ^ key;
    }

    public static implicit operator int(SecureInt secure)
    {
        return secure.masked ^ secure.key;
    }
}
