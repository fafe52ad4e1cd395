/*
 * Every LateUpdate, places this object above target, keeps it unrotated, and offsets it 0.48 units
 * along the target's rotated up direction plus 1.5 units straight up.
 */
using UnityEngine;

public class CrownController : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        float angle = target.eulerAngles.z;

        // At an angle of 0 the offset is (0, 1.98); at 90 degrees it is (-0.48, 1.5).
        float x = -0.48f * Mathf.Sin(angle * Mathf.Deg2Rad) + target.transform.position.x;
        float y = 0.48f * Mathf.Cos(angle * Mathf.Deg2Rad) + target.position.y + 1.5f;

        transform.position = new Vector3(x, y, 0);
        transform.rotation = Quaternion.identity;
    }
}
