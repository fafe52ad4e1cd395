using UnityEngine;

/// <summary>
/// On the pooled health-bar prefab: keeps the bar over its character while the character lives.
/// </summary>
public class HeathBar : MonoBehaviour
{
    public StickMan stickMan;

    // LateUpdate, so a moving character has already moved this frame.
    private void LateUpdate()
    {
        if (stickMan != null && !stickMan.isDie)
        {
            stickMan.SetPostionHealthBar(gameObject);
        }
    }
}
