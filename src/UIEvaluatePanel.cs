using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rating prompt that UISettelment opens after some wins.
/// </summary>
public class UIEvaluatePanel : BaseView
{
    void Awake()
    {
        transform.Find("CloseButton").GetComponent<Button>().onClick.AddListener(GameController._instance.pm.CloseCurrentPanel);
    }
}
