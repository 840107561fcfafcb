/*
 * Runs the shop. Three buttons each defer a purchase by mGameData.speed. Index 0 plays a reward
 * video that grants one of each prop, and indices 1 and 2 start in-app purchases that grant 20 of
 * prop 0 or 15 of prop 1 when the callback reports 1. Each grant opens an award tip with the
 * matching ItemSprite icons and counts. The free-video button is greyed when used and re-enabled
 * in Update once HasVedio is 1 again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店面板
/// </summary>
public class UIShop : BaseView
{
    #region Init
    /// <summary>
    /// Only indices 0 to 2 get listeners in AddButtonListen; index 0 is also the button that Update
    /// and case 0 grey and restore.
    /// </summary>
    public Button[] shopItem;
    /// <summary>
    /// Index 0 is the icon shown for prop 0 and index 1 the icon for prop 1, matching the
    /// DataManager.AddPropNum ids they appear with.
    /// </summary>
    public Image[] ItemSprite;
    private Image BGImage;
    public Image vedioImage;//看视频获取道具材质
    #endregion
    public HCTweenRectTranPosition[] item;

    void Awake()
    {
        BGImage = transform.Find("Panel").GetComponent<Image>();
    }
    void Start()
    {
        AddButtonListen();
    }

    void Update()
    {
        if (UnityAdsAndAdmob._ins.HasVedio == 1 && !shopItem[0].interactable)
        {
            shopItem[0].interactable = true;
            vedioImage.material.DisableKeyword("IMAGE_GREY_ON");
        }
    }

    //关闭shop面板
    public void OnShopPanelClick()
    {
        // Outside LevelBattle the click does nothing. Inside it, isInShop and the opaque
        // background are restored after 0.2 seconds, undoing the 0.8 alpha that ShowBgImage sets.
        if (mGameData.mGameModel == GameModel.LevelBattle)
        {
            GameController._instance.OpenUIBattle();
            PanelManager.instance.uIBattle.propGameObj.SetActive(true);
            Time.timeScale = 1;
            GameController._instance.mLogicScheduler.Schedule(delegate ()
            {
                PanelManager.instance.uiMain.isInShop = false;
                BGImage.color = new Color(1, 1, 1, 1);
            }, 0.2f);
        }
    }
    public void ShowBgImage()
    {
        BGImage.color = new Color(1, 1, 1, 0.8f);
    }

    private void AddButtonListen()
    {

        // These handlers do not check mGameData.isAlreadyPress, so each click schedules its own
        // purchase call.
        shopItem[0].onClick.AddListener(delegate ()
        {

            GameController._instance.mLogicScheduler.Schedule(delegate
            {

                BuyShopItem(0);
                //看视频购买
                UnityAdsAndAdmob.GADesignEvent(-1, new string[] { "Shop_Event", "Click_FreeProp" });
            }, mGameData.speed);
        });
        shopItem[1].onClick.AddListener(delegate
        {

            GameController._instance.mLogicScheduler.Schedule(delegate
            {

                //购买道具方法
                BuyShopItem(1);
                UnityAdsAndAdmob.GADesignEvent(-1, new string[] { "Shop_Event", "Click_BuyShotProp", mGameData.MaxLevel.ToString() });

            }, mGameData.speed);
        });
        shopItem[2].onClick.AddListener(delegate
        {

            GameController._instance.mLogicScheduler.Schedule(delegate
            {

                //购买道具方法
                BuyShopItem(2);
                UnityAdsAndAdmob.GADesignEvent(-1, new string[] { "Shop_Event", "Click_BuySplitProp", mGameData.MaxLevel.ToString() });
            }, mGameData.speed);
        });
    }



    #region HCTween
    public void OnHCTweenForShop(int index)
    {
        foreach (HCTweenRectTranPosition itemTween in item)
        {
            itemTween.transform.position = itemTween.Form;
            itemTween.PlayForward();
        }
    }
    #endregion
    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="index">类型：0：免费局外炸弹1个撞击和1个分裂、1：撞击弹20个、2:分裂弹15个、3：科技</param>
    private void BuyShopItem(int index)
    {
        SoundManager.Instance.PlayClickButtonAudio();
        Debug.LogError("购买商品:" + index);
        switch (index)
        {
            case 0:
                // HasVedio is cleared and the button greyed before the video starts, so Update
                // re-enables it only after HasVedio returns to 1.
                UnityAdsAndAdmob._ins.HasVedio = 0;
                shopItem[0].interactable = false;
                vedioImage.material.EnableKeyword("IMAGE_GREY_ON");

                UnityAdsAndAdmob._ins.ShowExtraVedio(delegate ()
                {
                    DataManager.AddPropNum(0, 1);
                    DataManager.AddPropNum(1, 1);
                    OnTwoAwardTips(2, ItemSprite[0].sprite, ItemSprite[1].sprite, 1, 1);
                }, null, 0);
                break;
            case 1:
                // This case asks the purchaser for product 1, and case 2 asks for product 0. The
                // callback grants only when it reports 1; a 0 changes nothing.
                UnityAdsAndAdmob.purchaser.DoIapPurchase(1, delegate (int i)
                {
                    if (i == 0)
                    {

                    }
                    else if (i == 1)
                    {
                        DataManager.AddPropNum(0, 20);
                        OnOneAwardTips(1, ItemSprite[0].sprite, 20);
                    }
                });
                break;
            case 2:
                UnityAdsAndAdmob.purchaser.DoIapPurchase(0, delegate (int i)
                {
                    if (i == 0)
                    {
                    }
                    else if (i == 1)
                    {
                        DataManager.AddPropNum(1, 15);
                        OnOneAwardTips(1, ItemSprite[1].sprite, 15);
                    }
                });
                break;
            case 3:
                // Case 3 starts purchase 2 but grants nothing in either outcome.
                UnityAdsAndAdmob.purchaser.DoIapPurchase(2, delegate (int i)
                {
                    if (i == 0)
                    {
                    }
                    else if (i == 1)
                    {

                    }
                });
                break;
            default:

                break;
        }
        //道具购买成功，重新刷新游戏进行中道具数量
        //因为拆分道具早就购买了，需要判断
        if (mGameData.mGameModel == GameModel.LevelBattle)
        {
            PanelManager.instance.uIBattle.InitPropCount();
        }
        DataManager.SavePlayerData();
    }
    /// <summary>
    /// itemCount is the number of entries shown. ItemNum is that entry's quantity.
    /// </summary>
    public void OnOneAwardTips(int itemCount, Sprite ItemSprite, int ItemNum)
    {
        GameController._instance.OpenUIAwardTip(itemCount, new Sprite[] { ItemSprite }, new int[] { ItemNum });
    }
    /// <summary>
    /// Works like OnOneAwardTips with two icon and count pairs in matching order; case 0 passes 2
    /// as itemCount for them.
    /// </summary>
    public void OnTwoAwardTips(int itemCount, Sprite ItemSprite, Sprite ItemSprite2, int ItemNum, int ItemNum2)
    {
        GameController._instance.OpenUIAwardTip(itemCount, new Sprite[] { ItemSprite, ItemSprite2 }, new int[] { ItemNum, ItemNum2 });
    }
}
