/*
 * Animates the character's idle pose and keeps each two-segment leg bent correctly as the torso
 * moves. Start caches the StickMan and the torso's rest position, and OnIdle sets the direction,
 * angle and height that Update steps from. Each frame, while the character is alive, unfrozen and
 * Idle, the torso bobs between its rest height and 0.2 below, and the swing angle goes to the bow.
 * Both legs are then re-solved by placing the knee where two circles of radius r0 meet, centred on
 * the upper and lower leg pivots.
 */
using UnityEngine;
using DG.Tweening;

public class StickManAnimation : MonoBehaviour
{
    public StateStickMan stateStickMan;

    StickMan stickMan;

    public Transform torso;

    public Transform L_LegLower;

    public Transform L_LegUpper;

    public Transform R_LegLower;

    public Transform R_LegUpper;

    float r0; // Distance between upper leg and lower leg

    #region Idle Anim
    Vector3 startPosTorso;
    float curAngle;
    float curPos;
    [SerializeField] float speed;
    [SerializeField] float speedAngle;
    /// <summary>
    /// Sign of the torso's vertical step; it is 0 until OnIdle sets it, and it is flipped at each
    /// end of the bob.
    /// </summary>
    float dir;
    #endregion

    private void Start()
    {
        stickMan = GetComponent<StickMan>();
        startPosTorso = torso.localPosition;
        r0 = 1.27f;
    }

    public void OnStart()
    {
        OnIdle();
    }

    private void Update()
    {
        if(!stickMan.isDie && !stickMan.isFreeze)
        {
            if (stateStickMan != StateStickMan.Shooting)
            {
                if (stateStickMan == StateStickMan.Idle)
                {
                    // The angle changes opposite to the height, so the bow swings back as the
                    // torso rises and forward as it falls.
                    curPos += Time.smoothDeltaTime * speed * dir;
                    curAngle += Time.smoothDeltaTime * speedAngle * -dir;
                    // Clamping to the bound before flipping keeps the torso inside the 0.2-unit
                    // range even after a long frame.
                    if (curPos < startPosTorso.y - 0.2f)
                    {
                        dir = -dir;
                        curPos = startPosTorso.y - 0.2f;
                    }
                    else if (curPos > startPosTorso.y)
                    {
                        dir = -dir;
                        curPos = startPosTorso.y;
                    }

                    torso.localPosition = new Vector3(startPosTorso.x, curPos, 0);
                    stickMan.bow.OnStickManIdle(curAngle);
                    CaculateLLeg();
                    CaculateRLeg();
                }
            }
        }
    }

    public void OnIdle()
    {
        stateStickMan = StateStickMan.Idle;
        curAngle = 0.9599311f;
        curPos = torso.localPosition.y;
        dir = -1;
    }

    /// <summary>
    /// Puts the torso back at its rest position and re-solves both legs without changing
    /// stateStickMan; StickMan.Active calls it when the character dies.
    /// </summary>
    public void OnShooting()
    {
        torso.localPosition = startPosTorso;
        CaculateLLeg();
        CaculateRLeg();
    }

    /// <summary>
    /// The last argument picks one of the two circle intersections and is flipped with dirFire, so
    /// the knee bends the same way relative to the facing. The quarter-turn offsets turn each
    /// pivot-to-knee angle into a segment rotation. A knee straight below the upper pivot gives
    /// Atan2 = -π/2, so the upper leg's rotation is 0.
    /// </summary>
    public void CaculateLLeg()
    {
        float cp1x = L_LegUpper.position.x; // Center position x of upper leg
        float cp1y = L_LegUpper.position.y; // Center position y of upper leg
        float cp2x = L_LegLower.position.x; // Center position x of lower leg
        float cp2y = L_LegLower.position.y; // Center position y of lower leg

        Vector2 intersection = new Vector2();

        if (stickMan.dirFire == DirectionFire.Right)
        {
            intersection = GamePlayProcess.FindCircleIntersection(cp1x, cp1y, r0, cp2x, cp2y, r0, false);
        }
        else
        {
            intersection = GamePlayProcess.FindCircleIntersection(cp1x, cp1y, r0, cp2x, cp2y, r0, true);
        }

        float radian1 = Mathf.Atan2(intersection.y - cp1y, intersection.x - cp1x) + Mathf.PI / 2; // Radian of upper leg
        float radian2 = Mathf.Atan2(intersection.y - cp2y, intersection.x - cp2x) - Mathf.PI / 2; // Radian of lower leg

        // Change rotation 
        L_LegUpper.transform.rotation = Quaternion.AngleAxis(radian1 * Mathf.Rad2Deg, Vector3.forward);
        L_LegLower.transform.rotation = Quaternion.AngleAxis(radian2 * Mathf.Rad2Deg, Vector3.forward);
    }

    /// <summary>
    /// Same solve as CaculateLLeg, applied to the right leg's transforms.
    /// </summary>
    public void CaculateRLeg()
    {
        float cp1x = R_LegUpper.position.x; // Center position x of upper leg
        float cp1y = R_LegUpper.position.y; // Center position y of upper leg
        float cp2x = R_LegLower.position.x; // Center position x of lower leg
        float cp2y = R_LegLower.position.y; // Center position y of lower leg

        // Get intersection of both circles
        Vector2 intersection = new Vector2();

        if (stickMan.dirFire == DirectionFire.Right)
            intersection = GamePlayProcess.FindCircleIntersection(cp1x, cp1y, r0, cp2x, cp2y, r0, false);
        else
            intersection = GamePlayProcess.FindCircleIntersection(cp1x, cp1y, r0, cp2x, cp2y, r0, true);

        float radian1 = Mathf.Atan2(intersection.y - cp1y, intersection.x - cp1x) + Mathf.PI / 2; // Radian of upper leg
        float radian2 = Mathf.Atan2(intersection.y - cp2y, intersection.x - cp2x) - Mathf.PI / 2; // Radian of lower leg

        // Change rotation 
        R_LegUpper.transform.rotation = Quaternion.AngleAxis(radian1 * Mathf.Rad2Deg, Vector3.forward);
        R_LegLower.transform.rotation = Quaternion.AngleAxis(radian2 * Mathf.Rad2Deg, Vector3.forward);
    }

    
}
