using UnityEngine;

/// <summary>
/// Slides its transform from where it is to To. Callers put it at Form first. Runs on unscaled time,
/// so it also plays while the game is paused.
/// </summary>
public class HCTweenRectTranPosition : MonoBehaviour
{
    public Vector3 Form;
    public Vector3 To;
    public float duration = 0.3f;
    private Vector3 start;
    private float elapsed = -1;

    public void PlayForward()
    {
        start = transform.position;
        elapsed = 0;
    }

    void Update()
    {
        if (elapsed < 0)
        {
            return;
        }
        elapsed += Time.unscaledDeltaTime;
        transform.position = Vector3.Lerp(start, To, elapsed / duration);
        if (elapsed >= duration)
        {
            elapsed = -1;
        }
    }
}
