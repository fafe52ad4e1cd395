using UnityEngine;

/// <summary>
/// Has no state of its own; the arrow prefab is set in the Inspector.
/// </summary>
public class BowScriptUI : MonoBehaviour
{
    public GameObject arrow;

    public void SpawnArrow(Transform parent){
        // The copy is made a child of parent and keeps the prefab's local offset from it.
        Instantiate(arrow,parent);

    }
}
