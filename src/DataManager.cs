/*
 * Keeps the player's progress in PlayerPrefs. LoadPlayerData copies the saved values into
 * mGameData, builds one lock item per line of the level table, and then reads the lock string over
 * those items. SavePlayerData writes mGameData back, but the locks are written only by
 * SaveSuccessStars, so each save call covers its own data. A key missing from PlayerPrefs falls
 * back to zero, false or an empty string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads and saves the player's data and the level locks through PlayerPrefs.
/// </summary>
public static class DataManager
{
    public class LevelItem
    {
        public bool islock = true;
    }

    // One item a level of LevelDBPlist.
    public static List<LevelItem> _LevelItems = new List<LevelItem>();

    public static void LoadPlayerData()
    {
        mGameData.MaxLevel = PlayerPrefs.GetInt("MaxLevel", 0);
        mGameData.GiftTime = PlayerPrefs.GetString("GiftTime", "");
        mGameData.aldreadySign = PlayerPrefs.GetInt("aldreadySign", 0) == 1;
        mGameData.currentOperation = PlayerPrefs.GetInt("currentOperation", 0);
        mGameData.aldreadyAccess = PlayerPrefs.GetInt("aldreadyAccess", 0) == 1;
        for (int i = 0; i < mGameData.propNum.Length; i++)
        {
            mGameData.propNum[i] = PlayerPrefs.GetInt("propNum" + i, 0);
        }
        _LevelItems = new List<LevelItem>();
        foreach (string level in GameController._instance.mapRoot.levelBuilder.LevelDBPlist)
        {
            _LevelItems.Add(new LevelItem());
        }
        // The list is rebuilt first because this call only sets items already in it. It also needs
        // the level table already read, which LevelBuilder does in its Awake.
        LoadLevelStarInfo();
    }

    public static void SavePlayerData()
    {
        PlayerPrefs.SetInt("MaxLevel", mGameData.MaxLevel);
        PlayerPrefs.SetString("GiftTime", mGameData.GiftTime);
        PlayerPrefs.SetInt("aldreadySign", mGameData.aldreadySign ? 1 : 0);
        PlayerPrefs.SetInt("currentOperation", mGameData.currentOperation);
        PlayerPrefs.SetInt("aldreadyAccess", mGameData.aldreadyAccess ? 1 : 0);
        for (int i = 0; i < mGameData.propNum.Length; i++)
        {
            PlayerPrefs.SetInt("propNum" + i, mGameData.propNum[i]);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// id indexes propNum, so only 0 and 1 are valid here.
    /// </summary>
    public static void AddPropNum(int id, int num)
    {
        mGameData.propNum[id] += num;
        // Saved at once: grants come in ad and purchase callbacks, after their caller has saved.
        SavePlayerData();
    }

    public static void SaveSuccessStars()
    {
        // One character a level: 1 locked, 0 open.
        string locks = string.Empty;
        foreach (LevelItem item in _LevelItems)
        {
            locks += item.islock ? "1" : "0";
        }
        PlayerPrefs.SetString("LevelLocks", locks);
        PlayerPrefs.Save();
    }

    public static void LoadLevelStarInfo()
    {
        string locks = PlayerPrefs.GetString("LevelLocks", string.Empty);
        // With locks "101" and five levels, level 0 is open, level 1 is open and level 2 is
        // locked. Levels 3 and 4 lie past the string's end, so they are locked too. An empty save
        // therefore locks every level but the first.
        for (int i = 0; i < _LevelItems.Count; i++)
        {
            // The first level is always open.
            _LevelItems[i].islock = i > 0 && (i >= locks.Length || locks[i] == '1');
        }
    }
}
