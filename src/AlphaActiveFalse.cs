using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Deactivates the object once its Image fades to zero alpha.
/// </summary>
public class AlphaActiveFalse : MonoBehaviour
{
    Image sr;

    void Start()
    {
        sr = GetComponent<Image>();
    }

    void Update()
    {
        if (sr.color.a == 0)
        {
            gameObject.SetActive(false);
        }
    }
}
