/*
 * Drives a stick figure's bow. It poses the bow shaft, head, arms and string while the bow is
 * drawn, sets the launch speeds of one to three arrows on release, and computes aim for automatic
 * shots. A shot runs BeginBowDraw (through SetBeginFire), then ContinueBowDraw or
 * EnemyContinueBowDraw on each update, then FireArrow, whose coroutines reset canFire and, for a
 * living player, start the next draw. Shared state links these steps: diffToLineBow holds how far
 * the string is pulled, currentArrow, currentArrow1 and currentArrow2 hold the arrows on the bow,
 * and countKeoCung counts draw updates since the last shot. CaculateHintFire and
 * CaculateAngleAndForceToTarget predict flight with the same per-fixed-step gravity drop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class BowScript : MonoBehaviour
{
    [Tooltip("Allow the bow to rotate this much in radians (+/-) from the bow start angle. 90 degrees would be about 1.6.")]
    public float MaxRotationAngleRadians = 0.6f;

    public GameObject bowUI, arrowUI;
    public string idAnim;
    /// <summary>
    /// Counts draw updates that passed the drag threshold since the last FireArrow. The draw sound
    /// plays only while it is still zero, and FireArrow sets it back to zero.
    /// </summary>
    public int countKeoCung;
    /// <summary>
    /// SetBeginFire sets this to zero when isInitial is true, and otherwise to the mouse position
    /// in world space at the moment the draw begins.
    /// </summary>
    public Vector3 startPos;
    [SerializeField] Rigidbody2D rigid;
    /// <summary>
    /// Pull of the string: the MinDrawAnchor-to-MaxDrawAnchor vector scaled by the draw amount and
    /// capped at its full length. Zero means the string is at rest, and RenderBowString and
    /// CaculateArmToLineBow handle that as a separate case.
    /// </summary>
    Vector3 diffToLineBow;
    /// <summary>
    /// When isInitial is true, SetBeginFire uses a zero startPos; OnStart, a too-short release and
    /// the shot coroutines (for a living player) set it. BeginBowDraw passes isAddItem on to decide
    /// whether extra arrows and effects are attached.
    /// </summary>
    public bool isInitial, isRelease, isAddItem;
    public StickMan stickMan;
    public float damage;
    public int range;
    /// <summary>
    /// Distance from centre to the bow shaft, taken from their local x offset in OnStart. The pose
    /// methods place the shaft on a circle of this radius around centre, at the aim angle.
    /// </summary>
    float radiusBowRotate;
    [SerializeField] float ratioForAngleRotateBow;
    /// <summary>
    /// Aim limit in degrees. The draw and fire methods convert it to radians and clamp the aim
    /// angle to plus or minus this value.
    /// </summary>
    [SerializeField] float maxAngle;
    [SerializeField] Transform centre;
    /// <summary>
    /// ratioPerForce turns draw force into arrow speed. maxForce caps the drag length that
    /// FireArrow and CaculateHintFire use as force.
    /// </summary>
    [SerializeField] float ratioPerForce, maxForce;
    public GameObject hintFire;


    [Header("Bow Structure")]
    [Tooltip("Bow shaft game object. This is the object that should be rotated and moved to change the bow position in the world.")]
    public GameObject BowShaft;
    public GameObject armFollow;
    [Tooltip("Top anchor of the bow, usually attached to the top end of the bow.")]
    public GameObject TopAnchor;
    [Tooltip("Bottom anchor of the bow, usually attached to the bottom end of the bow.")]
    public GameObject BottomAnchor;
    [Tooltip("Used to determine the minimum draw strength of the bow string.")]
    public GameObject MinDrawAnchor;
    [Tooltip("Used to determine the maximum draw strength of the bow string. Distance from this to MinDrawAnchor is compared against how far they actually drew back the bow string to calculate final arrow velocity.")]
    public GameObject MaxDrawAnchor;

    [Header("Bow Firing")]
    [Tooltip("Arrow object to clone when firing.")]
    public GameObject Arrow;
    public LineRenderer bowStringLineRenderer1, bowStringLineRenderer2;
    AudioSource audioSource;
    public bool drawingBow;
    [SerializeField] GameObject currentArrow, currentArrow1, currentArrow2;
    float cooldownTimer;
    /// <summary>
    /// Aim angle in radians and force, both filled in by CaculateAngleAndForceToTarget.
    /// </summary>
    [HideInInspector] public float angleAutoFire, forceAutoFire;
    /// <summary>
    /// diffYToTrippleArrow is the local y spacing of the extra arrows from the main one.
    /// diffAngleToTrippleArrow is added to or subtracted from the extra arrows' vertical speed, so
    /// it acts as a speed offset, not an angle.
    /// </summary>
    [SerializeField] float diffYToTrippleArrow, diffAngleToTrippleArrow;
    public bool isTrippleArrowTogether, isDoubleArrowTogether, isTrippleArrowDiscrete, isDoubleArrowDiscrete, isFireArrow, isIceArrow, isBombArrow;
    public float timeDie, timeFreeze, damageFreeze;
    /// <summary>
    /// Handle of the last post-shot coroutine that FireArrow started.
    /// </summary>
    [HideInInspector] public Coroutine fireArrowDicrete;
    /// <summary>
    /// Returns angle1 minus angle2, wrapped into the range -π to π by passing it through sine and
    /// cosine. For example, 3.0 and -3.0 differ by 6.0, which comes back as 6.0 - 2π, about -0.28.
    /// </summary>
    float DifferenceBetweenAngles(float angle1, float angle2) {
		float difference = angle1 - angle2;
		return Mathf.Atan2(Mathf.Sin(difference), Mathf.Cos(difference));
	}

	/// <summary>
	/// While the bow is drawn and pulled, draws the string as a bent three-point line in world
	/// space; otherwise it draws a straight two-point line. Callers update diffToLineBow and
	/// drawingBow before calling this, so the string matches the current pull.
	/// </summary>
	public void RenderBowString()
	{
		Vector3 top = TopAnchor.transform.position;
		Vector3 bot = BottomAnchor.transform.position;

		if (drawingBow)
		{
			// A zero pull would divide by zero in the nock formula below, so that case takes the
			// straight-string branch.
			if (diffToLineBow.magnitude != 0)
			{
				bowStringLineRenderer1.useWorldSpace = true;
				bowStringLineRenderer1.positionCount = 3;
				bowStringLineRenderer1.SetPosition(0, top);
				// The nock point is diffToLineBow extended by a further 1.25 times the arrow
				// prefab's x scale along its own direction. For a pull of length 0.5 and scale 1
				// the factor is 1 + 1.25 / 0.5 = 3.5, which puts the nock 1.75 units from
				// MinDrawAnchor. CaculateArmToLineBow uses the same point for the hand.
				bowStringLineRenderer1.SetPosition(1, MinDrawAnchor.transform.position + diffToLineBow * (1 + (1.25f / diffToLineBow.magnitude * this.Arrow.transform.localScale.x)));
				bowStringLineRenderer1.SetPosition(2, bot);
			}
			else
			{
                // Resting string in the renderer's local space: a line from its origin straight
                // down the negative Y axis, as long as the distance between the two anchors.
                bowStringLineRenderer1.useWorldSpace = false;
                bowStringLineRenderer1.positionCount = 2;
                bowStringLineRenderer1.SetPosition(1, new Vector3(0, -Vector2.Distance(bot, top)));
                bowStringLineRenderer1.SetPosition(0, Vector2.zero);
            }
		}
        else
        {
            // When the bow is not being drawn, the string is shown straight even if a pull value
            // is left over.
            bowStringLineRenderer1.useWorldSpace = false;
            bowStringLineRenderer1.positionCount = 2;
            bowStringLineRenderer1.SetPosition(1, new Vector3(0, -Vector2.Distance(bot, top)));
            bowStringLineRenderer1.SetPosition(0, Vector2.zero);
        }
	}

    /// <summary>
    /// Places the arrow between MinDrawAnchor and MaxDrawAnchor in proportion to the length of
    /// diff, reaching MaxDrawAnchor at length 5. Callers pass the drag times 5, so a drag of 1 or
    /// more is a full draw. A drag of 0.4 becomes 2 and puts the arrow 40% of the way. Passing zero
    /// gives the rest position at MinDrawAnchor. When two arrows fire together, the point is raised
    /// by 0.1 in y.
    /// </summary>
    Vector3 GetArrowPositionForDraw(Vector3 diff)
    {
        Vector3 position = new Vector3();
        position.z = 0;
        if (diff.magnitude >= 5)
        {
            if (isDoubleArrowTogether)
            {
                position = new Vector3(MaxDrawAnchor.transform.position.x, MaxDrawAnchor.transform.position.y + 0.1f, 0);
            }
            else
            {
                position = MaxDrawAnchor.transform.position;
            }
        }
        else
        {
            position = MinDrawAnchor.transform.position + (MaxDrawAnchor.transform.position - MinDrawAnchor.transform.position) * diff.magnitude / 5;
            if (isDoubleArrowTogether)
            {
                position = new Vector3(position.x, position.y + 0.1f, 0);
            }
        }

        return position;
    }

    /// <summary>
    /// Starts a new shot. It takes a fresh arrow from the Arrow prefab with BowShaft passed as
    /// parent, gives it the shooter's ID, and then sets it up through SetBeginFire. The new arrow
    /// overwrites the reference in currentArrow.
    /// </summary>
    public void BeginBowDraw(bool isDrawlingBow)
    {
        currentArrow = Arrow.Spawn(BowShaft.transform);
        currentArrow.GetComponent<Arrow>().OnPreStart(stickMan.ID);
        SetBeginFire(isDrawlingBow, isAddItem);
    }

    /// <summary>
    /// Resets the bow for a new draw. With isDrawlingBow true, the arrow stays hidden until
    /// ContinueBowDraw sees a drag. With false, the bow, head and arm take a fixed idle pose at 55
    /// degrees and the arrow is visible. In both cases the arrow goes to the rest position, extras
    /// and effects are attached if addItem is true, and the string is redrawn last so it uses the
    /// new drawingBow value.
    /// </summary>
    public void SetBeginFire(bool isDrawlingBow, bool addItem)
    {
        // Clearing the pull makes the string straight and sends the hand to the midpoint between
        // the anchors.
        diffToLineBow = Vector3.zero;
        if(!stickMan.isPlayer)
        {
            currentArrow.GetComponent<Arrow>().ownArrow = OwnArrow.Enemy;
        }
        else
        {
            currentArrow.GetComponent<Arrow>().ownArrow = OwnArrow.Player;
        }

        if (isDrawlingBow)
		{
			// Extra arrows attached later are children of this arrow, so they stay hidden along
			// with it.
			currentArrow.SetActive(false);
        }
        else
        {
            currentArrow.SetActive(true);
            BowShaft.transform.localRotation = Quaternion.AngleAxis(55, Vector3.forward);
            // Places the shaft on the circle of radius radiusBowRotate around centre at 55
            // degrees. With radius 1, the offset is about (0.574, 0.819).
            BowShaft.transform.localPosition = new Vector3(radiusBowRotate * Mathf.Cos((float)Math.PI * 55.0f / 180.0f) + centre.transform.localPosition.x, radiusBowRotate * Mathf.Sin((float)Math.PI * 55.0f / 180.0f) + centre.transform.localPosition.y);
            stickMan.headParent.transform.localRotation = Quaternion.AngleAxis(0, Vector3.forward);
            if (stickMan.dirFire == DirectionFire.Right)
            {
                // Sets the arm's world rotation; the sign is mirrored between the two facing
                // directions.
                stickMan.armToBowParent.transform.rotation = Quaternion.AngleAxis(-55, Vector3.forward);
            }
            else
            {
                stickMan.armToBowParent.transform.rotation = Quaternion.AngleAxis(55, Vector3.forward);
            }
            currentArrow.transform.localRotation = Quaternion.AngleAxis(0, Vector3.forward);
            CaculateArmToLineBow();
        }

        // A zero diff gives the rest position at MinDrawAnchor.
        Vector3 position = GetArrowPositionForDraw(Vector3.zero);
        currentArrow.transform.position = position;
        if (isInitial)
            startPos = Vector3.zero;
        else
            startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // This runs after the arrow is positioned because, for two arrows fired together,
        // AddItemToArrow moves the main arrow's local y.
        if (addItem)
        {
            AddItemToArrow(isDrawlingBow);
        }
        drawingBow = isDrawlingBow;
        RenderBowString();
    }

    /// <summary>
    /// Updates the pose for one frame of a drag. Nothing moves until the drag is longer than 0.2,
    /// but the string is redrawn either way. Past that point, the arrow and any extras fired
    /// together are shown and placed by draw amount, and the drag direction becomes the aim angle.
    /// The bow, head, arm and hand then follow the angle, and for a player in Campaign mode the
    /// hint dots are rebuilt.
    /// </summary>
    public void ContinueBowDraw(Vector3 diff, bool isAuto)
	{
        if (diff.magnitude > 0.2f)
        {
            if (countKeoCung == 0)
            {
                // Plays the draw sound only on the first update past the threshold after a shot.
                SoundAndAudioManager.instance.SetAudioHuman(stickMan.GetComponent<AudioSource>(), SoundAndAudioManager.instance.keoCung);
            }
            countKeoCung++;
            Vector3 position = GetArrowPositionForDraw(diff * 5);
            float angleRotation = 0;
            currentArrow.SetActive(true);
            if (isTrippleArrowTogether)
            {
                currentArrow1.SetActive(true);
                currentArrow2.SetActive(true);
            }
            else if (isDoubleArrowTogether)
            {
                currentArrow1.SetActive(true);
            }
            currentArrow.transform.position = position;
            // Aim angle in radians, taken from the drag vector. Manual draws by a right-facing
            // figure pass it through GamePlayProcess.CaculateAngle.
            float angle = Mathf.Atan2(diff.y, diff.x);
            if (stickMan.dirFire == DirectionFire.Right && isAuto == false)
                angle = GamePlayProcess.CaculateAngle(angle);
            // For auto aim, an angle beyond the limit is turned by π into the opposite half-plane.
            // With maxAngle 60, a drag at -170 degrees becomes +10 degrees.
            if (isAuto)
            {
                if (angle < -maxAngle * Mathf.Deg2Rad)
                {
                    angle += Mathf.PI;                 
                }
                else if (angle > maxAngle * Mathf.Deg2Rad)
                {
                    angle -= Mathf.PI;
                }
            }
            // Clamps the angle to plus or minus maxAngle in radians; with maxAngle 60, the limit
            // is about 1.047.
            if (angle > maxAngle / (180f / Mathf.PI))
            {
                angle = maxAngle / (180f / Mathf.PI);
            }
            else if (angle < -maxAngle / (180f / Mathf.PI))
            {
                angle = -maxAngle / (180f / Mathf.PI);
            }
            // The head follows the aim only within plus or minus 25 degrees, with the opposite
            // rotation sign. An aim of 40 degrees turns the head by 25.
            angleRotation = angle > Mathf.PI * 25 / 180 ? Mathf.PI * 25 / 180.0f : angle < Mathf.PI * (-25) / 180 ? Mathf.PI * (-25) / 180 : angle;

            BowShaft.transform.localRotation = Quaternion.AngleAxis(angle * 180 / Mathf.PI, Vector3.forward);
            // Keeps the shaft on its circle around centre at the aim angle.
            BowShaft.transform.localPosition = new Vector3(radiusBowRotate * Mathf.Cos(angle) + centre.transform.localPosition.x, radiusBowRotate * Mathf.Sin(angle) + centre.transform.localPosition.y, 0);

            stickMan.headParent.transform.localRotation = Quaternion.AngleAxis(-angleRotation * 180 / Mathf.PI, Vector3.forward);
            // The arrow's world rotation is the aim in degrees times both x scales, so a negative
            // x scale on the bow or on the figure flips its sign.
            currentArrow.transform.rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg * transform.localScale.x * stickMan.transform.localScale.x, Vector3.forward);
            // Uses the same saturation as GetArrowPositionForDraw: at a drag of 1 or more the pull
            // is the full anchor-to-anchor vector, so the arrow and the string agree on how far
            // the bow is drawn.
            if (diff.magnitude >= 1)
            {
                diffToLineBow = MaxDrawAnchor.transform.position - MinDrawAnchor.transform.position;
            }
            else
            {
                diffToLineBow = (MaxDrawAnchor.transform.position - MinDrawAnchor.transform.position) * diff.magnitude;
            }

            // Angle of the vector from armFollow to the arm pivot. Right-facing figures add π so
            // the arm points from its pivot toward armFollow; the other side uses the angle
            // unchanged.
            float aim_angle_follow = Mathf.Atan2((stickMan.armToBowParent.transform.position - armFollow.transform.position).y, (stickMan.armToBowParent.transform.position - armFollow.transform.position).x);
            if (stickMan.dirFire == DirectionFire.Right)//bên R
            {
                stickMan.armToBowParent.transform.rotation = Quaternion.AngleAxis((aim_angle_follow + Mathf.PI) * 180 / Mathf.PI, Vector3.forward);
            }
            else
            {
                stickMan.armToBowParent.transform.rotation = Quaternion.AngleAxis(aim_angle_follow * 180 / Mathf.PI, Vector3.forward);
            }

            // Runs after diffToLineBow is set for this frame, because it reads the pull to place
            // the hand.
            CaculateArmToLineBow();
            if (GameController.instance.modePlay == Mode.Campaign)
            {
                if (stickMan.isPlayer) { CaculateHintFire(diff, angle); }
            }
        }
        RenderBowString();
    }

    /// <summary>
    /// Updates the pose for a computer-controlled draw. Unlike ContinueBowDraw, it has no 0.2
    /// threshold and always updates the pose. diff is scaled by force, and a zero force keeps the
    /// arrow at rest with a straight string while still aiming along diff. A negative force also
    /// reverses diff, which turns its atan2 by π.
    /// </summary>
    public void EnemyContinueBowDraw(Vector3 diff, bool isAuto, float force)
    {
        Vector3 position = new Vector3();
        // With a non-zero force, the scaled diff sets the draw amount, and the draw sound plays on
        // the first such update after a shot.
        if (Mathf.Abs(force) > 0)
        {
            diff *= force;
            position = GetArrowPositionForDraw(diff * 5);
            if (countKeoCung == 0)
            {
                SoundAndAudioManager.instance.SetAudioHuman(stickMan.GetComponent<AudioSource>(), SoundAndAudioManager.instance.keoCung);
            }
            countKeoCung++;
        }
        else
        {
            position = GetArrowPositionForDraw(Vector3.zero);
        }
        
        float angleRotation = 0;
        currentArrow.SetActive(true);
        if (isTrippleArrowTogether)
        {
            currentArrow1.SetActive(true);
            currentArrow2.SetActive(true);
        }
        else if (isDoubleArrowTogether)
        {
            currentArrow1.SetActive(true);
        }
        currentArrow.transform.position = position;
        float angle = Mathf.Atan2(diff.y, diff.x);
        if (stickMan.dirFire == DirectionFire.Right && isAuto == false)
            angle = GamePlayProcess.CaculateAngle(angle);
        if (isAuto)
        {
            if (angle < -maxAngle * Mathf.Deg2Rad)
            {
                angle += Mathf.PI;
            }
            else if (angle > maxAngle * Mathf.Deg2Rad)
            {
                angle -= Mathf.PI;
            }
        }
        if (angle > maxAngle / (180f / Mathf.PI))
        {
            angle = maxAngle / (180f / Mathf.PI);
        }
        else if (angle < -maxAngle / (180f / Mathf.PI))
        {
            angle = -maxAngle / (180f / Mathf.PI);
        }
        angleRotation = angle > Mathf.PI * 25 / 180 ? Mathf.PI * 25 / 180.0f : angle < Mathf.PI * (-25) / 180 ? Mathf.PI * (-25) / 180 : angle;

        BowShaft.transform.localRotation = Quaternion.AngleAxis(angle * 180 / Mathf.PI, Vector3.forward);
        BowShaft.transform.localPosition = new Vector3(radiusBowRotate * Mathf.Cos(angle) + centre.transform.localPosition.x, radiusBowRotate * Mathf.Sin(angle) + centre.transform.localPosition.y, 0);

        stickMan.headParent.transform.localRotation = Quaternion.AngleAxis(-angleRotation * 180 / Mathf.PI, Vector3.forward);
        currentArrow.transform.rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg * transform.localScale.x * stickMan.transform.localScale.x, Vector3.forward);
        // A zero force clears the pull, so the string and the hand return to rest.
        if (Mathf.Abs(force) > 0)
        {
            if (diff.magnitude >= 1)
            {
                diffToLineBow = MaxDrawAnchor.transform.position - MinDrawAnchor.transform.position;
            }
            else
            {
                diffToLineBow = (MaxDrawAnchor.transform.position - MinDrawAnchor.transform.position) * diff.magnitude;
            }
        }
        else
        {
            diffToLineBow = Vector3.zero;
        }
        float aim_angle_follow = Mathf.Atan2((stickMan.armToBowParent.transform.position - armFollow.transform.position).y, (stickMan.armToBowParent.transform.position - armFollow.transform.position).x);
        if (stickMan.dirFire == DirectionFire.Right)//bên R
        {
            stickMan.armToBowParent.transform.rotation = Quaternion.AngleAxis((aim_angle_follow + Mathf.PI) * 180 / Mathf.PI, Vector3.forward);
        }
        else
        {
            stickMan.armToBowParent.transform.rotation = Quaternion.AngleAxis(aim_angle_follow * 180 / Mathf.PI, Vector3.forward);
        }

        CaculateArmToLineBow();
        if (GameController.instance.modePlay == Mode.Campaign)
        {
            if (stickMan.isPlayer) { CaculateHintFire(diff, angle); }
        }
        RenderBowString();
    }

    /// <summary>
    /// Poses the bow, head, arm and hand for a given angle in radians, without touching the arrow
    /// or the string. The angle is not clamped to maxAngle here; only the head is limited to plus
    /// or minus 25 degrees.
    /// </summary>
    public void OnStickManIdle(float angle)
    {
        float angleRotation = 0;

        angleRotation = angle > Mathf.PI * 25 / 180 ? Mathf.PI * 25 / 180.0f : angle < Mathf.PI * (-25) / 180 ? Mathf.PI * (-25) / 180 : angle;

        BowShaft.transform.localRotation = Quaternion.AngleAxis(angle * 180f / Mathf.PI, Vector3.forward);
        BowShaft.transform.localPosition = new Vector3(radiusBowRotate * Mathf.Cos(angle) + centre.transform.localPosition.x, radiusBowRotate * Mathf.Sin(angle) + centre.transform.localPosition.y, 0);

        stickMan.headParent.transform.localRotation = Quaternion.AngleAxis(-angleRotation * 180f / Mathf.PI, Vector3.forward);
        
        float aim_angle_follow = Mathf.Atan2((stickMan.armToBowParent.transform.position - armFollow.transform.position).y, (stickMan.armToBowParent.transform.position - armFollow.transform.position).x);
        if (stickMan.dirFire == DirectionFire.Right)//bên R
        {
            stickMan.armToBowParent.transform.rotation = Quaternion.AngleAxis((aim_angle_follow + Mathf.PI) * 180 / Mathf.PI, Vector3.forward);
        }
        else
        {
            stickMan.armToBowParent.transform.rotation = Quaternion.AngleAxis(aim_angle_follow * 180 / Mathf.PI, Vector3.forward);
        }
        CaculateArmToLineBow();
    }

	/// <summary>
	/// Launches the arrows if the drag is longer than 0.2; otherwise nothing is fired and isInitial
	/// is set. The angle goes through the same adjustments and clamp as in the draw methods, and
	/// each arrow gets its speeds before its OnStart. A coroutine chosen by mode then releases any
	/// delayed arrows and resets the figure, and canFire stays false until that coroutine ends. The
	/// draw counter is reset in every case.
	/// </summary>
	public void FireArrow(Vector3 diff, bool isAuto)
    {
        if (diff.magnitude > 0.2f)
        {
            drawingBow = false;
            SoundAndAudioManager.instance.SetAudioHuman(stickMan.audioSource, SoundAndAudioManager.instance.fire);
            // The extra arrows are children of the main arrow. Moving them under the shaft keeps
            // them at the bow instead of following the main arrow's transform.
            if(isTrippleArrowTogether || isTrippleArrowDiscrete)
            {
                currentArrow1.transform.parent = BowShaft.transform;
                currentArrow2.transform.parent = BowShaft.transform;
            }
            else if(isDoubleArrowTogether || isDoubleArrowDiscrete)
            {
                currentArrow1.transform.parent = BowShaft.transform;
            }

            float angle = Mathf.Atan2(diff.y, diff.x);
            if (stickMan.dirFire == DirectionFire.Right && isAuto == false)
                angle = GamePlayProcess.CaculateAngle(angle);
            if (isAuto)
            {
                if (angle < -maxAngle * Mathf.Deg2Rad)
                {
                    angle += Mathf.PI;
                }
                else if (angle > maxAngle * Mathf.Deg2Rad)
                {
                    angle -= Mathf.PI;
                }
            }
            if (angle > maxAngle / (180f / Mathf.PI))
            {
                angle = maxAngle / 180 * Mathf.PI;
            }
            else if (angle < -maxAngle / (180f / Mathf.PI))
            {
                angle = -maxAngle / (180f / Mathf.PI);
            }
            float newForce = 0;
            // Force is the drag length capped at maxForce, so drags longer than that add no speed.
            newForce = diff.magnitude > maxForce ? maxForce : diff.magnitude;
            if (GameController.instance.isPlayTutorial == 1)
            {
                Debug.Log(newForce + " va " + angle + " va " + diff);
            }
            // Horizontal speed is force times ratioPerForce, negative for a left-facing figure.
            // Vertical speed is that magnitude times -tan(angle). With force 2, ratioPerForce 10
            // and angle -0.5 rad (tan about -0.546), the speeds are 20 and about 10.9. The
            // maxAngle clamp keeps tan finite as long as maxAngle stays below 90.
            if (stickMan.dirFire == DirectionFire.Right)
            {
                currentArrow.GetComponent<Arrow>().horizontalSpeed = newForce * ratioPerForce;
                currentArrow.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * newForce * ratioPerForce;
            }
            else
            {
                currentArrow.GetComponent<Arrow>().horizontalSpeed = -newForce * ratioPerForce;
                currentArrow.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * newForce * ratioPerForce;
            }
            currentArrow.GetComponent<Arrow>().OnStart(damage, timeDie, timeFreeze, damageFreeze);

            
            // Shot counts are kept only for the player. One is added here for the main arrow and
            // the extras are added in the branches and coroutines below; each count is stored in
            // PlayerPrefs and passed to JalvenorCoiLamCCGiKoBiet.instance.OnFireArrow.
            if (stickMan.isPlayer)
            {
                PlayerPrefs.SetInt("ArrowShootedCount", PlayerPrefs.GetInt("ArrowShootedCount") + 1);
                JalvenorCoiLamCCGiKoBiet.instance.OnFireArrow(1);
            }

            // Three together: the two extras fly now, with the same horizontal speed and a
            // vertical speed shifted up and down by diffAngleToTrippleArrow.
            if (isTrippleArrowTogether)
            {
                if (stickMan.isPlayer)
                {
                    PlayerPrefs.SetInt("ArrowShootedCount", PlayerPrefs.GetInt("ArrowShootedCount") + 2);
                    JalvenorCoiLamCCGiKoBiet.instance.OnFireArrow(2);
                }
                if (stickMan.dirFire == DirectionFire.Right)
                {
                    currentArrow1.GetComponent<Arrow>().horizontalSpeed = newForce * ratioPerForce;
                    currentArrow1.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * newForce * ratioPerForce + diffAngleToTrippleArrow;
                    currentArrow2.GetComponent<Arrow>().horizontalSpeed = newForce * ratioPerForce;
                    currentArrow2.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * newForce * ratioPerForce - diffAngleToTrippleArrow;
                }
                else
                {
                    currentArrow1.GetComponent<Arrow>().horizontalSpeed = -newForce * ratioPerForce;
                    currentArrow1.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * newForce * ratioPerForce + diffAngleToTrippleArrow;
                    currentArrow2.GetComponent<Arrow>().horizontalSpeed = -newForce * ratioPerForce;
                    currentArrow2.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * newForce * ratioPerForce - diffAngleToTrippleArrow;
                }
                currentArrow1.GetComponent<Arrow>().OnStart(damage, timeDie, timeFreeze, damageFreeze);
                currentArrow2.GetComponent<Arrow>().OnStart(damage, timeDie, timeFreeze, damageFreeze);
                fireArrowDicrete = StartCoroutine(FireArrow());
            }

            else if(isTrippleArrowDiscrete)
            {
                // Three in sequence: the coroutine launches the extras later, 0.1 seconds apart.
                fireArrowDicrete = StartCoroutine(FireTrippleArrowDiscrete(angle, newForce));
            }

            else if (isDoubleArrowTogether)
            {
                if (stickMan.isPlayer)
                {
                    PlayerPrefs.SetInt("ArrowShootedCount", PlayerPrefs.GetInt("ArrowShootedCount") + 1);
                    JalvenorCoiLamCCGiKoBiet.instance.OnFireArrow(1);
                }
                if (stickMan.dirFire == DirectionFire.Right)
                {
                    currentArrow1.GetComponent<Arrow>().horizontalSpeed = newForce * ratioPerForce;
                    // The single extra gets 1.5 times the offset, subtracted from its vertical
                    // speed.
                    currentArrow1.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * newForce * ratioPerForce - diffAngleToTrippleArrow * 1.5f;
                }
                else
                {
                    currentArrow1.GetComponent<Arrow>().horizontalSpeed = -newForce * ratioPerForce;
                    currentArrow1.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * newForce * ratioPerForce - diffAngleToTrippleArrow * 1.5f;
                }
                currentArrow1.GetComponent<Arrow>().OnStart(damage, timeDie, timeFreeze, damageFreeze);
                fireArrowDicrete = StartCoroutine(FireArrow());
            }
            else if(isDoubleArrowDiscrete)
            {
                fireArrowDicrete = StartCoroutine(FireDoubleArrowDiscrete(angle, newForce));
            }
            else
            {
                fireArrowDicrete = StartCoroutine(FireArrow());
            }
            
            // Blocks further shots until the coroutine started above sets canFire back to true.
            stickMan.canFire = false;
            ClearHintFire();
        }
        else
        {
            // A drag that is too short cancels the shot, and the arrow stays on the bow.
            isInitial = true;
        }
        RenderBowString();
        countKeoCung = 0;
    }

    /// <summary>
    /// Adds the upgrade bonus of 30% of damage per bow level, so damage 10 at level 2 becomes 16.
    /// The bonus is computed from the field's current value. It then takes the shaft radius from
    /// the current layout and starts the first draw in the idle pose. The radius has to be known
    /// first because the idle pose uses it.
    /// </summary>
    public void OnStart()
    {
        if(UpgradeManager.instance.bowLevel[GameController.instance.currentBow] > 0)
        {
            damage += UpgradeManager.instance.bowLevel[GameController.instance.currentBow] * 0.3f * damage;
        }

        isInitial = true;
        radiusBowRotate = BowShaft.transform.localPosition.x - centre.transform.localPosition.x;
        BeginBowDraw(false);
    }

    /// <summary>
    /// Same start-up, with damage set directly and no upgrade bonus.
    /// </summary>
    public void OnStart(float damage)
    {
        this.damage = damage;

        isInitial = true;
        radiusBowRotate = BowShaft.transform.localPosition.x - centre.transform.localPosition.x;
        BeginBowDraw(false);
    }

    /// <summary>
    /// Recycles every child of the pool transform tagged HintFire, which removes the dots that
    /// CaculateHintFire spawned there.
    /// </summary>
    public void ClearHintFire()
    {
        foreach (Transform t in Manager.instance.poolTF)
        {
            if(t.CompareTag("HintFire"))
            t.gameObject.Recycle();
        }
    }

    /// <summary>
    /// Attaches the extra arrows for the active multi-arrow mode as children of the main arrow,
    /// with the shooter's ID and side, then applies one effect to every arrow present. The mode
    /// checks run in order and only the first true one is used. The effect flags work the same way:
    /// fire wins over ice, and ice over bomb.
    /// </summary>
    public void AddItemToArrow(bool isDrawlingBow)
    {
        if (isTrippleArrowTogether)
        {
            currentArrow1 = Arrow.Spawn();
            currentArrow1.GetComponent<Arrow>().OnPreStart(stickMan.ID);
            currentArrow2 = Arrow.Spawn();
            currentArrow2.GetComponent<Arrow>().OnPreStart(stickMan.ID);
            currentArrow1.transform.parent = currentArrow.transform;
            currentArrow2.transform.parent = currentArrow.transform;
            // Together: the extras sit diffYToTrippleArrow above and below the main arrow, in its
            // local space.
            currentArrow1.transform.localPosition = new Vector3(0, diffYToTrippleArrow, 0);
            currentArrow2.transform.localPosition = new Vector3(0, -diffYToTrippleArrow, 0);
            currentArrow1.transform.localRotation = Quaternion.Euler(Vector3.zero);
            currentArrow2.transform.localRotation = Quaternion.Euler(Vector3.zero);
            currentArrow1.transform.localScale = Vector3.one;
            currentArrow2.transform.localScale = Vector3.one;
            currentArrow1.GetComponent<Arrow>().ID = stickMan.ID;
            currentArrow2.GetComponent<Arrow>().ID = stickMan.ID;
            if (!stickMan.isPlayer)
            {
                currentArrow1.GetComponent<Arrow>().ownArrow = OwnArrow.Enemy;
                currentArrow2.GetComponent<Arrow>().ownArrow = OwnArrow.Enemy;
            }
            else
            {
                currentArrow1.GetComponent<Arrow>().ownArrow = OwnArrow.Player;
                currentArrow2.GetComponent<Arrow>().ownArrow = OwnArrow.Player;
            }
        }
        else if (isTrippleArrowDiscrete)
        {
            currentArrow1 = Arrow.Spawn();
            currentArrow1.GetComponent<Arrow>().OnPreStart(stickMan.ID);
            currentArrow2 = Arrow.Spawn();
            currentArrow2.GetComponent<Arrow>().OnPreStart(stickMan.ID);
            currentArrow1.transform.parent = currentArrow.transform;
            currentArrow2.transform.parent = currentArrow.transform;
            // In sequence: the extras start stacked on the main arrow, because they fire from the
            // same spot later.
            currentArrow1.transform.localPosition = Vector3.zero;
            currentArrow2.transform.localPosition = Vector3.zero;
            currentArrow1.transform.localRotation = Quaternion.Euler(Vector3.zero);
            currentArrow2.transform.localRotation = Quaternion.Euler(Vector3.zero);
            currentArrow1.transform.localScale = Vector3.one;
            currentArrow2.transform.localScale = Vector3.one;
            currentArrow1.GetComponent<Arrow>().ID = stickMan.ID;
            currentArrow2.GetComponent<Arrow>().ID = stickMan.ID;
            if (!stickMan.isPlayer)
            {
                currentArrow1.GetComponent<Arrow>().ownArrow = OwnArrow.Enemy;
                currentArrow2.GetComponent<Arrow>().ownArrow = OwnArrow.Enemy;
            }
            else
            {
                currentArrow1.GetComponent<Arrow>().ownArrow = OwnArrow.Player;
                currentArrow2.GetComponent<Arrow>().ownArrow = OwnArrow.Player;
            }
        }
        else if (isDoubleArrowTogether)
        {
            // Two together: the main arrow moves up by half the spacing and the extra sits a full
            // spacing below it. With unit scale and no rotation, the pair is centred on the
            // original y.
            currentArrow.transform.localPosition = new Vector3(currentArrow.transform.localPosition.x, diffYToTrippleArrow / 2, 0);
            currentArrow1 = Arrow.Spawn();
            currentArrow1.GetComponent<Arrow>().OnPreStart(stickMan.ID);
            currentArrow1.transform.parent = currentArrow.transform;
            currentArrow1.transform.localPosition = new Vector3(0, -diffYToTrippleArrow, 0);
            currentArrow1.transform.localRotation = Quaternion.Euler(Vector3.zero);
            currentArrow1.transform.localScale = Vector3.one;
            currentArrow1.GetComponent<Arrow>().ID = stickMan.ID;
            if (!stickMan.isPlayer)
            {
                currentArrow1.GetComponent<Arrow>().ownArrow = OwnArrow.Enemy;
            }
            else
            {
                currentArrow1.GetComponent<Arrow>().ownArrow = OwnArrow.Player;
            }
        }
        else if (isDoubleArrowDiscrete)
        {
            currentArrow1 = Arrow.Spawn();
            currentArrow1.GetComponent<Arrow>().OnPreStart(stickMan.ID);
            currentArrow1.transform.parent = currentArrow.transform;
            currentArrow1.transform.localPosition = Vector3.zero;
            currentArrow1.transform.localRotation = Quaternion.Euler(Vector3.zero);
            currentArrow1.transform.localScale = Vector3.one;
            currentArrow1.GetComponent<Arrow>().ID = stickMan.ID;
            if (!stickMan.isPlayer)
            {
                currentArrow1.GetComponent<Arrow>().ownArrow = OwnArrow.Enemy;
            }
            else
            {
                currentArrow1.GetComponent<Arrow>().ownArrow = OwnArrow.Player;
            }
        }

        // The null checks are needed because single-arrow modes attach no extras, and the shot
        // coroutines clear these references after each shot.
        if (isFireArrow)
        {
            if (currentArrow1 != null)
            {
                currentArrow1.GetComponent<Arrow>().isFireArrow = true;
                currentArrow1.GetComponent<Arrow>().OnAddItem();
            }
            if (currentArrow2 != null)
            {
                currentArrow2.GetComponent<Arrow>().isFireArrow = true;
                currentArrow2.GetComponent<Arrow>().OnAddItem();
            }

            currentArrow.GetComponent<Arrow>().isFireArrow = true;
            currentArrow.GetComponent<Arrow>().OnAddItem();

        }
        else if (isIceArrow)
        {
            if (currentArrow1 != null)
            {
                currentArrow1.GetComponent<Arrow>().isIceArrow = true;
                currentArrow1.GetComponent<Arrow>().OnAddItem();
            }
            if (currentArrow2 != null)
            {
                currentArrow2.GetComponent<Arrow>().isIceArrow = true;
                currentArrow2.GetComponent<Arrow>().OnAddItem();
            }

            currentArrow.GetComponent<Arrow>().isIceArrow = true;
            currentArrow.GetComponent<Arrow>().OnAddItem();

        }
        else if (isBombArrow)
        {
            if (currentArrow1 != null)
            {
                currentArrow1.GetComponent<Arrow>().isBombArrow = true;
                currentArrow1.GetComponent<Arrow>().OnAddItem();
            }
            if (currentArrow2 != null)
            {
                currentArrow2.GetComponent<Arrow>().isBombArrow = true;
                currentArrow2.GetComponent<Arrow>().OnAddItem();
            }

            currentArrow.GetComponent<Arrow>().isBombArrow = true;
            currentArrow.GetComponent<Arrow>().OnAddItem();
        }
    }

    /// <summary>
    /// Bends the drawing arm so the hand reaches the string. The start point is the lower parent's
    /// position. The hand point is the nock from RenderBowString, 0.2 lower, or the anchors'
    /// midpoint when the string is at rest. GamePlayProcess.FindCircleIntersection gets both points
    /// with the same radius stickMan.r0 and a flag set by facing, and the upper parent is moved to
    /// the point it returns.
    /// </summary>
    public void CaculateArmToLineBow()
    {
        float x1 = stickMan.armToLineBowLowerParent.transform.position.x;
        float y1 = stickMan.armToLineBowLowerParent.transform.position.y;
        float x2, y2;
        if (diffToLineBow.magnitude != 0)
        {
            x2 = (MinDrawAnchor.transform.position + diffToLineBow * (1 + (1.25f / diffToLineBow.magnitude * this.Arrow.transform.localScale.x))).x;
            y2 = (MinDrawAnchor.transform.position + diffToLineBow * (1 + (1.25f / diffToLineBow.magnitude * this.Arrow.transform.localScale.x))).y - 0.2f;
        }
        else
        {
            x2 = ((TopAnchor.transform.position + BottomAnchor.transform.position) / 2).x;
            y2 = ((TopAnchor.transform.position + BottomAnchor.transform.position) / 2).y;
        }
        
        Vector2 intersect = new Vector2();
        float angle_up_ = 0, angle_down_ = 0;
        // angle_up_ points from the start point to the joint and angle_down_ from the joint to the
        // hand point; left-facing adds π to both. angle_up_ is applied to the lower parent and
        // angle_down_ to the upper parent.
        if (stickMan.dirFire == DirectionFire.Right)
        {
            intersect = GamePlayProcess.FindCircleIntersection(x1, y1, stickMan.r0, x2, y2, stickMan.r0, true);
            angle_up_ = Mathf.Atan2(intersect.y - y1, intersect.x - x1);
            angle_down_ = Mathf.Atan2(y2 - intersect.y, x2 - intersect.x);
        }
        else
        {
            intersect = GamePlayProcess.FindCircleIntersection(x1, y1, stickMan.r0, x2, y2, stickMan.r0, false);
            angle_up_ = Mathf.Atan2(intersect.y - y1, intersect.x - x1) + Mathf.PI;
            angle_down_ = Mathf.Atan2(y2 - intersect.y, x2 - intersect.x) + Mathf.PI;
        }
        stickMan.armToLineBowUpperParent.transform.position = intersect;
        stickMan.armToLineBowUpperParent.transform.rotation = Quaternion.AngleAxis(angle_down_ * 180 / Mathf.PI, Vector3.forward);
        stickMan.armToLineBowLowerParent.transform.rotation = Quaternion.AngleAxis(angle_up_ * 180 / Mathf.PI, Vector3.forward);
    }

    /// <summary>
    /// Replaces the aim dots with a predicted path for each arrow that flies immediately, using the
    /// speeds FireArrow would set for this diff and angle. Dot i is where the arrow would be after
    /// i fixed steps. Normally range is used as both the count limit and the step. When
    /// isSpawnSuperHintFire is 0, they are 12 and 2, giving i = 1, 3, ..., 59, which is 30 dots per
    /// arrow.
    /// </summary>
    public void CaculateHintFire(Vector3 diff, float angle)
    {
        int dotStep = range;
        int dotRange = range;
        if (GameController.instance.isSpawnSuperHintFire == 0)
        {
            dotRange = 12;
            dotStep = 2;
        }
        List<Vector3> positions = new List<Vector3>();
        List<Vector3> positions1 = new List<Vector3>();
        List<Vector3> positions2 = new List<Vector3>();
        float newForce = 0;
        newForce = diff.magnitude > maxForce ? maxForce : diff.magnitude;
        ClearHintFire();
        Vector3 velocity = new Vector3();
        Vector3 velocity1 = new Vector3();
        Vector3 velocity2 = new Vector3();
        float gravity = this.Arrow.GetComponent<Arrow>().gravity;
        // The loop runs while i is below 5 times dotRange, in steps of dotStep.
        for (int i = 1; i < 5 * dotRange; i += dotStep)
        {
            if (stickMan.dirFire == DirectionFire.Right)
            {
                velocity = new Vector3(newForce * ratioPerForce, -Mathf.Tan(angle) * newForce * ratioPerForce);
                // y is the start plus i*vy*dt, minus i*(i-1)/2 * gravity * dt². That is the closed
                // form of moving by vy*dt each fixed step while vy loses gravity*dt after each
                // step. With dt 0.02, vy 10, gravity 20 and i = 3, the offset is 0.6 - 0.024 =
                // 0.576.
                positions.Add(new Vector3(armFollow.transform.position.x + i * velocity.x * 1 * Time.fixedDeltaTime, armFollow.transform.position.y + i * velocity.y * 1 * Time.fixedDeltaTime - (i - 1) / 2f * gravity * i * Time.fixedDeltaTime * Time.fixedDeltaTime));
            }
            else
            {
                velocity = new Vector3(-newForce * ratioPerForce, -Mathf.Tan(angle) * newForce * ratioPerForce);
                positions.Add(new Vector3(armFollow.transform.position.x + i * velocity.x * 1 * Time.fixedDeltaTime, armFollow.transform.position.y + i * velocity.y * 1 * Time.fixedDeltaTime - (i-1) / 2f * gravity * i * Time.fixedDeltaTime * Time.fixedDeltaTime));
            }

            if (isTrippleArrowTogether)
            {
                currentArrow1.SetActive(true);
                currentArrow2.SetActive(true);

                if (stickMan.dirFire == DirectionFire.Right)
                {
                    velocity1 = new Vector3(newForce * ratioPerForce, -Mathf.Tan(angle) * newForce * ratioPerForce + diffAngleToTrippleArrow);
                    positions1.Add(new Vector3(armFollow.transform.position.x + i * velocity1.x * Time.fixedDeltaTime, armFollow.transform.position.y + i * velocity1.y * Time.fixedDeltaTime - (i - 1) / 2f * gravity * i * Time.fixedDeltaTime * Time.fixedDeltaTime));
                    velocity2 = new Vector3(newForce * ratioPerForce, -Mathf.Tan(angle) * newForce * ratioPerForce - diffAngleToTrippleArrow);
                    positions2.Add(new Vector3(armFollow.transform.position.x + i * velocity2.x * Time.fixedDeltaTime, armFollow.transform.position.y + i * velocity2.y * Time.fixedDeltaTime - (i - 1) / 2f * gravity * i * Time.fixedDeltaTime * Time.fixedDeltaTime));
                }
                else
                {
                    velocity1 = new Vector3(-newForce * ratioPerForce, -Mathf.Tan(angle) * newForce * ratioPerForce + diffAngleToTrippleArrow);
                    positions1.Add(new Vector3(armFollow.transform.position.x + i * velocity1.x * Time.fixedDeltaTime, armFollow.transform.position.y + i * velocity1.y * Time.fixedDeltaTime - (i - 1) / 2f * gravity * i * Time.fixedDeltaTime * Time.fixedDeltaTime));
                    velocity2 = new Vector3(-newForce * ratioPerForce, -Mathf.Tan(angle) * newForce * ratioPerForce - diffAngleToTrippleArrow);
                    positions2.Add(new Vector3(armFollow.transform.position.x + i * velocity2.x * Time.fixedDeltaTime, armFollow.transform.position.y + i * velocity2.y * Time.fixedDeltaTime - (i - 1) / 2f * gravity * i * Time.fixedDeltaTime * Time.fixedDeltaTime));
                }

            }
            else if (isDoubleArrowTogether)
            {
                currentArrow1.SetActive(true);

                if (stickMan.dirFire == DirectionFire.Right)
                {
                    velocity1 = new Vector3(newForce * ratioPerForce, -Mathf.Tan(angle) * newForce * ratioPerForce - diffAngleToTrippleArrow * 1.5f);
                    positions1.Add(new Vector3(armFollow.transform.position.x + i * velocity1.x * Time.fixedDeltaTime, armFollow.transform.position.y + i * velocity1.y * Time.fixedDeltaTime - (i - 1) / 2f * gravity * i * Time.fixedDeltaTime * Time.fixedDeltaTime));
                }
                else
                {
                    velocity1 = new Vector3(-newForce * ratioPerForce, -Mathf.Tan(angle) * newForce * ratioPerForce - diffAngleToTrippleArrow * 1.5f);
                    positions1.Add(new Vector3(armFollow.transform.position.x + i * velocity1.x * Time.fixedDeltaTime, armFollow.transform.position.y + i * velocity1.y * Time.fixedDeltaTime - (i - 1) / 2f * gravity * i * Time.fixedDeltaTime * Time.fixedDeltaTime));
                }
            }
        }
        // The three lists are filled in the same iterations, so one index gives the matching dot
        // for each arrow.
        for (int i = 0; i < positions.Count; i++)
        {
            hintFire.Spawn(Manager.instance.poolTF, positions[i], Quaternion.identity);
            if (isTrippleArrowTogether)
            {
                hintFire.Spawn(Manager.instance.poolTF, positions1[i], Quaternion.identity);
                hintFire.Spawn(Manager.instance.poolTF, positions2[i], Quaternion.identity);
            }
            else if (isDoubleArrowTogether)
            {
                hintFire.Spawn(Manager.instance.poolTF, positions1[i], Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// After 0.1 seconds, drops the bow and any arrows not yet in flight. The bow's rigidbody
    /// starts simulating and is pushed by the velocity of the rigidbody two levels under the arm's
    /// first child. Each arrow still on the bow is detached, made dynamic, marked free, and pushed
    /// by ten times the velocity of the rigidbody under the arm's second child. Arrows already
    /// flying are left alone.
    /// </summary>
    public IEnumerator ReleaseBow()
    {
        yield return new WaitForSeconds(0.1f);
        this.isRelease = true;
        // Clears the draw state first, so the string is redrawn straight.
        drawingBow = false;
        rigid.simulated = true;
        rigid.AddForce(stickMan.armToBowParent.transform.GetChild(0).GetChild(0).GetComponent<Rigidbody2D>().velocity);
        RenderBowString();
        if (currentArrow != null)
        {
            if (currentArrow.GetComponent<Arrow>().isFly == false)
            {
                currentArrow.transform.parent = null;
                currentArrow.GetComponent<Rigidbody2D>().simulated = true;
                currentArrow.GetComponent<Arrow>().isFree = true;
                currentArrow.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                currentArrow.GetComponent<Rigidbody2D>().AddForce(stickMan.armToBowParent.transform.GetChild(1).GetChild(0).GetComponent<Rigidbody2D>().velocity * 10);
            }
        }
        if (currentArrow1 != null)
        {
            if (currentArrow1.GetComponent<Arrow>().isFly == false)
            {
                currentArrow1.transform.parent = null;
                currentArrow1.GetComponent<Rigidbody2D>().simulated = true;
                currentArrow1.GetComponent<Arrow>().isFree = true;
                currentArrow1.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                currentArrow1.GetComponent<Rigidbody2D>().AddForce(stickMan.armToBowParent.transform.GetChild(1).GetChild(0).GetComponent<Rigidbody2D>().velocity * 10);
            }
        }
        if (currentArrow2 != null)
        {
            if (currentArrow2.GetComponent<Arrow>().isFly == false)
            {
                currentArrow2.transform.parent = null;
                currentArrow2.GetComponent<Rigidbody2D>().simulated = true;
                currentArrow2.GetComponent<Arrow>().isFree = true;
                currentArrow2.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                currentArrow2.GetComponent<Rigidbody2D>().AddForce(stickMan.armToBowParent.transform.GetChild(1).GetChild(0).GetComponent<Rigidbody2D>().velocity * 10);
            }
        }   
    }

    /// <summary>
    /// Destroys the arrows that have not been launched; flying arrows stay in the scene.
    /// </summary>
    public void OnEndGame()
    {
        if (currentArrow != null)
        {
            if (currentArrow.GetComponent<Arrow>().isFly == false)
            {
                Destroy(currentArrow);
            }
        }
        if (currentArrow1 != null)
        {
            if (currentArrow1.GetComponent<Arrow>().isFly == false)
            {
                Destroy(currentArrow1);
            }
        }
        if (currentArrow2 != null)
        {
            if (currentArrow2.GetComponent<Arrow>().isFly == false)
            {
                Destroy(currentArrow2);
            }
        }
    }

    /// <summary>
    /// Fires the two extras 0.1 seconds apart after the main arrow, with the same speeds and no
    /// spread, then after another 0.1 seconds lets the figure fire again. Timeline: the first extra
    /// flies at 0.1 s, the second at 0.2 s, and the reset happens at 0.3 s.
    /// </summary>
    public IEnumerator FireTrippleArrowDiscrete(float angle, float force)
    {
        // FireArrow has already launched the main arrow, so its reference is cleared at once and
        // ReleaseBow and OnEndGame no longer treat it as on the bow.
        currentArrow = null;
        yield return new WaitForSeconds(0.1f);
        if (stickMan.isPlayer)
        {
            PlayerPrefs.SetInt("ArrowShootedCount", PlayerPrefs.GetInt("ArrowShootedCount") + 1);
            JalvenorCoiLamCCGiKoBiet.instance.OnFireArrow(1);
        }
        if (stickMan.dirFire == DirectionFire.Right)
        {
            currentArrow1.GetComponent<Arrow>().horizontalSpeed = force * ratioPerForce;
            currentArrow1.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * force * ratioPerForce;
        }
        else
        {
            currentArrow1.GetComponent<Arrow>().horizontalSpeed = -force * ratioPerForce;
            currentArrow1.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * force * ratioPerForce;
        }
        currentArrow1.GetComponent<Arrow>().OnStart(damage, timeDie, timeFreeze, damageFreeze);
        // Each extra's reference is cleared as soon as it is launched, for the same reason.
        currentArrow1 = null;
        yield return new WaitForSeconds(0.1f);
        if (stickMan.isPlayer)
        {
            PlayerPrefs.SetInt("ArrowShootedCount", PlayerPrefs.GetInt("ArrowShootedCount") + 1);
            JalvenorCoiLamCCGiKoBiet.instance.OnFireArrow(1);
        }

        if (stickMan.dirFire == DirectionFire.Right)
        {
            currentArrow2.GetComponent<Arrow>().horizontalSpeed = force * ratioPerForce;
            currentArrow2.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * force * ratioPerForce;
        }
        else
        {
            currentArrow2.GetComponent<Arrow>().horizontalSpeed = -force * ratioPerForce;
            currentArrow2.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * force * ratioPerForce;
        }
        currentArrow2.GetComponent<Arrow>().OnStart(damage, timeDie, timeFreeze, damageFreeze);
        currentArrow2 = null;
        yield return new WaitForSeconds(0.1f);

        stickMan.canFire = true;
        stickMan.isClick = false;

        // Only a living player automatically gets a new arrow and the idle pose.
        if (stickMan.isPlayer && (!stickMan.isDie))
        {
            BeginBowDraw(false);
            stickMan.stickManAnimation.stateStickMan = StateStickMan.Idle;
            stickMan.stickManAnimation.OnIdle();
            isInitial = true;
        }
    }

    /// <summary>
    /// Fires the single extra 0.1 seconds after the main arrow. After another 0.1 seconds it clears
    /// all arrow references and lets the figure fire again.
    /// </summary>
    public IEnumerator FireDoubleArrowDiscrete(float angle, float force)
    {
        yield return new WaitForSeconds(0.1f);
        if (stickMan.isPlayer)
        {
            PlayerPrefs.SetInt("ArrowShootedCount", PlayerPrefs.GetInt("ArrowShootedCount") + 1);
            JalvenorCoiLamCCGiKoBiet.instance.OnFireArrow(1);
        }
        if (stickMan.dirFire == DirectionFire.Right)
        {
            currentArrow1.GetComponent<Arrow>().horizontalSpeed = force * ratioPerForce;
            currentArrow1.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * force * ratioPerForce;
        }
        else
        {
            currentArrow1.GetComponent<Arrow>().horizontalSpeed = -force * ratioPerForce;
            currentArrow1.GetComponent<Arrow>().verticalSpeed = -Mathf.Tan(angle) * force * ratioPerForce;
        }
        currentArrow1.GetComponent<Arrow>().OnStart(damage, timeDie, timeFreeze, damageFreeze);

        yield return new WaitForSeconds(0.1f);

        stickMan.canFire = true;
        stickMan.isClick = false;
        currentArrow = null;
        currentArrow1 = null;
        currentArrow2 = null;

        if (stickMan.isPlayer && (!stickMan.isDie))
        {
            BeginBowDraw(false);
            stickMan.stickManAnimation.stateStickMan = StateStickMan.Idle;
            stickMan.stickManAnimation.OnIdle();
            isInitial = true;
        }
    }

    /// <summary>
    /// Shared end of a shot: after 0.1 seconds it allows firing again and clears all three arrow
    /// references. For a living player it also starts a new idle draw with isInitial set.
    /// </summary>
    public IEnumerator FireArrow()
    {
        yield return new WaitForSeconds(0.1f);
        
        stickMan.canFire = true;
        stickMan.isClick = false;
        currentArrow = null;
        currentArrow1 = null;
        currentArrow2 = null;

        if (stickMan.isPlayer && (!stickMan.isDie))
        {
            BeginBowDraw(false);
            stickMan.stickManAnimation.stateStickMan = StateStickMan.Idle;
            stickMan.stickManAnimation.OnIdle();
            isInitial = true;
        }
    }

    /// <summary>
    /// Fills angleAutoFire (in radians) and forceAutoFire for an automatic shot. Without player1 it
    /// picks a random shot. Otherwise it aims at a point 2 units below bodyPart[1], sometimes
    /// shifted up, down or sideways first. It then solves for angle and force with the same
    /// per-step gravity model as the hint dots, using a flight time of steps fixed steps.
    /// </summary>
    public void CaculateAngleAndForceToTarget(bool isShot)
    {
        if (Manager.instance.player1 == null)
        {
            // Random angle between -55 and 30 degrees, and a force of 2 to 5 scaled by the angle's
            // cosine, with a random sign. Angle 0 and force 3 give plus or minus 3.
            angleAutoFire = UnityEngine.Random.Range(-55f, 30f);
            angleAutoFire *= Mathf.Deg2Rad;

            forceAutoFire = UnityEngine.Random.Range(2f, 5f);
            if (UnityEngine.Random.Range(0,2) == 0)
            {

                forceAutoFire = -forceAutoFire * Mathf.Cos(angleAutoFire);
            }
            else
            {

                forceAutoFire = forceAutoFire * Mathf.Cos(angleAutoFire);
            }
            return;

        }
        Vector3 targetPos = new Vector3(Manager.instance.player1.bodyPart[1].transform.position.x, Manager.instance.player1.bodyPart[1].transform.position.y - 2, 0);
        // Flight length in fixed steps is twice the whole-unit distance, so a distance of 9.7
        // gives 18 steps.
        int steps = (int)(Vector3.Distance(targetPos, stickMan.armToBowParent.transform.position)) * 2;
        // On levels up to 5, against a damaged player, the shot is aimed at a point shifted well
        // above or below the target, with a larger shift for multi-arrow modes.
        if (GameController.instance.level <= 5 && Manager.instance.player1.curHp < Manager.instance.player1.hp)
        {
            switch (UnityEngine.Random.Range(0, 2))
            {
                case 0:
                    //Bắn lên
                    float height = 0;
                    if (isTrippleArrowDiscrete || isTrippleArrowTogether)
                    {
                        height = UnityEngine.Random.Range(7f, 8.5f);
                        // For example, a height of 8 with three arrows raises the aim point by 24;
                        // a single arrow with height 6 raises it by 9.
                        targetPos = new Vector3(targetPos.x, targetPos.y + height * 3f, targetPos.z);
                    }
                    else if (isDoubleArrowDiscrete || isDoubleArrowTogether)
                    {
                        height = UnityEngine.Random.Range(6f, 8.5f);
                        targetPos = new Vector3(targetPos.x, targetPos.y + height * 2f, targetPos.z);
                    }
                    else
                    {
                        height = UnityEngine.Random.Range(5f, 8.5f);
                        targetPos = new Vector3(targetPos.x, targetPos.y + height * 1.5f, targetPos.z);
                    }
                    float gravity1 = this.Arrow.GetComponent<Arrow>().gravity;
                    float distance1 = (targetPos - centre.position).magnitude;
                    // Horizontal speed needed to cover the x gap in exactly steps fixed steps.
                    // The sign follows the side of the target, and force1 is made positive later
                    // with Abs.
                    float vx1 = (targetPos.x - stickMan.armToBowParent.transform.position.x) / (steps * Time.fixedDeltaTime);
                    // Solves for launch angle with the predicted hit step fixed at steps: the
                    // vertical target offset gets back the gravity drop (steps - 1) * gravity *
                    // steps * dt² / 2, the same drop the hint dots use, divided by the flight
                    // time steps * dt. Atan2 of that over vx gives the aim angle.
                    float alpha1 = Mathf.Atan2(((targetPos.y - stickMan.armToBowParent.transform.position.y + (steps - 1) * gravity1 * steps * Time.fixedDeltaTime * Time.fixedDeltaTime / 2) /
                                                        (steps * Time.fixedDeltaTime)), vx1);
                    // Force is the horizontal speed divided by ratioPerForce, times the cosine of
                    // the angle.
                    float force1 = (vx1 / ratioPerForce) * Mathf.Cos(alpha1);
                    // The angle is negated because FireArrow's vertical speed is -tan(angle) times
                    // the speed, so an upward alpha must become a negative aim angle. Under
                    // LeftToRight control, it first goes through GamePlayProcess.CaculateAngle.
                    if (GameController.instance.control == Control.LeftToRight)
                    {
                        angleAutoFire = -GamePlayProcess.CaculateAngle(alpha1);
                    }
                    else
                    {
                        angleAutoFire = -alpha1;
                    }
                    // Force is kept positive; in FireArrow, the horizontal direction comes from
                    // the figure's facing.
                    forceAutoFire = Mathf.Abs(force1);
                    break;

                // Same solve, for an aim point shifted below the target.
                case 1:
                    //Bắn xuống
                    float height1 = 0;
                    if (isTrippleArrowDiscrete || isTrippleArrowTogether)
                    {
                        height1 = UnityEngine.Random.Range(6.5f, 8f);
                        targetPos = new Vector3(targetPos.x, targetPos.y - height1 * 2.5f, targetPos.z);
                    }
                    else if (isDoubleArrowDiscrete || isDoubleArrowTogether)
                    {
                        height1 = UnityEngine.Random.Range(6f, 8.5f);
                        targetPos = new Vector3(targetPos.x, targetPos.y - height1 * 2f, targetPos.z);
                    }
                    else
                    {
                        height1 = UnityEngine.Random.Range(5f, 8.5f);
                        targetPos = new Vector3(targetPos.x, targetPos.y - height1, targetPos.z);
                    }
                    float gravity2 = this.Arrow.GetComponent<Arrow>().gravity;
                    float distance2 = (targetPos - centre.position).magnitude;
                    float vx2 = (targetPos.x - stickMan.armToBowParent.transform.position.x) / (steps * Time.fixedDeltaTime);
                    float alpha2 = Mathf.Atan2(((targetPos.y - stickMan.armToBowParent.transform.position.y + (steps - 1) * gravity2 * steps * Time.fixedDeltaTime * Time.fixedDeltaTime / 2) /
                                                        (steps * Time.fixedDeltaTime)), vx2);
                    float force2 = (vx2 / ratioPerForce) * Mathf.Cos(alpha2);
                    if (GameController.instance.control == Control.LeftToRight)
                    {
                        angleAutoFire = -GamePlayProcess.CaculateAngle(alpha2);
                    }
                    else
                    {
                        angleAutoFire = -alpha2;
                    }
                    forceAutoFire = Mathf.Abs(force2);
                    break;
            }

        }
        else
        {
            float rate;
            if (isShot)
            {
                // With isShot, the chance of an aimed shot grows with level: 0.09 * 1.08^level,
                // clamped to 0.1..0.7. Level 1 gives 0.097, which is clamped to 0.1. Level 10
                // gives about 0.19, and from level 27 on the chance stays at 0.7.
                rate = Mathf.Clamp(0.09f * Mathf.Pow(1.08f, GameController.instance.level), 0.1f, 0.7f);
                if (UnityEngine.Random.Range(0f, 1f) < rate)
                {
                    // An aimed shot goes to a point picked at random: either 5 to 7 units along +x
                    // or 7.5 to 9 above the target.
                    int random = UnityEngine.Random.Range(0, 2);
                    float randomX = UnityEngine.Random.Range(5f, 7f);
                    float randomY = UnityEngine.Random.Range(7.5f, 9f);
                    switch (random)
                    {
                        case 0:
                            targetPos = new Vector3(targetPos.x + randomX, targetPos.y, targetPos.z);
                            break;
                        case 1:
                            targetPos = new Vector3(targetPos.x, targetPos.y + randomY, targetPos.z);
                            break;
                    }

                }
                else
                {
                    // Otherwise this is a random shot like the one with no player, except that the
                    // force is always positive.
                    angleAutoFire = UnityEngine.Random.Range(-55f, 30f);
                    angleAutoFire *= Mathf.Deg2Rad;

                    forceAutoFire = UnityEngine.Random.Range(2f, 5f);

                    forceAutoFire = Mathf.Abs(forceAutoFire * Mathf.Cos(angleAutoFire));
                    return;
                }
            }
            // Without isShot, or after an offset has been picked, this runs the same solve as
            // above on targetPos.
            float gravity = this.Arrow.GetComponent<Arrow>().gravity;
            float vx = (targetPos.x - stickMan.armToBowParent.transform.position.x) / (steps * Time.fixedDeltaTime);
            float alpha = Mathf.Atan2(((targetPos.y - stickMan.armToBowParent.transform.position.y + (steps - 1) * gravity * steps * Time.fixedDeltaTime * Time.fixedDeltaTime / 2) /
                                                (steps * Time.fixedDeltaTime)), vx);
            float force = (vx / ratioPerForce) * Mathf.Cos(alpha);
            if (GameController.instance.control == Control.LeftToRight)
            {
                angleAutoFire = -GamePlayProcess.CaculateAngle(alpha);
            }
            else
            {
                angleAutoFire = -alpha;
            }
            forceAutoFire = Mathf.Abs(force);
        }
    }
}
