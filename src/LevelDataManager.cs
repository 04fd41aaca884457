/*
 * Keeps progress for 30 levels as one JSON Arena string in PlayerPrefs under saveKey. Every query
 * re-reads and parses that string. Every change parses it, edits one LevelStats entry and writes
 * the whole string back with PlayerPrefs.Save. Awake registers the static current instance and
 * creates default data when no save exists, so callers must run after it. Levels are numbered from
 * 1, so level n is levels[n-1].
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class LevelStats{
	
	public bool IsLevelFinished;
    public bool IsChestBought;
	public bool[] chest_id;

}
[System.Serializable]
public class Arena{
	
	public LevelStats[] levels;

}
public class LevelDataManager : MonoBehaviour
{
	public static LevelDataManager current;
	[HideInInspector]
	public string nameOfArenaForDataStore = "DarkCastle";
	const string saveKey = "DarkCastle";
    // Use this for initialization
    void Awake()
    {
		current = this;
		string savedJson = PlayerPrefs.GetString (saveKey, null);
		// A null default only comes back when the key is absent, so an existing save is never
		// replaced here.
		if (savedJson == null) {
			CreateAndInitAllData ();
		}
    }

	/// <summary>
	/// Matches the 30 entries built in CreateAndInitAllData and the bound Level checks.
	/// </summary>
	public int GetNumOfLeveles() {
		return 30;
	}

    void Start()
    {
    }

    public bool IsChestBought(int LevelNum)
    {
        string savedJson = PlayerPrefs.GetString(saveKey, null);
        Arena  arenaData = JsonUtility.FromJson<Arena>(savedJson);
        // Level numbers outside 1..30 index past the array and throw.
        if (arenaData.levels[LevelNum - 1].IsChestBought)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void BuyChest(int LevelNum)
    {
        string savedJson = PlayerPrefs.GetString(saveKey, null);
        Arena arenaData = JsonUtility.FromJson<Arena>(savedJson);
        arenaData.levels[LevelNum - 1].IsChestBought = true;
        string json = JsonUtility.ToJson(arenaData);
        PlayerPrefs.SetString(saveKey , json);
        PlayerPrefs.Save();
    }

	public void ChestFound (int LevelNum, int ChestID) {
		Arena all = GetArena (LevelNum);
		// Older saves may lack chest data; the two chests are then added unfound, as Level assumes.
		if (all.levels [LevelNum - 1].chest_id == null || all.levels [LevelNum - 1].chest_id.Length < 2) {
			// Resize creates a two-element array from null, or keeps existing flags and pads with
			// false, so ChestID must be 0 or 1.
			System.Array.Resize (ref all.levels [LevelNum - 1].chest_id, 2);
		}
		all.levels [LevelNum - 1].chest_id [ChestID] = true;
		string json = JsonUtility.ToJson (all);
		PlayerPrefs.SetString (saveKey, json);
		PlayerPrefs.Save ();
	}

	public bool IsChestFound (int LevelNum, int ChestID)
	{
		bool[] chests = GetLevel (LevelNum).chest_id;
		// Missing chest data or an index past the array counts as not found instead of throwing.
		if (chests != null && ChestID < chests.Length && chests [ChestID]) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// The argument is not used; the whole arena is returned for an in-place edit.
	/// </summary>
	Arena GetArena(int numOfLevel) {
		string savedJson = PlayerPrefs.GetString (saveKey, null);
		return JsonUtility.FromJson<Arena>(savedJson);
	}

	/// <summary>
	/// The returned object is a parsed copy, so changes to it are lost; persist through the
	/// mutating methods.
	/// </summary>
	public LevelStats GetLevel(int numOfLevel) {
		string savedJson = PlayerPrefs.GetString (saveKey, null);
		Arena  arenaData = JsonUtility.FromJson<Arena>(savedJson);
		return arenaData.levels [numOfLevel - 1];
	}

	public void MarkLevelAsFinished(int LevelNum)
	{
		string savedJson = PlayerPrefs.GetString (saveKey, null);
		Arena  arenaData = JsonUtility.FromJson<Arena> (savedJson);
		arenaData.levels [LevelNum - 1].IsLevelFinished = true;
		string json = JsonUtility.ToJson(arenaData);
		PlayerPrefs.SetString(saveKey , json);
		PlayerPrefs.Save();
	}

	public bool IsLevelFinishedBefore(int LevelNum)
	{
		string savedJson = PlayerPrefs.GetString (saveKey, null);
		Arena  arenaData = JsonUtility.FromJson<Arena>(savedJson);
		if (arenaData.levels [LevelNum - 1].IsLevelFinished) {
			return true;
		} else {
			return false;
		}
	}

	void CreateAndInitAllData() {
		// Every level starts unfinished with no chests or purchases.
		Arena arenaData = new Arena();
		// The count must stay equal to GetNumOfLeveles.
		arenaData.levels = new LevelStats[30];
		for (int i = 0; i < arenaData.levels.Length; i++) {
			arenaData.levels [i] = new LevelStats ();
			arenaData.levels [i].chest_id = new bool[2];
		}
		string json = JsonUtility.ToJson(arenaData);
		PlayerPrefs.SetString(saveKey , json);
		PlayerPrefs.Save();
	}
}
