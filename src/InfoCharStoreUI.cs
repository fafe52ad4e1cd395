using UnityEngine;

/// <summary>
/// The info bubble of a store: follows the slot it was opened on while the carousel scrolls.
/// </summary>
public class InfoCharStoreUI : MonoBehaviour
{
    public Transform parent;

    private void Update()
    {
        if (parent != null)
        {
            transform.position = parent.position;
        }
    }
}
