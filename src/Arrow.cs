/*
 * Flies a 2D arrow along a ballistic path by hand, reacts to what it touches, and calls Recycle on
 * itself once it leaves the camera area or has stayed stuck for timeReset seconds. Calls go in
 * order: OnPreStart parks it with physics and trail off, OnAddItem shows the fire or ice effect,
 * and OnStart detaches it and sets isFly. OnPreStart zeroes the public speed fields and nothing
 * here sets them again. FixedUpdate moves the arrow by those speeds and LateUpdate points it along
 * them. OnTrigger sorts contacts by tag, sticks the arrow or recycles it, and passes damage, fire
 * or ice to the StickMan.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Arrow : MonoBehaviour {
    /// <summary>
    /// Compared with the other arrow's owner in arrow-to-arrow contacts, and decides which tags and
    /// helmets this arrow may hurt.
    /// </summary>
    public OwnArrow ownArrow;
    /// <summary>
    /// Compared with a shield owner's stickMan.ID, so a matching shield does not stop the arrow.
    /// </summary>
    public int ID;
    [HideInInspector]
    public Rigidbody2D rigid;
    /// <summary>
    /// Subtracted from verticalSpeed each fixed step: with gravity 1 and a 0.02 step, verticalSpeed
    /// drops by 0.02 per step.
    /// </summary>
    public float gravity = 1;
    public TrailRenderer trailRenderer;
    /// <summary>
    /// Made on first use as children of the arrow and reused on later shots.
    /// </summary>
    public GameObject effectFireArrow, effectIce;
    /// <summary>
    /// The two blood effects are made once and reused; effectExplosion is replaced by a new
    /// instance on every bomb blast.
    /// </summary>
    public ParticleSystem effectBloodBody, effectBloodHead, effectExplosion;

    [HideInInspector]
    public float verticalSpeed, horizontalSpeed;
    /// <summary>
    /// isFly gates movement, rotation and all trigger handling; it is true from OnStart until the
    /// arrow sticks, recycles or leaves the view.
    /// </summary>
    public bool isFly, isFree;
    [HideInInspector]
    public bool isIceArrow, isFireArrow, isBombArrow;
    [SerializeField]
    private int countCollider;
    [HideInInspector]
    public float damage;
    /// <summary>
    /// Seconds counted since the arrow stuck.
    /// </summary>
    private float curTime;
    [SerializeField]
    private float timeReset;
    /// <summary>
    /// Set when the arrow sticks, which starts the curTime count.
    /// </summary>
    private bool isReset;
    /// <summary>
    /// Duration handed to GetFireArrow on a hit.
    /// </summary>
    public float timeFire;
    /// <summary>
    /// Duration handed to GetIceArrow on a hit.
    /// </summary>
    public float timeFreeze;
    public float damageFreeze;
    /// <summary>
    /// Layers searched by the bomb blast circle in AffectBombArrow.
    /// </summary>
    public LayerMask layerPlayerAndArrow;
    /// <summary>
    /// Starting sort orders, kept so OnPreStart can undo the -1 set when the arrow sticks.
    /// </summary>
    private int sortingOrderHead, sortingOrderShaft;

    private void Awake() {
        rigid = GetComponent<Rigidbody2D>();
        // Child 0 is the point where effects are placed; child 1 is the other sprite.
        sortingOrderHead = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;
        sortingOrderShaft = transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder;
    }

    /// <summary>
    /// Places and shows the fire or ice effect at child 0; only the fire effect's particle system
    /// is told to Play.
    /// </summary>
    public void OnAddItem() {
        if (isFireArrow) {
            if (effectFireArrow == null) {
                effectFireArrow = Instantiate(Manager.instance.effectFireArrow, transform);
            }
            effectFireArrow.transform.position = transform.GetChild(0).position;
            effectFireArrow.SetActive(true);
            effectFireArrow.GetComponent<ParticleSystem>().Play();
        }
        else if (isIceArrow) {
            if (effectIce == null) {
                effectIce = Instantiate(Manager.instance.effectIceArrow, transform);
            }
            effectIce.transform.position = transform.GetChild(0).position;
            effectIce.SetActive(true);
        }
    }

    /// <summary>
    /// Resets a reused arrow to a parked, non-flying state; effect flags are left as they were.
    /// </summary>
    public void OnPreStart(int ID) {
        this.ID = ID;
        transform.localScale = Vector3.one;
        // Clearing drops the trail points from the previous flight, so no line is drawn from the
        // old spot.
        trailRenderer.Clear();
        trailRenderer.enabled = false;
        // With simulation off, the parked arrow neither moves nor fires triggers.
        rigid.simulated = false;
        transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = sortingOrderHead;
        transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = sortingOrderShaft;

        countCollider = 0;
        isFly = false;
        horizontalSpeed = 0;
        verticalSpeed = 0;
        isReset = false;
        curTime = 0;
    }

    public void OnStart(float damage, float timeFire, float timeFreeze, float damageFreeze) {
        // mũi tên được bắn ra
        this.damage = damage;
        this.timeFire = timeFire;
        this.timeFreeze = timeFreeze;
        this.damageFreeze = damageFreeze;
        // Detaching makes the arrow fly in world space instead of following whatever held it.
        transform.parent = null;
        isFly = true;
        rigid.simulated = true;
        trailRenderer.enabled = true;
    }

    private void FixedUpdate() {
        float absX = Mathf.Abs(transform.position.x - Camera.main.transform.position.x);
        float absY = Mathf.Abs(transform.position.y - Camera.main.transform.position.y);
        // Recycles when too far from the camera, e.g. with width 10 the limit is 13 units to the
        // side.
        if (absX > GameController.instance.width + 3 || absY > GameController.instance.height * 4) {
            isFly = false;
            gameObject.Recycle();
        }
        if (isFly) {
            // Kept detached every step while flying, so nothing else can carry it.
            transform.parent = null;
            Vector2 speed = new Vector2(horizontalSpeed, verticalSpeed);
            // Position uses the speed from before this step's gravity: verticalSpeed 5, dt 0.02
            // moves 0.1 up, then the speed becomes 4.98 with gravity 1.
            rigid.MovePosition(rigid.position + speed * Time.fixedDeltaTime);
            verticalSpeed -= gravity * Time.fixedDeltaTime;
        }
        // After sticking the arrow waits timeReset seconds, e.g. 2 seconds is just over 100 steps
        // of 0.02, then recycles.
        if (isReset) {
            curTime += Time.fixedDeltaTime;
            if (curTime > timeReset) {
                isFly = false;
                this.gameObject.Recycle();
            }
        }
    }

    /// <summary>
    /// Runs after movement so the sprite matches this frame's flight direction.
    /// </summary>
    private void LateUpdate() {
        if (isFly) {
            ApplyRotation();
        }
    }

    /// <summary>
    /// Only the direction of speed matters; the deltaTime factor scales both parts alike. For
    /// leftward flight 180 degrees is added: speed (-3, 3) gives 135 + 180 = 315 degrees, so the
    /// transform's +x axis points back along the path.
    /// </summary>
    public void ApplyRotation() {
        Vector2 speed = Vector2.right * horizontalSpeed * Time.deltaTime;
        speed += Vector2.up * verticalSpeed * Time.deltaTime;
        // A zero vector has no direction, so the rotation is kept as it is.
        if (speed != Vector2.zero)
        {
            float angle = 0;
            if (horizontalSpeed < 0) {
                angle = Mathf.Atan2(speed.y, speed.x) * Mathf.Rad2Deg + 180f;
            }
            else {
                angle = Mathf.Atan2(speed.y, speed.x) * Mathf.Rad2Deg;
            }
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        OnTrigger(collision);
    }

    /// <summary>
    /// Public so other code can push a contact through the same rules; OnTriggerEnter2D just
    /// forwards here.
    /// </summary>
    public void OnTrigger(Collider2D collision) {
        // Parked or stuck arrows ignore every contact.
        if (!isFly) {
            return;
        }
        if (countCollider == 0)
        {
            // A player arrow on an enemy body part; a jumping stickman is not hit and the arrow
            // keeps flying.
            if (collision.CompareTag("Enemy") && ownArrow == OwnArrow.Player) {
                if (!collision.transform.GetComponent<BodyPart>().stickMan.isJump) {
                    // Sticking: stop physics and the trail, start the reset timer, draw behind the
                    // body, and parent to the part so the arrow moves with it.
                    this.countCollider = 1;
                    trailRenderer.enabled = false;
                    isReset = true;
                    rigid.simulated = false;
                    isFly = false;
                    transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -1;
                    transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -1;
                    transform.parent = collision.transform;
                    if (isFireArrow) {
                        effectFireArrow.SetActive(false);
                    }
                    else if (isIceArrow) {
                        effectIce.SetActive(false);
                    }
                    // An already dead body still holds the arrow and is pushed, but takes no
                    // damage.
                    if (!collision.transform.GetComponent<BodyPart>().stickMan.isDie) {
                        // Head hits put blood at the collider's center, other parts at the arrow
                        // tip; GetHit gets both effect fields even if one was never made.
                        if (collision.name.Equals("Head")) {
                            if (effectBloodHead == null) {
                                effectBloodHead = Instantiate(Manager.instance.effectBloodHead, transform).GetComponent<ParticleSystem>();
                            }
                            effectBloodHead.transform.position = collision.bounds.center;
                        }
                        else {
                            if (effectBloodBody == null) {
                                effectBloodBody = Instantiate(Manager.instance.effectBloodBody, transform).GetComponent<ParticleSystem>();
                            }
                            effectBloodBody.transform.position = transform.GetChild(0).position;
                        }
                        collision.transform.GetComponent<BodyPart>().stickMan.GetHit(damage, collision.name, effectBloodBody, effectBloodHead, transform.eulerAngles.z);
                        // Fire or ice is only applied if the hit did not kill.
                        if (!collision.transform.GetComponent<BodyPart>().stickMan.isDie) {
                            if (isFireArrow) {
                                collision.transform.GetComponent<BodyPart>().stickMan.GetFireArrow(timeFire);
                            }
                            else if (isIceArrow) {
                                collision.transform.GetComponent<BodyPart>().stickMan.GetIceArrow(timeFreeze);
                            }
                        }
                    }
                    // Push waits for the end of the frame; the multiplier depends on which part
                    // was hit.
                    StartCoroutine(TransferEnemyImpact(collision.GetComponent<Rigidbody2D>(), new Vector2(horizontalSpeed, verticalSpeed)));
                    if (isBombArrow) {
                        AffectBombArrow();
                    }
                }
            }
            else if (collision.CompareTag("Player") && !collision.transform.GetComponent<BodyPart>().stickMan.isJump) {
                this.countCollider = 1;
                trailRenderer.enabled = false;
                isReset = true;
                rigid.simulated = false;
                isFly = false;
                transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -1;
                transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -1;
                transform.parent = collision.transform;
                if (isFireArrow) {
                    effectFireArrow.SetActive(false);
                }
                else if (isIceArrow) {
                    effectIce.SetActive(false);
                }
                if (!collision.transform.GetComponent<BodyPart>().stickMan.isDie) {
                    if (ownArrow == OwnArrow.Enemy || (ownArrow == OwnArrow.Player && GameController.instance.modePlay == Mode.PvP)) {
                        if (collision.name.Equals("Head")) {
                            if (effectBloodHead == null) {
                                effectBloodHead = Instantiate(Manager.instance.effectBloodHead, transform).GetComponent<ParticleSystem>();
                            }
                            effectBloodHead.transform.position = collision.bounds.center;
                        }
                        else {
                            if (effectBloodBody == null) {
                                effectBloodBody = Instantiate(Manager.instance.effectBloodBody, transform).GetComponent<ParticleSystem>();
                            }
                            effectBloodBody.transform.position = transform.GetChild(0).position;
                        }
                        collision.transform.GetComponent<BodyPart>().stickMan.GetHit(damage, collision.name, effectBloodBody, effectBloodHead, transform.eulerAngles.z);
                        if (!collision.transform.GetComponent<BodyPart>().stickMan.isDie) {
                            if (isFireArrow) {
                                collision.transform.GetComponent<BodyPart>().stickMan.GetFireArrow(timeFire);
                            }
                            else if (isIceArrow) {
                                collision.transform.GetComponent<BodyPart>().stickMan.GetIceArrow(timeFreeze);
                            }
                        }
                    }
                }
                StartCoroutine(TransferEnemyImpact(collision.GetComponent<Rigidbody2D>(), new Vector2(horizontalSpeed, verticalSpeed)));
                if (isBombArrow) {
                    AffectBombArrow();
                }
            }
        }       
        // An opposing arrow is knocked with 0.75 times this velocity; this arrow keeps flying.
        // This and the tag checks below run whatever countCollider is.
        if (collision.CompareTag("Arrow") && ownArrow != collision.transform.GetComponent<Arrow>().ownArrow) {
            StartCoroutine(TransferOutfitImpact(collision.GetComponent<Rigidbody2D>(), new Vector2(horizontalSpeed, verticalSpeed)));
            if (isBombArrow) {
                AffectBombArrow();
            }
        } else if (collision.CompareTag("Ground")) {
            trailRenderer.enabled = false;
            isReset = true;
            countCollider = 1;
            rigid.simulated = false;
            isFly = false;
            if (GameController.instance.music == ControlSound.Unmute) {
                SoundAndAudioManager.instance.SetAudioHuman(GetComponent<AudioSource>(), SoundAndAudioManager.instance.trungGo);
            }
            transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -1;
            transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -1;
            transform.parent = collision.transform;
            if (isFireArrow) {
                effectFireArrow.SetActive(false);
            }
            else if (isIceArrow) {
                effectIce.SetActive(false);
            }
            if (isBombArrow) {
                AffectBombArrow();
            }
        } else if (collision.CompareTag("Helmet")) {
            // Only an opponent's helmet stops the arrow.
            if ((collision.GetComponent<Helmet>().stickMan.isPlayer && ownArrow == OwnArrow.Enemy) || ((!collision.GetComponent<Helmet>().stickMan.isPlayer && ownArrow == OwnArrow.Player))) {
                trailRenderer.enabled = false;
                isReset = true;
                countCollider = 1;
                rigid.simulated = false;
                isFly = false;
                if (isFireArrow) {
                    effectFireArrow.SetActive(false);
                }
                else if (isIceArrow) {
                    effectIce.SetActive(false);
                }
                if (isBombArrow) {
                    AffectBombArrow();
                }
                transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -1;
                transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -1;
                transform.parent = collision.transform;
                // The helmet absorbs countBlockArrow arrows, then is knocked loose: with 2, the
                // first two hits count down to 0 and the third frees it.
                if (collision.GetComponent<Helmet>().countBlockArrow > 0) {
                    collision.GetComponent<Helmet>().countBlockArrow--;
                }
                else if (collision.GetComponent<Helmet>().countBlockArrow == 0) {
                    collision.transform.parent = collision.GetComponent<Helmet>().stickMan.transform;
                    StartCoroutine(TransferOutfitImpact(collision.GetComponent<Rigidbody2D>(), new Vector2(horizontalSpeed, verticalSpeed)));
                }
            }
        } else if (collision.CompareTag("Shield")) {
            // The arrow does not stick here; it sets a spark angle, plays it, and recycles at
            // once.
            if (ID != collision.transform.GetComponent<Shield>().stickMan.ID) {
                countCollider = 1;
                rigid.simulated = false;
                isFly = false;
                Vector3 dir = transform.position - collision.transform.position;
                float angle = Mathf.Atan2(dir.y, dir.x);
                // Atan2 gives radians, the unit startRotation uses, so the value is passed on
                // unconverted.
                collision.transform.GetChild(0).GetComponent<ParticleSystem>().startRotation = -angle;
                collision.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                if (GameController.instance.music == ControlSound.Unmute) {
                    SoundAndAudioManager.instance.SetAudioHuman(GetComponent<AudioSource>(), SoundAndAudioManager.instance.attackShield);
                }
                isFly = false;
                this.gameObject.Recycle();
            }
        }
        else {
            // Gifts open only for player arrows and use up the arrow; a teleport check fires but
            // the arrow flies on.
            if (collision.CompareTag("Gift") && ownArrow == OwnArrow.Player) {
                collision.gameObject.GetComponent<GiftNoel>().OnGiftExplosion();
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                isFly = false;
                this.gameObject.Recycle();
            }
            else if (collision.CompareTag("CheckTeleport") && ownArrow == OwnArrow.Player) {
                Manager.instance.BossTeleport(collision.GetComponent<CheckTeleport>().boss);
            }
        }
    }

    /// <summary>
    /// Impulse scales by part: Torso 2.5, Helmet or Arrow 0.25, anything else 3. Velocity (10, -2)
    /// on an arm gives (30, -6).
    /// </summary>
    public IEnumerator TransferEnemyImpact(Rigidbody2D bodyEnemyPart, Vector2 velocity) {
        yield return new WaitForEndOfFrame();
        if (bodyEnemyPart.name.Equals("Torso")) {
            bodyEnemyPart.AddForce(velocity * 2.5f, ForceMode2D.Impulse);
        }
        else if (bodyEnemyPart.CompareTag("Helmet")) {
            bodyEnemyPart.AddForce(velocity * 0.25f, ForceMode2D.Impulse);
        }
        else if (bodyEnemyPart.CompareTag("Arrow")) {
            bodyEnemyPart.AddForce(velocity * 0.25f, ForceMode2D.Impulse);
        }
        else {
            bodyEnemyPart.AddForce(velocity * 3f, ForceMode2D.Impulse);
        }
    }

    /// <summary>
    /// Clearing every constraint lets the piece tumble freely before the 0.75 times impulse.
    /// </summary>
    public IEnumerator TransferOutfitImpact(Rigidbody2D outfit, Vector2 velocity) {
        yield return new WaitForEndOfFrame();
        outfit.constraints = RigidbodyConstraints2D.None;
        outfit.AddForce(velocity * 0.75f, ForceMode2D.Impulse);
    }

    public void AffectBombArrow() {
        if (GameController.instance.music == ControlSound.Unmute) {
            SoundAndAudioManager.instance.SetAudioHuman(GetComponent<AudioSource>(), SoundAndAudioManager.instance.arrowExplosion);
        }
        // OverlapCircle returns one collider at most, so only one target in the radius 4 is
        // affected.
        Collider2D hitTarget = Physics2D.OverlapCircle(transform.position, 4, layerPlayerAndArrow);
        effectExplosion = Instantiate(Manager.instance.effectExplosionArrow, transform).GetComponent<ParticleSystem>();
        effectExplosion.Play();
        // Only a collider with a BodyPart takes bomb damage; an arrow or a helmet on the mask is only pushed.
        if (hitTarget != null && !hitTarget.CompareTag("Shield")) {
            StickMan stickman = hitTarget.GetComponent<BodyPart>() != null ? hitTarget.GetComponent<BodyPart>().stickMan : null;
            if (stickman != null && !stickman.isDie) {
                stickman.GetBomb(damage);
            }
            // Push grows with distance, (1 + d) / 5: velocity (10, 0) at d = 1.5 gives (5, 0), and
            // a Torso then gets (12.5, 0).
            StartCoroutine(TransferEnemyImpact(hitTarget.GetComponent<Rigidbody2D>(), (new Vector2(horizontalSpeed, verticalSpeed) * (1 + Vector3.Distance(hitTarget.transform.position, transform.position)) / 5f)));
        }
    }
}
