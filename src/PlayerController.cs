/*
 * Player-controlled stick man that turns touches into bow draw and fire calls, and handles its own
 * death. Update takes one of three paths. In the campaign tutorial, play is scripted by the hand
 * icons tay0 and tay1. In the rest of the campaign, input comes from the last touch. In the other
 * modes, each player claims touches that land on its own half of the world by the sign of x. Which
 * player a stick man is comes from the sign of transform.position.x combined with
 * GameController.control. Death is detected in CaculateBonus or GetBomb: they stop the health bar,
 * release the helmet, add score and start DestroyGameObject, which clears hints, waits, then
 * revives, ends the game or respawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class PlayerController : StickMan
{
    /// <summary>
    /// World position of the touch that began the current draw in two-player mode. This class
    /// writes it but never reads it.
    /// </summary>
    public Vector3 startTouchMode2Player;
    [SerializeField]
    private int indexTouch = 0;
    /// <summary>
    /// Hand icons copied from UIManager in Start. In the tutorial, an active tay1 means press or
    /// drag at its position, and an active tay0 means release.
    /// </summary>
    public GameObject tay0, tay1;
    /// <summary>
    /// Hides this player's aiming hints at once, waits three seconds, and then resolves the death.
    /// In campaign, the first death opens the revive panel and sets isRevive, and a later death
    /// runs the lose flow, unless the game has already ended. In the other modes, the same player
    /// is respawned. The object always destroys itself at the end.
    /// </summary>
    public override IEnumerator DestroyGameObject()
    {
        bow.ClearHintFire();
        effectShield.SetActive(false);
        if (GameController.instance.modePlay == Mode.Campaign)
        {
            UIManager.instance.lineHintFire1.gameObject.SetActive(false);
            UIManager.instance.endHintFire1.SetActive(false);
            UIManager.instance.startHintFire1.SetActive(false);
        }
        else
        {
            // Hint set 1 belongs to the player at x > 0 under Right control or at x < 0 under Left
            // control, and set 2 to the other combinations. For example, x = -3 with Left control
            // picks set 1. At x exactly 0 neither set is hidden.
            if ((transform.position.x > 0 && GameController.instance.control == Control.Right) || (transform.position.x < 0 && GameController.instance.control == Control.Left))
            {
                UIManager.instance.lineHintFire1.gameObject.SetActive(false);
                UIManager.instance.endHintFire1.SetActive(false);
                UIManager.instance.startHintFire1.SetActive(false);
            }
            else if ((transform.position.x > 0 && GameController.instance.control == Control.Left) || (transform.position.x < 0 && GameController.instance.control == Control.Right))
            {
                UIManager.instance.lineHintFire2.gameObject.SetActive(false);
                UIManager.instance.endHintFire2.SetActive(false);
                UIManager.instance.startHintFire2.SetActive(false);
            }
        }
        // WaitForSeconds uses scaled time, so a paused timeScale also holds back the revive or
        // respawn.
        yield return new WaitForSeconds(3);

        if (GameController.instance.modePlay == Mode.Campaign )
        {
            if (!Manager.instance.isEndGame)
            {
                // isRevive allows only one revive offer per game. It is set right after the panel
                // opens, so the next death goes straight to the lose screen.
                if (!Manager.instance.isRevive)
                {
                    UIManager.instance.revivePanel.SetActive(true);
                    UIManager.instance.revivePanel.GetComponent<ReviveController>().OnStart();
                    if (GameController.instance.music == ControlSound.Unmute)
                    {
                        UIManager.instance.revivePanel.GetComponent<AudioSource>().Play();
                    }
                    Manager.instance.isRevive = true;
                }
                else
                {
                    UIManager.instance.OnLoseGameModeCampain();
                    Manager.instance.OnEndLoseGameCampain();

                }
            }
        }
        else
        {
            // The same side test as above picks which player to respawn. That player's drawingBow
            // is cleared first so no draw carries over.
            if (transform.position.x > 0 && GameController.instance.control == Control.Right || transform.position.x < 0 && GameController.instance.control == Control.Left)
            {
                Manager.instance.player1.bow.drawingBow = false;
                Manager.instance.SpawnStickManPlayer(true, false, true);
            }
            else if (transform.position.x < 0 && GameController.instance.control == Control.Right || transform.position.x > 0 && GameController.instance.control == Control.Left)
            {
                Manager.instance.player2.bow.drawingBow = false;
                Manager.instance.SpawnStickManPlayer(false, false, true);
            }
        }
        Destroy(gameObject);

    }
    /// <summary>
    /// UIManager.instance must exist before this runs, because the hand icons are read from it
    /// here.
    /// </summary>
    public void Start()
    {
        base.Start();
        isClick = false;
        tay0 = UIManager.instance.tay0;
        tay1 = UIManager.instance.tay1;
    }
    void Update()
    {
        // Input is handled only while the game is running. Freeze or a visible tutorial item
        // blocks everything, including base.Update.
        if (GameController.instance.stateGame == StateGame.RunningGame)
        {
            if (isFreeze || Manager.instance.tutorialItem.activeSelf)
                return;
            //auto khi chui uong thang tutorial
            if (GameController.instance.isPlayTutorial == 0 && GameController.instance.modePlay == Mode.Campaign)
            {
                // The first frame with tay1 active starts the shot and records startPos. Later
                // frames pass the offset from startPos to ContinueBowDraw.
                if (isClick == false)
                {
                    if (tay1.activeSelf)
                    {

                        stickManAnimation.stateStickMan = StateStickMan.Shooting;
                        stickManAnimation.OnShooting();
                        isClick = true;
                        Vector3 touchPos2 = new Vector3(tay1.transform.position.x, tay1.transform.position.y, 0);
                        if (Manager.instance.player1.bow.isInitial)
                        {
                            Manager.instance.player1.bow.isInitial = false;
                            Manager.instance.player1.bow.drawingBow = true;
                            Manager.instance.player1.bow.startPos = touchPos2;
                        }
                    }
                }
                else
                {
                    if (tay1.activeSelf)
                    {
                        Vector3 touchPos2 = new Vector3(tay1.transform.position.x, tay1.transform.position.y, 0);
                        if (Manager.instance.player1.bow.drawingBow)
                        {
                            Manager.instance.player1.bow.ContinueBowDraw(touchPos2 - Manager.instance.player1.bow.startPos, false);
                        }
                    }
                }
                // The release is triggered by tay0 but aimed from tay1's current position, so the
                // last drag offset is the one fired.
                if (isClick && tay0.activeSelf)
                {
                    isClick = false;

                    Vector3 touchPos2 = new Vector3(tay1.transform.position.x, tay1.transform.position.y, 0);
                    if (Manager.instance.player1.bow.drawingBow)
                    {
                        Manager.instance.player1.bow.FireArrow(touchPos2 - Manager.instance.player1.bow.startPos, false);
                    }
                }
                return;
            }
            base.Update();


            // Touches over UI elements are ignored, as is all input while dead or when canFire is
            // false.
            if (!EventSystem.current.IsPointerOverGameObject() && !isDie && canFire)
            {
                if (GameController.instance.modePlay == Mode.Campaign)
                {
                    // Campaign looks only at the last touch in the array. A new touch resets
                    // isClick and sets isInitial, so the branch below starts a fresh draw in the
                    // same frame.
                    if (Input.touchCount > 0)
                    {
                        //------------------------Check cac thao Action-----------------
                        if (Input.touches[Input.touchCount - 1].phase == TouchPhase.Began)
                        {
                            isClick = false;
                            Manager.instance.player1.bow.isInitial = true;
                        }
                        //------------------------End Check cac thao tac---------------

                        if (isClick == false)
                        {
                            // Starting a draw shows the start marker and collapses the hint line
                            // to a zero-length segment at the touch point.
                            stickManAnimation.stateStickMan = StateStickMan.Shooting;
                            stickManAnimation.OnShooting();
                            isClick = true;
                            Vector3 touchPos2 = Camera.main.ScreenToWorldPoint(Input.touches[Input.touchCount - 1].position);

                            UIManager.instance.startHintFire1.transform.position = new Vector2(touchPos2.x, touchPos2.y);
                            UIManager.instance.startHintFire1.SetActive(true);
                            UIManager.instance.lineHintFire1.SetPosition(0, new Vector2(touchPos2.x, touchPos2.y));
                            UIManager.instance.lineHintFire1.SetPosition(1, new Vector2(touchPos2.x, touchPos2.y));
                            // isInitial is consumed here, so startPos is recorded only once per
                            // press.
                            if (Manager.instance.player1.bow.isInitial)
                            {
                                Manager.instance.player1.bow.isInitial = false;
                                Manager.instance.player1.bow.drawingBow = true;
                                Manager.instance.player1.bow.startPos = touchPos2;
                            }

                        }
                        else
                        {
                            // While dragging, the line end follows the finger and the draw offset
                            // is touch minus startPos. For example, start (1, 2) and touch (-1, 0)
                            // give (-2, -2).
                            Vector3 touchPos2 = Camera.main.ScreenToWorldPoint(Input.touches[Input.touchCount - 1].position);
                            UIManager.instance.endHintFire1.transform.position = new Vector2(touchPos2.x, touchPos2.y);
                            UIManager.instance.lineHintFire1.SetPosition(1, new Vector2(touchPos2.x, touchPos2.y));
                            UIManager.instance.lineHintFire1.gameObject.SetActive(true);
                            UIManager.instance.endHintFire1.SetActive(true);
                            if (Manager.instance.player1.bow.drawingBow)
                            {
                                Manager.instance.player1.bow.ContinueBowDraw(touchPos2 - Manager.instance.player1.bow.startPos, false);
                            }
                        }
                        // On the Ended frame the drag step above has already run. The hints are
                        // then hidden and the arrow is fired with the final offset.
                        if (Input.touches[Input.touchCount - 1].phase == TouchPhase.Ended)
                        {
                            UIManager.instance.lineHintFire1.gameObject.SetActive(false);
                            UIManager.instance.endHintFire1.SetActive(false);
                            UIManager.instance.startHintFire1.SetActive(false);
                            isClick = false;
                            Vector3 touchPos2 = Camera.main.ScreenToWorldPoint(Input.touches[Input.touchCount - 1].position);
                            if (Manager.instance.player1.bow.drawingBow)
                            {
                                Manager.instance.player1.bow.FireArrow(touchPos2 - Manager.instance.player1.bow.startPos, false);
                            }
                        }
                    }
                }
                else
                {

                    if (Input.touchCount > 0)
                    {
                        //--------------------------CHECK CAC THAO TAC--------------------
                        //khi nhan theo idstack (moi lan phim doi cap nhat id stack)
                        if (Input.touches[Input.touchCount - 1].phase == TouchPhase.Began)
                        {
                            Vector3 touchPos2 = Camera.main.ScreenToWorldPoint(Input.touches[Input.touchCount - 1].position);

                            // Together the two branches claim a touch that begins on the player's
                            // own half (x < 0 or x >= 0) under either control setting. Their
                            // bodies are identical.
                            if ((touchPos2.x < 0 && transform.position.x < 0 && GameController.instance.control == Control.Right) || (touchPos2.x >= 0 && transform.position.x >= 0 && GameController.instance.control == Control.Left))
                            { 
                                    // The net effect of the paired flag writes is this: tracking
                                    // starts on the new touch, the shooting animation plays,
                                    // drawingBow turns on and startPos is set to the touch point.
                                    isClick = false;
                                    bow.isInitial = true;
                                    indexTouch = Input.touchCount - 1;
                                startTouchMode2Player = touchPos2;
                                    Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.touches[indexTouch].position);
                                    isClick = true;
                                    stickManAnimation.stateStickMan = StateStickMan.Shooting;
                                    stickManAnimation.OnShooting();
                                    if (bow.isInitial == true)
                                    {
                                        bow.isInitial = false;
                                        bow.drawingBow = true;
                                        bow.startPos = touchPos;
                                    }
                                
                            }
                            else if ((touchPos2.x >= 0 && transform.position.x >= 0 && GameController.instance.control == Control.Right) || (touchPos2.x < 0 && transform.position.x < 0 && GameController.instance.control == Control.Left))
                            {
                                    isClick = false;
                                    bow.isInitial = true;
                                    indexTouch = Input.touchCount - 1;
                                startTouchMode2Player = touchPos2;
                                    Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.touches[indexTouch].position);
                                    isClick = true;
                                    stickManAnimation.stateStickMan = StateStickMan.Shooting;
                                    stickManAnimation.OnShooting();
                                    if (bow.isInitial == true)
                                    {
                                        bow.isInitial = false;
                                        bow.drawingBow = true;
                                        bow.startPos = touchPos;
                                    }
                                
                            }
                        }

                        //-------------------end CHECK CAC THAO TAC-------------------------
                        if (isClick)
                        {
                            //s ̃a lýá bug :hayng Check kieu id stack 
                            if (indexTouch >= Input.touchCount) indexTouch = Input.touchCount - 1;
                            // indexTouch was clamped just above so it stays within Input.touches
                            // when fingers have lifted. The draw offset comes from that touch each
                            // frame.
                            Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.touches[indexTouch].position);
                            if (bow.drawingBow == true)
                            {
                                bow.ContinueBowDraw(touchPos - bow.startPos, false);
                            }

                            // When the tracked touch ends, the arrow fires and tracking stops
                            // until a new touch begins on this player's half.
                            if (Input.touches[indexTouch].phase == TouchPhase.Ended)
                            {
                                Vector3 touchPos2 = Camera.main.ScreenToWorldPoint(Input.touches[indexTouch].position);

                                if (bow.drawingBow == true)
                                {
                                    bow.FireArrow(touchPos2 - bow.startPos, false);
                                }
                                isClick = false;
                            }
                        }
                    }
                }

            }
        }
    }
    public override void GetHit(float damage, string bodyPart, ParticleSystem effectBody, ParticleSystem effectHead, float angle)
    {
        // CaculateBonus runs after the base damage, so it sees the updated curHp.
        base.GetHit(damage, bodyPart, effectBody, effectHead, angle);
        CaculateBonus(bodyPart);
        //autoExactly =2 neu la lan tutorial dau tien
        if (Manager.instance.autoExactly == 2)
        {
            // This swaps the first tutorial item for the second.
            Manager.instance.tutorialItem1.SetActive(false);
            Manager.instance.tutorialItem2.SetActive(true);
        }
    }
    public override void CaculateBonus(string bodyPart)
    {
        base.CaculateBonus(bodyPart);
        // At zero or below, the health bar coroutine is stopped before the bar's parent object is
        // recycled, so the animation does not touch a recycled bar.
        if (curHp <= 0)
        {
            if (animHeathBar != null)
                StopCoroutine(animHeathBar);
            healthBar.transform.parent.gameObject.Recycle();
            ReleaseOutfit();
            if (GameController.instance.modePlay == Mode.PvP)
            {
                // In PvP, the death of the player at x < 0 under Right control, or at x > 0 under
                // Left, adds to score1. The mirrored case adds to score2. A head hit is worth 2
                // and any other part 1, so a head shot on the player at x = -4 under Right adds 2
                // to score1. A player at x = 0 scores nothing.
                if (transform.position.x < 0 && GameController.instance.control == Control.Right || transform.position.x > 0 && GameController.instance.control == Control.Left)
                {
                    int points = 1;
                    if (bodyPart.Equals("Head"))
                    {
                        points = 2;
                    }
                    GameController.instance.score1 += points; //tinh diem
                    UIManager.instance.SetScoreTxtPlayer(true);
                }
                else if (transform.position.x > 0 && GameController.instance.control == Control.Right || transform.position.x < 0 && GameController.instance.control == Control.Left)
                {
                    int points = 1;
                    if (bodyPart.Equals("Head"))
                    {
                        points = 2;
                    }
                    GameController.instance.score2 += points; //tinh diem
                    UIManager.instance.SetScoreTxtPlayer(false);
                }
            }

            // The coroutine runs on this object and destroys it after the delay.
            StartCoroutine(DestroyGameObject());
        }
    }
    //trường hợp đạn bom
    public override void GetBomb(float damage)
    {
        // An active shield blocks the bomb before any damage is applied.
        if (isShield) return;
        base.GetBomb(damage);
        if (curHp <= 0)
        {
            if (animHeathBar != null)
                StopCoroutine(animHeathBar);
            healthBar.transform.parent.gameObject.Recycle();
            // Unlike CaculateBonus, scoring here is not limited to PvP, so the side test also
            // changes score1 or score2 in campaign.
            ReleaseOutfit();
            // Bomb kills always score 1, to the other side as arrow kills do.
            int points = 1;
            if (transform.position.x < 0 && GameController.instance.control == Control.Right || transform.position.x > 0 && GameController.instance.control == Control.Left)
            {
                GameController.instance.score1 += points; //tinh diem
                UIManager.instance.SetScoreTxtPlayer(true);
            }
            else if (transform.position.x > 0 && GameController.instance.control == Control.Right || transform.position.x < 0 && GameController.instance.control == Control.Left)
            {
                GameController.instance.score2 += points; // tinh diem
                UIManager.instance.SetScoreTxtPlayer(false);
            }

            StartCoroutine(DestroyGameObject());
        }
    }
    public void ReleaseOutfit()
    {
        
        if (helmet != null)
        {
            // Only the helmet is released. It is reparented to this stick man's root and its
            // constraints are lifted so physics can move it freely.
            helmet.transform.parent = transform;
            helmet.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            // An impulse changes velocity by force divided by mass. A helmet of mass 1 therefore
            // takes on the velocity of the body under armToBowParent's first grandchild.
            helmet.GetComponent<Rigidbody2D>().AddForce(armToBowParent.transform.GetChild(0).GetChild(0).GetComponent<Rigidbody2D>().velocity, ForceMode2D.Impulse);
        }
    }
}
