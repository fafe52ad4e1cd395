using UnityEngine;

/// <summary>
/// One spawn row: x is drawn between minXAndY.x and maxXAndY.x, and the row stands at minXAndY.y.
/// </summary>
[System.Serializable]
public class PostionEnemy
{
    public Vector2 minXAndY;
    public Vector2 maxXAndY;
}
