using System;
using UnityEngine;

/// <summary>
/// The map behind the panels: its home view, the level being played and the gun. The battle itself
/// is played outside these scripts.
/// </summary>
public class MapRoot : MonoBehaviour
{
    public bool isLoadingFinish = false;
    public LevelBuilder levelBuilder;
    public ShootGun shootGun;
    public GameObject mouseCollider;
    public GameObject homeView;
    public int CurrentSequence;

    void Start()
    {
        // LevelBuilder has read the level table in its Awake.
        isLoadingFinish = true;
    }

    public void ShowAndHide(int index, Action callback)
    {
        // 1 shows the home view and 0 hides it. The switch is immediate, so the callback runs now.
        homeView.SetActive(index == 1);
        if (callback != null)
        {
            callback();
        }
    }

    public void AgainInit()
    {
        shootGun.ReSetGun();
        CurrentSequence = 0;
        levelBuilder.OnInitLevelData(mGameData.currentLevel + 1);
    }

    public void GoHomeInit()
    {
        // Home leaves the battle, whether from the pause panel or the result panel.
        mGameData.mGameModel = GameModel.UILevel;
        shootGun.ReSetGun();
        CurrentSequence = 0;
        levelBuilder.builtLevel = 0;
        ShowAndHide(1, null);
    }
}
