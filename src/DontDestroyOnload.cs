/*
 * Keeps the object carrying this component alive across scene loads, from Awake onward.
 */
using UnityEngine;

public class DontDestroyOnload : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
