/*
 * Builds box-collider walls on the left, right and bottom edges of the main camera's view, once,
 * in Awake. Each wall is a new child GameObject on layer 12. Its size comes from the screen's
 * extent in world units, and it is placed just outside the screen edge, so objects that collide
 * with that layer stay inside the visible area.
 */
using UnityEngine;

public class CreateEdge : MonoBehaviour
{
    public LayerMask layerGift;
    /// <summary>
    /// The wall thickness in world units, which is also used as the z scale.
    /// </summary>
    public float colDepth = 4.0f;
    public float zPosition;

    private Vector2 screenSize;

    private Transform topCollider;
    private Transform bottomCollider;
    private Transform leftCollider;
    private Transform rightCollider;

    private Vector3 cameraPos;

    void Awake()
    {
        bottomCollider = new GameObject().transform;
        rightCollider = new GameObject().transform;
        leftCollider = new GameObject().transform;

        bottomCollider.gameObject.AddComponent<BoxCollider2D>();
        rightCollider.gameObject.AddComponent<BoxCollider2D>();
        leftCollider.gameObject.AddComponent<BoxCollider2D>();


        bottomCollider.gameObject.layer = 12;
        rightCollider.gameObject.layer = 12;
        leftCollider.gameObject.layer = 12;

        bottomCollider.parent = transform;
        rightCollider.parent = transform;
        leftCollider.parent = transform;

        // The camera position is read only once, so the walls do not follow a camera that moves
        // later.
        cameraPos = Camera.main.transform.position;

        // This is half the view width in world units, measured between the two bottom screen
        // corners: an orthographic camera of size 5 on a 16:9 screen gives about 8.9.
        screenSize.x = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0))) * 0.5f;
        screenSize.y = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height))) * 0.5f;
        rightCollider.localScale = new Vector3(colDepth, screenSize.y * 2.0f, colDepth);
        // Offsetting by half the wall thickness puts the inner face on the screen edge: with
        // colDepth 4 and a half width of 8.9, the wall's centre sits 10.9 units right of the
        // camera.
        rightCollider.position = new Vector3(cameraPos.x + screenSize.x + rightCollider.localScale.x * 0.5f, cameraPos.y, zPosition);
        leftCollider.localScale = new Vector3(colDepth, screenSize.y * 2.0f, colDepth);
        leftCollider.position = new Vector3(cameraPos.x - screenSize.x - leftCollider.localScale.x * 0.5f, cameraPos.y, zPosition);

        bottomCollider.localScale = new Vector3(screenSize.x * 2.0f, colDepth, colDepth);
        bottomCollider.position = new Vector3(cameraPos.x, cameraPos.y - screenSize.y - bottomCollider.localScale.y * 0.5f, zPosition);
    }


}
