/*
 * Closes the shop by deactivating its panel object.
 */
using UnityEngine;

public class ShopActivivities : MonoBehaviour
{
    public GameObject shopGUI;

    public void CloseShop()
    {
        shopGUI.SetActive(false);
    }
}
