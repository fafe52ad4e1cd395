/*
 * Moves the object up and down between minAndMaxY; after its tenth bottom bounce it also spins,
 * until OnStart restores its start position and rotation.
 */
using UnityEngine;

public class BarrierController : MonoBehaviour
{
    [SerializeField]
    private float speedMove;
    private bool isRotate;
    [SerializeField]
    private float speedRotate;
    /// <summary>
    /// x is the lower turning height, y the upper.
    /// </summary>
    public Vector2 minAndMaxY;
    private Vector2 startPos;
    private Vector3 dirMove;
    /// <summary>
    /// Counts bottom bounces; the tenth switches rotation on.
    /// </summary>
    private int countMove;

    private void Awake()
    {
        dirMove = Vector3.down;
        countMove = 0;
        // Saved once so OnStart can return the object here.
        startPos = transform.position;
    }

    public void OnStart()
    {
        countMove = 0;
        isRotate = false;
        transform.position = startPos;
        transform.rotation = Quaternion.identity;
    }

    void Update()
    {
        Move(Time.deltaTime * speedMove);
        if (isRotate)
        {
            transform.Rotate(new Vector3(0,0, Time.smoothDeltaTime * speedRotate));
        }
    }

    /// <summary>
    /// Turns at either bound after crossing it by up to one step, and always sets z to 0.
    /// </summary>
    public void Move(float speed)
    {
        if (transform.position.y <= minAndMaxY.x)
        {
            dirMove = Vector3.up;
            countMove++;
            if (countMove >= 10)
            {
                isRotate = true;
            }
        }
        else if (transform.position.y >= minAndMaxY.y)
        {
            dirMove = Vector3.down;
        }
        transform.position = new Vector3(transform.position.x, transform.position.y + dirMove.y * speed, 0);
    }
}
