using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the panels and the stack of open ones; the top of the stack is the current panel.
/// </summary>
public class PanelManager : MonoBehaviour
{
    public static PanelManager instance;

    public UIMain uiMain;
    public UIMusic uIMusic;
    public UILevelSelect uILevelSelect;
    public UIShop uIShop;
    public UIOperation uIOperation;
    public UISettelment uISettelment;
    public UIBattle uIBattle;
    public UISetting uISetting;
    public UIAwardTip uIAwardTip;
    public UIEvaluatePanel uIEvaluatePanel;

    public Stack<BaseView> panelStack = new Stack<BaseView>();

    void Awake()
    {
        instance = this;
    }

    public void OpenPanel(BaseView panel)
    {
        // A panel that is already open comes back to the top: the panels above it close.
        if (panelStack.Contains(panel))
        {
            while (panelStack.Peek() != panel)
            {
                CloseCurrentPanel();
            }
        }
        else
        {
            panelStack.Push(panel);
        }
        panel.OnEnter();
    }

    public void CloseCurrentPanel()
    {
        if (panelStack.Count == 0)
        {
            return;
        }
        panelStack.Pop().gameObject.SetActive(false);
    }
}
