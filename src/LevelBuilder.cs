using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads the level table and builds the level to be played.
/// </summary>
public class LevelBuilder : MonoBehaviour
{
    // One line a level, read from Levels.txt beside the program.
    public List<string> LevelDBPlist;
    // The 1-based number of the level on the map; 0 while none is.
    public int builtLevel = 0;

    void Awake()
    {
        LevelDBPlist = new List<string>(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Levels.txt")));
    }

    public void OnInitLevelData(int level)
    {
        builtLevel = level;
        Debug.Log("[map] build " + LevelDBPlist[level - 1]);
    }
}
