/*
 * Scrolls each cloud left at its own speed. Once a cloud is more than
 * GameController.instance.width + 5 units left of the camera, its x position is mirrored to wrap
 * it around.
 */
using UnityEngine;

[System.Serializable]
public class Cloud {
    public Transform cloud;
    public float speed;
}

public class CloudController : MonoBehaviour
{
    public Cloud[] clouds;
    [SerializeField]
    private float speed;
    void Update()
    {
        for (int i = 0; i < clouds.Length; i++)
        {
            clouds[i].cloud.Translate(Vector3.left * Time.smoothDeltaTime * clouds[i].speed);
            // This is the camera's x minus the cloud's x, so it is positive when the cloud is left
            // of the camera.
            float max_dis = clouds[i].cloud.position.x * -1f + Camera.main.transform.position.x;
            if (max_dis > GameController.instance.width + 5f)
                clouds[i].cloud.position = new Vector3(-clouds[i].cloud.position.x, clouds[i].cloud.position.y, clouds[i].cloud.position.z);
        }
    }
}
