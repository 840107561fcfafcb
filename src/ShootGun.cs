using UnityEngine;

/// <summary>
/// The player's gun: its press and shooting state, and the moving collider it carries.
/// </summary>
public class ShootGun : MonoBehaviour
{
    public Transform MovingColliderTrans;
    public bool isUpPress = false;
    public bool isShooting = false;

    void Awake()
    {
        MovingColliderTrans = transform.Find("MovingCollider");
    }

    public void ReSetGun()
    {
        isShooting = false;
        isUpPress = false;
    }
}
