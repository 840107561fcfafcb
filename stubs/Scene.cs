// Stand-in for the game's Unity scene and its prefabs, which are not rebuilt here: one object a
// panel, named as its class, with the children that the scripts Find, the Inspector fields wired,
// and the handlers that the prefabs wire. Art is blank: the sprites Prop0 and Prop1 are
// placeholders. Load also rereads the saved data, as a new start of the player does.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static void Load()
    {
        GameObject.roots.Clear();
        PlayerPrefs.Load();
        Time.timeScale = 1;
        Sprite[] props = { new Sprite { name = "Prop0" }, new Sprite { name = "Prop1" } };

        GameObject game = Root("GameController");
        GameController controller = game.AddComponent<GameController>();
        PanelManager pm = game.AddComponent<PanelManager>();
        SoundManager sound = game.AddComponent<SoundManager>();
        sound.musicAudio = game.AddComponent<AudioSource>();
        sound.effectAudio = game.AddComponent<AudioSource>();
        sound.fireworksAudio = game.AddComponent<AudioSource>();
        sound.brickAudio = game.AddComponent<AudioSource>();
        game.AddComponent<UnityAdsAndAdmob>();
        game.AddComponent<Purchaser>();

        GameObject map = Root("MapRoot");
        MapRoot mapRoot = controller.mapRoot = map.AddComponent<MapRoot>();
        mapRoot.levelBuilder = map.AddComponent<LevelBuilder>();
        mapRoot.homeView = Child(map, "HomeView");
        mapRoot.mouseCollider = Child(map, "MouseCollider");
        mapRoot.mouseCollider.SetActive(false);
        mapRoot.shootGun = Add<ShootGun>(map, "ShootGun");
        Child(map, "ShootGun/MovingCollider");

        GameObject main = Root("UIMain");
        Tween(Child(main, "TopBox"), 2000, 1000);
        Tween(Child(main, "BottomBox"), -2000, -1000);
        foreach (string name in new[] { "StartButton", "LevelSelectButton", "Shop", "Music", "Star" })
            Add<Button>(main, "BottomBox/" + name);
        Child(main, "BottomBox/Music/Close");
        UIMain uiMain = pm.uiMain = main.AddComponent<UIMain>();
        uiMain.vedioButton = Greyed(main, "VedioButton", out uiMain.vedioImage);
        uiMain.giftGameBbj = Child(main, "Gift");
        uiMain.giftGameBbj.SetActive(false);
        uiMain.GiftHtc = Tween(uiMain.giftGameBbj, -2000, 0);
        uiMain.giftOkButton = Add<Button>(main, "Gift/OkButton");
        uiMain.giftDoubleButton = Add<Button>(main, "Gift/DoubleButton");
        uiMain.propSprite = props;

        GameObject music = Root("UIMusic");
        Tween(music, 2000, 1000);
        Add<Button>(music, "Music");
        Child(music, "Music/Close");
        Add<Button>(music, "BackHome");
        Add<Button>(music, "Star");
        pm.uIMusic = music.AddComponent<UIMusic>();

        GameObject levelSelect = Root("UILevelSelect");
        Tween(Child(levelSelect, "MovingBox"), -2000, 0);
        for (int i = 1; i <= 30; i++)
            Add<Button>(levelSelect, "MovingBox/Level" + i);
        pm.uILevelSelect = levelSelect.AddComponent<UILevelSelect>();

        GameObject shopRoot = Root("UIShop");
        Add<Image>(shopRoot, "Panel");
        UIShop shop = pm.uIShop = shopRoot.AddComponent<UIShop>();
        Add<Button>(shopRoot, "Panel").onClick.AddListener(shop.OnShopPanelClick);
        shop.shopItem = new Button[3];
        shop.item = new HCTweenRectTranPosition[3];
        for (int i = 0; i < 3; i++)
        {
            shop.shopItem[i] = i == 0 ? Greyed(shopRoot, "Item0", out shop.vedioImage) : Add<Button>(shopRoot, "Item" + i);
            shop.item[i] = Tween(Child(shopRoot, "Item" + i), -2000, -300 * i);
        }
        shop.ItemSprite = new[] { Add<Image>(shopRoot, "Prop0Icon"), Add<Image>(shopRoot, "Prop1Icon") };
        shop.ItemSprite[0].sprite = props[0];
        shop.ItemSprite[1].sprite = props[1];

        GameObject operationRoot = Root("UIOperation");
        Tween(Child(operationRoot, "MovingBox"), -2000, 0);
        UIOperation operation = pm.uIOperation = operationRoot.AddComponent<UIOperation>();
        operation.operationButton = new[] { "Mode0", "Mode0Selected", "Mode1", "Mode1Selected" }
            .Select(name => Add<Button>(operationRoot, "MovingBox/" + name)).ToArray();
        operation.playerGuide = new[] { Add<Animator>(operationRoot, "MovingBox/Guide0"), Add<Animator>(operationRoot, "MovingBox/Guide1") };
        Add<Button>(operationRoot, "MovingBox/CloseButton").onClick.AddListener(operation.CloseOperationPanel);

        GameObject setting = Root("UISetting");
        Tween(Child(setting, "MovingBox"), 2000, 0);
        foreach (string name in new[] { "ContinueButton", "BackHomeButton", "AgainButton" })
        {
            Add<Button>(setting, "MovingBox/" + name);
            Add<Animator>(setting, "MovingBox/" + name);
        }
        pm.uISetting = setting.AddComponent<UISetting>();

        GameObject settelmentRoot = Root("UISettelment");
        Add<Button>(settelmentRoot, "Parent/SuccessPanel/NextButton");
        Add<Text>(settelmentRoot, "Parent/SuccessPanel/Title");
        Child(settelmentRoot, "Parent/SuccessPanel/ImageTitle");
        Add<Button>(settelmentRoot, "Parent/FailPanel/AgainButton");
        Add<Text>(settelmentRoot, "Parent/FailPanel/Title");
        UISettelment settelment = pm.uISettelment = settelmentRoot.AddComponent<UISettelment>();
        settelment.successBG = Hidden(settelmentRoot, "SuccessBG");
        settelment.failBG = Hidden(settelmentRoot, "FailBG");
        settelment.victoryEffect = Hidden(settelmentRoot, "VictoryEffect");
        settelment.propRewardButton = Greyed(settelmentRoot, "PropRewardButton", out settelment.vedioImage);
        settelment.propRewardButton.gameObject.SetActive(false);

        GameObject battle = Root("UIBattle");
        Add<Text>(battle, "Props/Prop0");
        Add<Text>(battle, "Props/Prop1");
        Add<Button>(battle, "PauseButton");
        Add<Button>(battle, "ShopButton");
        pm.uIBattle = battle.AddComponent<UIBattle>();

        GameObject awardTip = Root("UIAwardTip");
        for (int i = 0; i < 2; i++)
        {
            Add<Image>(awardTip, "Item" + i);
            Add<Text>(awardTip, "Item" + i + "/Num");
        }
        Add<Button>(awardTip, "OkButton");
        pm.uIAwardTip = awardTip.AddComponent<UIAwardTip>();

        GameObject evaluate = Root("UIEvaluatePanel");
        Add<Button>(evaluate, "CloseButton");
        pm.uIEvaluatePanel = evaluate.AddComponent<UIEvaluatePanel>();

        // GameController and MapRoot wake before the panels; the panels wake when first opened.
        game.SetActive(true);
        map.SetActive(true);
        settelmentRoot.SetActive(true);
    }

    private static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    private static GameObject Child(GameObject root, string path)
    {
        Transform at = root.transform;
        foreach (string name in path.Split('/'))
        {
            Transform next = at.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.parent = at;
            }
            at = next;
        }
        return at.gameObject;
    }

    private static GameObject Hidden(GameObject root, string path)
    {
        GameObject hidden = Child(root, path);
        hidden.SetActive(false);
        return hidden;
    }

    private static T Add<T>(GameObject root, string path) where T : Component, new()
    {
        return Child(root, path).AddComponent<T>();
    }

    // An ad button starts greyed and unusable, until the ad side reports an ad ready.
    private static Button Greyed(GameObject root, string path, out Image image)
    {
        image = Add<Image>(root, path);
        image.material.EnableKeyword("IMAGE_GREY_ON");
        Button button = Add<Button>(root, path);
        button.interactable = false;
        return button;
    }

    private static HCTweenRectTranPosition Tween(GameObject target, float fromY, float toY)
    {
        HCTweenRectTranPosition tween = target.AddComponent<HCTweenRectTranPosition>();
        tween.Form = new Vector3(0, fromY, 0);
        tween.To = new Vector3(0, toY, 0);
        target.transform.position = tween.To;
        return tween;
    }
}
