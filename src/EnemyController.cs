/*
 * Drives an enemy stick man that aims and shoots at the player on its own, and pays out coins,
 * score and experience when killed. Update runs a firing cycle through three flags. isFire blocks
 * aiming after a shot until RespawnArrow clears it. isCountFire starts a wait of waitTime seconds
 * followed by a chance roll. isFiring makes Fire ease the aim angle, then the draw force, toward
 * the bow's computed target each frame. Death runs from GetHit or GetBomb to DestroyGameObject,
 * which spawns a replacement enemy or the boss, then to DestroyEnemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class EnemyController : StickMan
{
    public PostionEnemy[] postionEnemys;
    /// <summary>
    /// Spawn slot index; DestroyGameObject carries it in the z of a Vector3 and casts it back to
    /// int for the replacement spawn.
    /// </summary>
    public int idPostion;
    public float damage;
    /// <summary>
    /// Degrees per second that Fire moves the aim angle toward its target.
    /// </summary>
    [SerializeField]
    public float accelAngle;
    /// <summary>
    /// Draw force gained per second in Fire, applied only once the angle has arrived.
    /// </summary>
    [SerializeField]
    public float accelForce;
    private float curTime;
    private bool isFire;

    public bool isCountFire;
    public bool isFiring;
    private float timeFire;
    /// <summary>
    /// Target aim in degrees and target force from the bow's auto-aim; angleFire and forceFire are
    /// the current values eased toward them.
    /// </summary>
    private float rdAngleFire;
    private float angleFire;
    private float rdForceFire;
    private float forceFire;
    private float waitTime;
    /// <summary>
    /// Runs once curHp has reached zero: updates tutorial counters and hints, then after one second
    /// picks where the next enemy appears.
    /// </summary>
    public override IEnumerator DestroyGameObject()
    {
        this.effectShield.SetActive(false);
        if (GameController.instance.isPlayTutorial == 1)
        {
            PlayerPrefs.SetInt("EnemyCount", PlayerPrefs.GetInt("EnemyCount") + 1);
            UIManager.instance.SetProgressBarLevel(Manager.instance.expEnough);
        }

        // EnemyCount comes from PlayerPrefs, so this item hint shows on the first counted kill,
        // and only while heal is above zero.
        if(PlayerPrefs.GetInt("EnemyCount") == 1 && GameController.instance.heal > 0)
        {
            Manager.instance.bgTutorialItem.SetActive(true);
            Manager.instance.tutorialItem.SetActive(true);
            Manager.instance.tutorialItem1.SetActive(true);
        }

        if (UIManager.instance.animTutorial.gameObject.activeSelf)
        {
            UIManager.instance.animTutorial.gameObject.SetActive(false);
            GameController.instance.isSpawnSuperHintFire = 1;
        }
        Vector3 prevPos = new Vector3();
        yield return new WaitForSeconds(1f);
        // With a boss already spawned, no replacement appears; this enemy is only removed.
        if (!Manager.instance.isSpawnBoss)
        {
            // Scans Enemy-tagged children in order, overwriting prevPos until a living one is
            // found. prevPos therefore ends at the first living enemy, at the last tagged one if
            // none is alive, or stays at zero if none is tagged.
            for (int i = 0; i < Manager.instance.characterTF.childCount; i++)
            {
                if (Manager.instance.characterTF.GetChild(i).CompareTag("Enemy"))
                {
                    prevPos = new Vector3(Manager.instance.characterTF.GetChild(i).position.x, Manager.instance.characterTF.GetChild(i).position.y, Manager.instance.characterTF.GetChild(i).GetComponent<EnemyController>().idPostion);
                    if (!Manager.instance.characterTF.GetChild(i).GetComponent<StickMan>().isDie)
                    {
                        break;
                    }
                }
            }
            // Once exp reaches expEnough, the boss spawns once at that spot; below that, a normal
            // enemy respawns there.
            if (GameController.instance.exp >= Manager.instance.expEnough)
            {
                if (!Manager.instance.isSpawnBoss)
                {
                    Manager.instance.isSpawnBoss = true;
                    UIManager.instance.OnBossStartAppear();
                    Manager.instance.SpawnStickManBoss((int)prevPos.z, new Vector2(prevPos.x, prevPos.y), isMove);
                }
            }
            else
            {
                Manager.instance.RespawnStickManEnemy((int)prevPos.z, new Vector2(prevPos.x, prevPos.y), isMove);
            }
            StartCoroutine(DestroyEnemy());
        }
        else
        {
            StartCoroutine(DestroyEnemy());
        }
        
    }
    public IEnumerator DestroyEnemy()
    {
        // Removal comes 1.5 seconds after this starts, so the body stays about 2.5 seconds after
        // DestroyGameObject began.
        yield return new WaitForSeconds(1.5f);
        Destroy(this.gameObject);
    }
    new public void Start()
    {
        base.Start();
        // isFire blocks firing at spawn; RespawnArrow clears it after one second without redrawing
        // the bow.
        isFire = true;      
        StartCoroutine(RespawnArrow(false, 1f));
    }

    /// <summary>
    /// Sets per-spawn stats, with curHp starting full at the given hp.
    /// </summary>
    public void OnStart(float damage, float hp)
    {
        this.damage = damage;
        this.hp = hp;
        curHp = hp;
    }

    new public void Update()
    {
        if (GameController.instance.stateGame == StateGame.RunningGame && !isFreeze)
        {
            // The base update runs even while firing is blocked by isFire or by death.
            base.Update();
            if (isFire || isDie)
            {
                return;
            }
            if (!isCountFire)
            {
                isCountFire = true;
                isFiring = false;
                curTime = 0;
                // The wait before each shot attempt shrinks with level. Level 1 gives 0.6 seconds
                // and level 70 gives 0.1 + 0.5 × 0.99^69 ≈ 0.35; from level 162 the 0.2 floor
                // holds.
                waitTime = Mathf.Clamp(0.1f + 0.5f * Mathf.Pow(0.99f, (GameController.instance.level - 1)), 0.2f, 0.6f);
                // Aiming starts from where the bow shaft currently points, so Fire animates the
                // turn from there.
                angleFire = bow.BowShaft.transform.localRotation.eulerAngles.z;
                forceFire = 0f;
            }
            else
            {
                if (!isFiring)
                {
                    curTime += Time.deltaTime;
                    if (curTime >= waitTime)
                    {
                        if (isDie)
                        {
                            return;
                        }
                        // Shots happen only while isPlayTutorial is 1; otherwise the flags reset
                        // and a new wait starts next frame.
                        if (GameController.instance.isPlayTutorial == 1)
                        {
                            int fireRoll = UnityEngine.Random.Range(0, 100);
                            // Uses integer division: level 40 gives 10 + 20 = 30 percent and level
                            // 150 reaches the 85 cap. Below level 20 the chance is fixed at 25,
                            // and autoExactly 1 forces 100.
                            int fireChance = Mathf.Clamp(10 + GameController.instance.level / 2, 10, 85);
                            if (GameController.instance.level < 20)
                            {
                                fireChance = 25;
                            }
                            if (Manager.instance.autoExactly == 1)
                            {
                                fireChance = 100;
                            }
                            if (fireRoll < fireChance)
                            {
                                // The shield roll needs player one to exist and be alive. The
                                // percent threshold scales by waitTime: at level 100, 6 × 0.285 ≈
                                // 1.7, so integer rolls 0 and 1 pass (2 percent).
                                if (Manager.instance.player1 != null && !Manager.instance.player1.isDie)
                                {
                                    if (GameController.instance.level > 50)
                                    {
                                        float shieldChance = Mathf.Clamp(5 + 0.01f * GameController.instance.level, 5, 30);
                                        if (UnityEngine.Random.Range(0, 100) < shieldChance * waitTime)
                                        {
                                            GetShieldItem(1.5f, true);
                                        }
                                    }
                                    else if (GameController.instance.level > 30)
                                    {
                                        float shieldChance = 5f;
                                        if (UnityEngine.Random.Range(0, 100) < shieldChance * waitTime)
                                        {
                                            GetShieldItem(1.5f, true);
                                        }
                                    }
                                }

                                float exactRoll = UnityEngine.Random.Range(0f, 1f);
                                float exactChance = 0;
                                if (GameController.instance.level >= 20)
                                {
                                    // Level 20 gives 0.02 + 0.1 × 1.008^20 ≈ 0.137; the 0.3 cap
                                    // arrives near level 130.
                                    exactChance = Mathf.Clamp(0.02f + 0.1f * Mathf.Pow(1.008f, GameController.instance.level), 0.12f, 0.3f);
                                }
                                else
                                {
                                    // Below level 20 the chance grows from 0.02 at level 0 to
                                    // about 0.086 at level 19.
                                    exactChance = Mathf.Clamp(0.02f * Mathf.Pow(1.08f, GameController.instance.level), 0.02f, 0.30f);
                                }
                                if (Manager.instance.isRevive)
                                {
                                    // Halved after clamping, so it can fall below the 0.12 floor,
                                    // for example from 0.137 to about 0.069.
                                    exactChance /= 2;
                                }

                                if (Manager.instance.autoExactly == 1)
                                {
                                    exactChance = 1;
                                }
                                // A roll under exactChance calls the bow's target calculation with
                                // false; any other roll calls it with true.
                                if (exactRoll < exactChance)
                                {
                                    bow.CaculateAngleAndForceToTarget(false);
                                }
                                else
                                {
                                    bow.CaculateAngleAndForceToTarget(true);
                                }
                                if (Manager.instance.autoExactly == 1)
                                {
                                    // Moving autoExactly to 2 limits the forced 100 percent fire
                                    // and exact chance to this one shot.
                                    Manager.instance.autoExactly = 2;
                                }

                                // angleAutoFire is in radians, while Fire works in degrees.
                                rdAngleFire = bow.angleAutoFire * Mathf.Rad2Deg;
                                rdForceFire = bow.forceAutoFire;
                                stickManAnimation.stateStickMan = StateStickMan.Shooting;
                                stickManAnimation.OnShooting();
                                // The first easing step runs now, and Update calls Fire on each
                                // later frame while isFiring holds.
                                Fire();
                                isFiring = true;
                            }
                            else
                            {
                                // A failed roll starts a fresh wait next frame, with waitTime
                                // computed again.
                                isCountFire = false;
                                isFiring = false;
                            }
                        }
                        else
                        {
                            isCountFire = false;
                            isFiring = false;
                        }

                    }
                        


                }
                else
                {
                    Fire();
                }
            }         
        }
    }
  

    /// <summary>
    /// Eases angleFire toward rdAngleFire at accelAngle degrees per second and snaps it on
    /// overshoot; only then does force climb at accelForce until it equals rdForceFire. For
    /// example, accelAngle 90 with 0.02-second frames moves 1.8 degrees a frame, so a 30-degree
    /// turn takes about 17 frames.
    /// </summary>
    public void Fire()
    {
        
        bow.drawingBow = true;
        // Mathf.Sign returns 1 for zero, so an angle already on target steps up once and then
        // snaps back.
        float angleCompared = Mathf.Sign(rdAngleFire - angleFire);
        angleFire += Time.smoothDeltaTime * accelAngle * angleCompared;
        if ((angleCompared > 0 && angleFire > rdAngleFire) || (angleCompared < 0 && angleFire < rdAngleFire))
        {
            angleFire = rdAngleFire;
            forceFire += Time.smoothDeltaTime * accelForce;
            if (forceFire > rdForceFire)
            {
                forceFire = rdForceFire;
            }
        }
        // The aim vector has an x of 1, so its slope is the tangent of angleFire converted back to
        // radians.
        bow.EnemyContinueBowDraw(new Vector3(1, Mathf.Tan(angleFire / Mathf.Rad2Deg), 0), true, forceFire);
        // Exact equality is reachable because both values are set by assignment to their targets.
        if(forceFire == rdForceFire && angleFire == rdAngleFire)
        {
            isFire = true;
            bow.FireArrow(new Vector3(1, Mathf.Tan(angleFire / Mathf.Rad2Deg), 0) * forceFire, true);
            bow.drawingBow = false;
            // isFire now blocks Update; one second later RespawnArrow readies a new arrow and
            // restarts the cycle.
            StartCoroutine(RespawnArrow(true, 1f));
        }
    }
    /// <summary>
    /// If the enemy dies during the wait, the flags stay set, so it never aims again. isSpawnArrow
    /// is true after a shot, to begin a new draw and return to idle, and false at spawn.
    /// </summary>
    public IEnumerator RespawnArrow(bool isSpawnArrow, float timeRespawn)
    {
        yield return new WaitForSeconds(timeRespawn);
        if (isDie)
        {
            yield break;
        }
        if (isSpawnArrow)
        {
            bow.BeginBowDraw(false);
            stickManAnimation.stateStickMan = StateStickMan.Idle;
            stickManAnimation.OnIdle();
        }

        isFire = false;
        isCountFire = false;
        isFiring = false;
    }
    public override void GetHit(float damage, string bodyPart, ParticleSystem effectBody, ParticleSystem effectHead, float angle)
    {
        // The base applies damage first, so CaculateBonus sees the updated curHp.
        base.GetHit(damage, bodyPart, effectBody, effectHead, angle);

        CaculateBonus(bodyPart);
    }

    /// <summary>
    /// Pays out only when curHp is at or below zero. A headshot doubles score (which starts at the
    /// level) and coins, and grants 2 exp instead of 1.
    /// </summary>
    public override void CaculateBonus(string bodyPart)
    {
        if (curHp <= 0)
        {
            if (animHeathBar != null)
            {
                StopCoroutine(animHeathBar);
            }
            ObjectPoolExtensions.Recycle(healthBar.transform.parent.gameObject);
            int coinBonusPerLevel = 1;
            int score = GameController.instance.level;
            int expBonus = 1;
            if (bodyPart.Equals("Head"))
            {
                score *= 2;
                coinBonusPerLevel *= 2;
                GameController.instance.exp += expBonus * 2;
                PlayerPrefs.SetInt("HeadshotCount", PlayerPrefs.GetInt("HeadshotCount") + 1);
            }
            else
            {
                GameController.instance.exp += expBonus;
            }
            // Only the first set flag, in VIP, Pro, Master order, adds its percent, and int
            // truncation decides the result. A body kill keeps 1 coin in every tier, while a
            // headshot's 2 becomes 3 only under Master's 50 percent (0.4 and 0.6 truncate to 0).
            if (GameController.instance.isVipAccess == 1)
            {
                coinBonusPerLevel += (int)(coinBonusPerLevel * 0.2f);
            }
            else if (GameController.instance.isProAccess == 1)
            {
                coinBonusPerLevel += (int)(coinBonusPerLevel * 0.3f);
            }
            else if (GameController.instance.isMasterAccess == 1)
            {
                coinBonusPerLevel += (int)(coinBonusPerLevel * 0.5f);
            }
            
            SpawnCoinEffect(coinBonusPerLevel);
            UIManager.instance.RunEffectScoreModeCampain(score);
            UIManager.instance.SetShieldTxtModeCampain();
            UIManager.instance.SetHealTxtModeCampain();
            StartCoroutine(DestroyGameObject());
        }
    }

    /// <summary>
    /// Bomb kills follow the CaculateBonus payout without the headshot case and without refreshing
    /// the shield and heal texts.
    /// </summary>
    public override void GetBomb(float damage)
    {
        base.GetBomb(damage);
            if (curHp <= 0)
        {
            if (animHeathBar != null)
            {
                StopCoroutine(animHeathBar);
            }
            ObjectPoolExtensions.Recycle(healthBar.transform.parent.gameObject);
            int coinBonusPerLevel = 1;
            int score = GameController.instance.level;
            int expBonus = 1;
            if (GameController.instance.isVipAccess == 1)
            {
                coinBonusPerLevel += (int)(coinBonusPerLevel * 0.2f);
            }
            else if (GameController.instance.isProAccess == 1)
            {
                coinBonusPerLevel += (int)(coinBonusPerLevel * 0.3f);
            }
            else if (GameController.instance.isMasterAccess == 1)
            {
                coinBonusPerLevel += (int)(coinBonusPerLevel * 0.5f);
            }

            SpawnCoinEffect(coinBonusPerLevel);
            GameController.instance.exp += expBonus;
            UIManager.instance.RunEffectScoreModeCampain(score);
            StartCoroutine(DestroyGameObject());
        }
    }
}
