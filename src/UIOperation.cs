/*
 * Lets the player pick one of two control modes and stores the choice in
 * mGameData.currentOperation. It turns the map's mouseCollider off for mode 0 and on for mode 1.
 * Buttons come in pairs: the pressed button is hidden and its partner shown, while the other
 * mode's button stays clickable. initOperation replays the stored choice, and any value other than
 * 0 counts as mode 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOperation : BaseView
{
    /// <summary>
    /// Needs at least four buttons and two guide animators; only buttons 0 and 2 get listeners
    /// here.
    /// </summary>
    public Button[] operationButton;
    public Animator[] playerGuide;
    private GameObject mouseCollider;
    private HCTweenRectTranPosition operationTween;

    void Awake()
    {
        operationTween = transform.Find("MovingBox").GetComponent<HCTweenRectTranPosition>();
        mouseCollider = GameController._instance.mapRoot.mouseCollider;
        operationButton[0].onClick.AddListener(OnButton1Click);
        operationButton[2].onClick.AddListener(OnButton2Click);
    }

    void Start()
    {
        initOperation();
    }

    private void OnButton1Click()
    {
        mouseCollider.SetActive(false);
        mGameData.currentOperation = 0;
        playerGuide[0].SetBool("anim1",true);
        playerGuide[1].SetBool("ainm2", false);
        operationButton[1].gameObject.SetActive(true);
        operationButton[0].gameObject.SetActive(false);
        operationButton[3].gameObject.SetActive(false);
        operationButton[2].gameObject.SetActive(true);
    }

    private void OnButton2Click()
    {
        mGameData.currentOperation = 1;
        mouseCollider.SetActive(true);
        playerGuide[0].SetBool("anim1", false);
        playerGuide[1].SetBool("ainm2", true);
        operationButton[3].gameObject.SetActive(true);
        operationButton[2].gameObject.SetActive(false);
        operationButton[1].gameObject.SetActive(false);
        operationButton[0].gameObject.SetActive(true);
    }

    public void CloseOperationPanel()
    {
        SoundManager.Instance.PlayChangePanelAudio("shcklnch");
        GameController._instance.pm.CloseCurrentPanel();
    }

    public void OnHCTForOperation()
    {
        SoundManager.Instance.PlayChangePanelAudio("Pause");
        SoundManager.Instance.PlayClickButtonAudio();
        // Resets the MovingBox to its start point so the slide replays each time the panel opens.
        operationTween.transform.position = operationTween.Form;
        operationTween.PlayForward();
    }

    public void initOperation()
    {
        if (mGameData.currentOperation == 0)
        {
            OnButton1Click();
        }
        else
        {
            OnButton2Click();
        }
    }
}
