using UnityEngine;

/// <summary>
/// Base of every panel that PanelManager opens.
/// </summary>
public class BaseView : MonoBehaviour
{
    public virtual void OnEnter()
    {
        gameObject.SetActive(true);
    }
}
