/*
 * Serializable data for one power-up: upgrade costs per level in two currencies, its current
 * level, base price, and English and Russian descriptions. PowerUpCollection wraps the array in an
 * object field so JsonUtility can read it.
 */
using UnityEngine;

[System.Serializable]
public class PowerUp
{
	public int priceToLevel2;
	public int priceToLevel3;
	public int priceToLevel4;
	public int priceToLevel5;

	public int ingotToLevel2;
    public int ingotToLevel3;
    public int ingotToLevel4;
    public int ingotToLevel5;

	public int level;
	public int price;
	public string description;
	public string rusdescription;
}
[System.Serializable]
public class PowerUpCollection
{
	public PowerUp[] powerUps;
}
