/*
 * Drives a boss archer that waits, rolls whether to shoot, aims, draws and releases arrows, and as
 * levels rise may also raise a shield or flag a teleport. Update runs a per-frame cycle through
 * three flags. isCountFire starts a cycle and resets the timer, the wait-and-roll phase picks the
 * aim through the bow, and isFiring then hands each frame to Fire, which ramps the angle and then
 * the force. Fire sets isFire, which halts Update until RespawnArrow clears the flags after a
 * delay and may turn on checkTeleport. Teleport moves the boss to another of three heights, while
 * GetHit and GetBomb pay coins and score and start DestroyGameObject once curHp reaches zero.
 */
using UnityEngine;
using System.Collections;
using System;

public class BossController : StickMan
{
    public PostionEnemy[] postionEnemys;
    /// <summary>
    /// Index 0 to 2 of the height the boss stands at; Teleport always moves it to one of the other
    /// two.
    /// </summary>
    public int idPostion;
    public float damage;

    bool rdFire;
    /// <summary>
    /// Rate in degrees per second at which Fire turns the aim toward rdAngleFire.
    /// </summary>
    public float accelAngle;
    /// <summary>
    /// Rate per second at which Fire raises the draw force once the angle has arrived.
    /// </summary>
    public float accelForce;
    float curTime;
    /// <summary>
    /// While true, Update skips the whole aim cycle; it is set on release and cleared by
    /// RespawnArrow or Teleport.
    /// </summary>
    bool isFire;
    /// <summary>
    /// True once a cycle is set up; clearing it makes the next Update start over and recompute
    /// waitTime.
    /// </summary>
    bool isCountFire;
    /// <summary>
    /// True from the chosen shot until the next cycle starts; every frame in between goes straight
    /// to Fire.
    /// </summary>
    bool isFiring;
    float timeFire;
    /// <summary>
    /// rdAngleFire (degrees) and rdForceFire are the shot's targets; angleFire and forceFire are
    /// the current drawn values that Fire moves toward them.
    /// </summary>
    float rdAngleFire;
    float angleFire;
    float rdForceFire;
    float forceFire;
    float waitTime;

    /// <summary>
    /// Active means a teleport is wanted; RespawnArrow turns it on, while firing, Teleport and
    /// death turn it off.
    /// </summary>
    public GameObject checkTeleport;

    public override IEnumerator DestroyGameObject()
    {
        // isEndGame is set at once, but the win callback and removal wait three seconds.
        checkTeleport.SetActive(false);
        effectShield.SetActive(false);
        Manager.instance.isEndGame = true;
        yield return new WaitForSeconds(3);
        Manager.instance.OnEndWinGameCampain();
        Destroy(gameObject);
    }
    public void Start()
    {
        base.Start();
        // Starting with isFire set blocks Update, so the first shot only begins after RespawnArrow
        // clears it two seconds later; false skips the bow redraw and idle animation.
        isFire = true;
        StartCoroutine(RespawnArrow(false, 2));
    }
    public void OnStart(float damage, float hp)
    {
        this.damage = damage;
        this.hp = hp;
        // With isMove false, RespawnArrow goes on to the teleport roll after each shot.
        isMove = false;

        curHp = hp;
    }
    // Update is called once per frame
    public void Update()
    {
        if (GameController.instance.stateGame != StateGame.RunningGame|| isFreeze)
            return;
        base.Update();

        if (isFire || isDie)
            return;
        if (!isCountFire)
        {
            isCountFire = true;
            isFiring = false;
            curTime = 0;

            // The wait between rolls shrinks with level: 0.6 at level 1, about 0.41 at level 50,
            // reaching the 0.2 floor near level 161.
            waitTime = Mathf.Clamp(0.1f + 0.5f * Mathf.Pow(0.99f, GameController.instance.level - 1), 0.2f, 0.6f);

            rdAngleFire = bow.angleAutoFire * Mathf.Rad2Deg;
            rdForceFire = bow.forceAutoFire;
            // The aim starts from the shaft's current rotation, so Fire turns from there instead
            // of snapping.
            angleFire = bow.BowShaft.transform.localRotation.eulerAngles.z;
            forceFire = 0;
        }
        else
        {
            if (!isFiring)
            {
                curTime += Time.deltaTime;
                if (curTime >= waitTime && !isDie)
                {
                    int fireRoll = UnityEngine.Random.Range(0, 100);
                    // Integer division halves the level, giving 20 at level 20, 25 at level 30 and
                    // the 85 cap at level 150; below level 20 the override fixes it at 25.
                    int fireChance = Mathf.Clamp(10 + GameController.instance.level / 2, 10, 85);
                    if (GameController.instance.level < 20)
                    {
                        fireChance = 25;
                    }
                    if (fireRoll < fireChance)
                    {
                        checkTeleport.SetActive(false);
                        //bonus giáp khi bắn BOSS
                        float exactChance;
                        if (GameController.instance.level > 35)
                        {
                            if (Manager.instance.player1 != null && Manager.instance.player1.isDie == false)
                            {
                                float shieldChance = Mathf.Clamp(5 + 0.04f * GameController.instance.level, 5, 20);
                                // The shield chance is scaled by waitTime, so faster-firing bosses
                                // roll more often but each roll is smaller; at level 50, shieldChance
                                // is 7 and waitTime about 0.4, giving under a 3 percent chance.
                                if (UnityEngine.Random.Range(0, 100) < (shieldChance * waitTime))
                                {
                                    GetShieldItem(1.5f, true);
                                }
                            }
                        }
                        else
                        {
                            if (GameController.instance.level > 10)
                            {
                                if (Manager.instance.player1 != null && Manager.instance.player1.isDie == false)
                                {
                                    // Integer arithmetic gives 4 at level 20 and 7 at level 35; at
                                    // level 20, 4 times a waitTime of about 0.51 is about 2.05, so
                                    // whole rolls 0 to 2 pass, 3 percent.
                                    float shieldChance = Mathf.Clamp(2 * GameController.instance.level / 10, 2, 10);
                                    if (UnityEngine.Random.Range(0, 100) < (shieldChance * waitTime))
                                    {
                                        GetShieldItem(1.5f, true);
                                    }
                                }
                            }
                        }

                        float exactRoll = UnityEngine.Random.Range(0f, 1f);
                        exactChance = 0f;
                        // The chance jumps from about 8.6 percent at level 19 to about 13.7
                        // percent at level 20, and reaches the 30 percent cap near level 130.
                        if (GameController.instance.level >= 20)
                        {
                            // exactChance is the chance of an exact shot; from level 20 it stays
                            // between 12 and 30 percent.
                            exactChance = Mathf.Clamp(0.02f + 0.10f * Mathf.Pow(1.008f, GameController.instance.level), 0.12f, 0.30f);

                        }
                        else
                        {
                            // Below level 20 the chance grows about 8 percent per level from
                            // 2 percent, e.g. about 4.3 percent at level 10.
                            exactChance = Mathf.Clamp(0.02f * Mathf.Pow(1.08f, GameController.instance.level), 0.02f, 0.30f);
                        }

                        // After the player revives, the exact-shot chance is halved.
                        if (Manager.instance.isRevive)
                        {
                            exactChance = exactChance / 2;
                        }
                        // Passing false asks the bow for an exact aim; true adds error.
                        if (exactRoll < exactChance)
                        {
                            bow.CaculateAngleAndForceToTarget(false);
                        }
                        else
                        {
                            bow.CaculateAngleAndForceToTarget(true);
                        }


                        // The targets are read back from the bow after the aim call and converted
                        // to degrees for Fire.
                        rdAngleFire = bow.angleAutoFire * Mathf.Rad2Deg;
                        rdForceFire = bow.forceAutoFire;
                        stickManAnimation.stateStickMan = StateStickMan.Shooting;
                        stickManAnimation.OnShooting();
                        Fire();
                        // From now on each frame takes the else branch below and calls Fire until
                        // it releases.
                        isFiring = true;
                    }
                    else
                    {
                        // A failed roll restarts the cycle, so the boss rolls again roughly every
                        // waitTime seconds.
                        isCountFire = false;
                        curTime = 0;
                    }
                }
            }
            else
            {
                Fire();
            }
        }
    }

    public void Fire()
    {
        bow.drawingBow = true;
        // Mathf.Sign returns 1 for zero, so an angle that already matches steps up once and is
        // snapped back by the check below.
        float signAngle = Mathf.Sign(rdAngleFire - angleFire);

        angleFire += Time.smoothDeltaTime * accelAngle * signAngle;

        // An overshoot is snapped to the exact target, which is what lets the equality test below
        // succeed; force only grows after the angle has arrived.
        if ((signAngle > 0 && angleFire > rdAngleFire) || (signAngle < 0 && angleFire < rdAngleFire))
        {
            angleFire = rdAngleFire;
            forceFire += Time.smoothDeltaTime * accelForce;
            if (forceFire > rdForceFire)
                forceFire = rdForceFire;
        }
       
        // The direction is (1, tan angle), so the aim is measured from the positive x axis; the
        // draw is shown every frame until release.
        bow.EnemyContinueBowDraw(new Vector3(1, Mathf.Tan(angleFire / Mathf.Rad2Deg)), true, forceFire);

        // Exact equality holds only because both values are set to their targets when they
        // overshoot.
        if (forceFire == rdForceFire && angleFire == rdAngleFire)
        {
            isFire = true;

            bow.FireArrow(new Vector3(1, Mathf.Tan(angleFire / Mathf.Rad2Deg)) * forceFire, true);
            bow.drawingBow = false;

            // After one second the arrow is respawned and the flags reset, which starts the next
            // cycle.
            StartCoroutine(RespawnArrow(true, 1f));
        }
    }
    public IEnumerator RespawnArrow(bool isSpawnArrow, float timeRespawn)
    {
        yield return new WaitForSeconds(timeRespawn);

        // A death during the wait leaves isFire set, so Update stays idle.
        if (isDie)
            yield break;
        if (isSpawnArrow)
        {
            bow.BeginBowDraw(false);
            stickManAnimation.stateStickMan = StateStickMan.Idle;
            stickManAnimation.OnIdle();
        }
        isFire = false;
        isCountFire = false;

        // A moving boss never rolls to teleport.
        if (isMove)
        {
            yield break;
        }
        if (GameController.instance.level > 50)
        {
            float teleportChance = Mathf.Clamp(5 + 0.2f * GameController.instance.level, 5, 30);
            // Teleport chance is also scaled by waitTime; at level 60, teleportChance is 17 and
            // waitTime about 0.38, giving about 6.5 percent.
            if (UnityEngine.Random.Range(0, 100) < (teleportChance * waitTime))
            {
                checkTeleport.SetActive(true);
            }
        }
        else
        {
            if (GameController.instance.level > 30)
            {
                // At level 40 waitTime is about 0.44, so the product is about 2.2 and whole rolls
                // 0, 1 and 2 pass, 3 percent.
                float teleportChance = 5;
                if (UnityEngine.Random.Range(0, 100) < (teleportChance * waitTime))
                {
                    checkTeleport.SetActive(true);
                }
            }
        }
    }
    public IEnumerator Teleport()
    {
        // Each case picks one of the two other positions with equal odds; integer Range excludes
        // its upper bound, so Range(1, 3) yields 1 or 2.
        switch (idPostion)
        {
            case (0):
                idPostion = UnityEngine.Random.Range(1, 3);
                break;
            case (1):
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    idPostion = 2;
                }
                else
                {
                    idPostion = 0;
                }
                break;
            case (2):
                idPostion = UnityEngine.Random.Range(0, 2);
                break;
        }

        // The horizontal range always comes from the prefab's position 2, mirrored to negative x
        // when control is not LeftToRight; only the height depends on idPostion.
        var posX = GameController.instance.control != Control.LeftToRight ? UnityEngine.Random.Range(-Manager.instance.enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].minXAndY.x,
                                       -Manager.instance.enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].maxXAndY.x) :
                                       UnityEngine.Random.Range(Manager.instance.enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].minXAndY.x,
                                       Manager.instance.enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].maxXAndY.x);

        var posY = Manager.instance.enemyPrefab.GetComponent<EnemyController>().postionEnemys[idPostion].minXAndY.y;

        // The effect plays at the old spot while the boss is hidden for half a second.
        Manager.instance.effectTeleport.transform.position = transform.position;
        Manager.instance.effectTeleport.SetActive(true);
        Manager.instance.effectTeleport.GetComponent<ParticleSystem>().Play();

        gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        transform.position = new Vector3(posX, posY, transform.position.z);
        checkTeleport.SetActive(false);
        gameObject.SetActive(true);
        // Clearing the flags starts a fresh aim cycle from the new spot.
        isFire = false;
        isCountFire = false;
    }

    public override void GetHit(float damage, string bodyPart, ParticleSystem effectBody, ParticleSystem effectHead, float angle)
    {
        base.GetHit(damage, bodyPart, effectBody, effectHead, angle);
        CaculateBonus(bodyPart);
    }

    public override void CaculateBonus(string bodyPart)
    {
        base.CaculateBonus(bodyPart);

        if (curHp <= 0)
        {
            ReleaseOutfit();
            // k is 3 or 4 coins; a head kill triples it to 9 or 12 and doubles the points, e.g. 60
            // points at level 12 become 120.
            int k = UnityEngine.Random.Range(3, 5);
            int point = GameController.instance.level * 5;
            if (bodyPart.Equals("Head"))
            {
                point *= 2;
                k += k * 2;
                PlayerPrefs.SetInt("HeadshotCount", PlayerPrefs.GetInt("HeadshotCount") + 1);
            }
            // Only the first matching tier applies, checked in the order VIP, Pro, Master; the
            // cast truncates, so 9 coins with VIP become 10 and 4 with Master become 6.
            if (GameController.instance.isVipAccess == 1)
            {
                k += (int)(k * 0.2f);
            }
            else if (GameController.instance.isProAccess == 1)
            {
                k += (int)(k * 0.3f);
            }
            else if (GameController.instance.isMasterAccess == 1)
            {
                k += (int)(k * 0.5f);
            }
            SpawnCoinEffect(k);
            UIManager.instance.RunEffectScoreModeCampain(point);
            StartCoroutine(DestroyGameObject());
        }
    }

    public override void GetBomb(float damage)
    {
        base.GetBomb(damage);
        if (curHp <= 0)
        {
            ReleaseOutfit();

            // Same reward as CaculateBonus but with no headshot bonus; the shield and heal texts
            // are refreshed as well.
            int k = UnityEngine.Random.Range(3, 5);
            int point = GameController.instance.level * 5;
            if (GameController.instance.isVipAccess == 1)
            {
                k += (int)(k * 0.2f);
            }
            else if (GameController.instance.isProAccess == 1)
            {
                k += (int)(k * 0.3f);
            }
            else if (GameController.instance.isMasterAccess == 1)
            {
                k += (int)(k * 0.5f);
            }
            SpawnCoinEffect(k);
            UIManager.instance.RunEffectScoreModeCampain(point);
            UIManager.instance.SetShieldTxtModeCampain();
            UIManager.instance.SetHealTxtModeCampain();
            StartCoroutine(DestroyGameObject());
        }
    }

    public void SpawnHealthBar()
    {
        // Uses the shared campaign panel instead of a bar of its own.
        healthBar = UIManager.instance.healthBarModeCampainPanel;
        SetHealthBar(false);
    }

    public void ReleaseOutfit()
    {
        if (helmet != null)
        {
            // Reparenting to the boss root and freeing the constraints lets the helmet fall on its
            // own, kicked by the velocity of a rigidbody nested under the bow arm.
            helmet.transform.parent = this.transform;
            helmet.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            helmet.GetComponent<Rigidbody2D>().AddForce(armToBowParent.transform.GetChild(0).GetChild(0).GetComponent<Rigidbody2D>().velocity, ForceMode2D.Impulse);
        }
    }
}
