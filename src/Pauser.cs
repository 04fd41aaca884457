/*
 * When the app goes to the background, closes the shop and ad label and opens the pause menu,
 * unless the finish or revive screen is active.
 */
using UnityEngine;

public class Pauser : MonoBehaviour
{
	public PauseActivities pas;
	public ShopActivivities shop;
	public FinishGUIController finish;
	public ReviveContoller rev;
	public WatchAdController watchAd;
	
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus)
		{
			if(!(finish.gameObject.active || rev.gameObject.active)){
				shop.CloseShop();
				watchAd.CloseAdLabel();
				pas.OpenPause();
			}
		}
	}
}
