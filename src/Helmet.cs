using UnityEngine;

/// <summary>
/// The head piece of an outfit: it stops countBlockArrow arrows of the other side, and the next
/// one knocks it off (Arrow).
/// </summary>
public class Helmet : MonoBehaviour
{
    public StickMan stickMan;
    public int countBlockArrow;
}
