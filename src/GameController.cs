using UnityEngine;

/// <summary>
/// Starts the game: loads the saved data, opens the main menu and drives the scheduler. Every
/// panel is opened through it.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController _instance;
    public LogicScheduler mLogicScheduler;
    public MapRoot mapRoot;
    public PanelManager pm;
    public WebRequestMonitor _webRequestMonitor;

    void Awake()
    {
        _instance = this;
        mLogicScheduler = new LogicScheduler();
        _webRequestMonitor = new WebRequestMonitor();
        pm = GetComponent<PanelManager>();
    }

    void Start()
    {
        DataManager.LoadPlayerData();
        OpenUIMain();
    }

    void Update()
    {
        // Unscaled, so that taps on the pause panel still run while timeScale is 0.
        mLogicScheduler.Tick(Time.unscaledDeltaTime);
    }

    public void OpenUIMain()
    {
        pm.uIMusic.gameObject.SetActive(false);
        pm.OpenPanel(pm.uiMain);
    }

    public void OpenUIMusic()
    {
        // The music bar lies over level select, shop and battle; it is not a stacked panel.
        pm.uIMusic.OnEnter();
    }

    public void OpenUIBattle()
    {
        pm.OpenPanel(pm.uIBattle);
    }

    public void OpenLevelSelect()
    {
        pm.OpenPanel(pm.uILevelSelect);
    }

    public void OpenUIShop()
    {
        pm.OpenPanel(pm.uIShop);
    }

    public void OpenUIOperation()
    {
        pm.OpenPanel(pm.uIOperation);
    }

    public void OpenUISetting()
    {
        pm.OpenPanel(pm.uISetting);
    }

    public void OpenUIAwardTip(int itemCount, Sprite[] sprites, int[] nums)
    {
        pm.OpenPanel(pm.uIAwardTip);
        pm.uIAwardTip.ShowAward(itemCount, sprites, nums);
    }

    public void OpenUIEvaluatePanel()
    {
        pm.OpenPanel(pm.uIEvaluatePanel);
    }
}
