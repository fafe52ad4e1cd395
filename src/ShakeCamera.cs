using UnityEngine;

/// <summary>
/// Each frame Update pushes the camera by shakeAmount while FixedUpdate damps it back toward x = 0,
/// y = 0.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public static ShakeCamera instance;
    public Vector2 velocity;//vận tốc camera sẽ di chuyển
    public float smoothTimeX; //thời gian camera de dừng 
    public float smoothTimeY;
    public Transform cam;
    private float shakeTimer;
    private Vector2 shakeAmount;//xác định rung camera lắc trên trục nào
    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }
    private void OnEnable()
    {
        //set shaketimer
        shakeTimer = -1;
    }

    private void FixedUpdate()
    {
        float x = Mathf.SmoothDamp(cam.position.x, 0, ref velocity.x, smoothTimeX);//cho vị trí mong muốn và delta. tức là cho camera từ cái giá trị này di chuyển về giá trị này(0)
        float y = Mathf.SmoothDamp(cam.position.y, 0, ref velocity.y, smoothTimeY);
        cam.position = new Vector3(x, y, cam.position.z);
    }
    public void Update()
    {
        // shakeTimer counts Update frames, not seconds: shakeDur 10 offsets the camera for about
        // 10 frames.
        if (shakeTimer > 0)
        {
            Vector2 shakePos = shakeAmount;
            cam.position = new Vector3(cam.position.x + shakePos.x, cam.position.y + shakePos.y, cam.position.z);
            shakeTimer--;
        }
    }
    /// <summary>
    /// The push points opposite the angle: angle 0 with power 0.5 gives (-0.5, 0) per frame.
    /// </summary>
    public void Shake(float shakePwr, float shakeDur, float angle)
    {
        //shake camera
        shakeAmount = new Vector2(Mathf.Cos(Mathf.Deg2Rad * angle), Mathf.Sin(Mathf.Deg2Rad * angle)) * shakePwr * -1;
        shakeTimer = shakeDur;
    }
}
