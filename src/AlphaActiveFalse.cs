/*
 * Hides its object as soon as its Image becomes fully transparent, checked every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaActiveFalse : MonoBehaviour
{
    Image image;

    void Start()
    {
        image = GetComponent<Image>();
    }

    void Update()
    {
        if (image.color.a == 0)
        {
            gameObject.SetActive(false);
        }
    }
}
