using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle overlay: the props bar with the two prop counts, and the pause and shop buttons.
/// </summary>
public class UIBattle : BaseView
{
    public GameObject propGameObj;
    private Text[] propText;
    private Button pauseButton;
    private Button shopButton;

    void Awake()
    {
        propGameObj = transform.Find("Props").gameObject;
        propText = new Text[] { transform.Find("Props/Prop0").GetComponent<Text>(), transform.Find("Props/Prop1").GetComponent<Text>() };
        pauseButton = transform.Find("PauseButton").GetComponent<Button>();
        shopButton = transform.Find("ShopButton").GetComponent<Button>();
        pauseButton.onClick.AddListener(OnPauseButtonClick);
        shopButton.onClick.AddListener(OnShopButtonClick);
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // The pause and shop buttons hide the props bar; a battle entered again shows it.
        propGameObj.SetActive(true);
        InitPropCount();
    }

    public void InitPropCount()
    {
        for (int i = 0; i < propText.Length; i++)
        {
            propText[i].text = mGameData.propNum[i].ToString();
        }
    }

    private void OnPauseButtonClick()
    {
        // UISetting's continue undoes each of these.
        GameController._instance.OpenUISetting();
        PanelManager.instance.uISetting.OnHCTForSetting();
        Time.timeScale = 0;
        mGameData.OnBattle = false;
        propGameObj.SetActive(false);
    }

    private void OnShopButtonClick()
    {
        // UIShop.OnShopPanelClick undoes each of these.
        GameController._instance.OpenUIShop();
        PanelManager.instance.uiMain.isInShop = true;
        PanelManager.instance.uIShop.ShowBgImage();
        PanelManager.instance.uIShop.OnHCTweenForShop(1);
        propGameObj.SetActive(false);
        Time.timeScale = 0;
    }
}
