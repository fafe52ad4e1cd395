/*
 * Models an archer character's health, hits, status effects, items and death, and draws the
 * matching UI and particles. Awake sets curHp to full and measures r0 between the two bow-string
 * arm anchors. Update moves the first child up and down between two heights while isMove is set.
 * GetHit, GetBomb and ActiveFire lower curHp and refresh the health bar; at zero or below they set
 * isDie, release the bow and call Active to free the ragdoll. Timed effects run as coroutines kept
 * in fields, so a new application stops the one still pending, and subclasses supply
 * DestroyGameObject, which Die starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public enum Mode 
{
    Campaign, PvP
}

public enum StateStickMan
{
    Idle, Shooting
}

public enum DirectionFire
{
    Left, Right
}

public abstract class StickMan : MonoBehaviour
{
    public int ID;

    public bool isPlayer;

    public bool isBoss;

    public bool isClick;

    public DirectionFire dirFire;

    /// <summary>
    /// Ragdoll rigidbodies: Active clears their constraints, and a fire death pushes bodyPart[1],
    /// so that path needs at least two entries.
    /// </summary>
    public Rigidbody2D[] bodyPart;

    public AudioSource audioSource;

    public StickManAnimation stickManAnimation;

    public GameObject headParent;

    public GameObject armToBowParent;

    public GameObject armToLineBowUpperParent;

    public GameObject armToLineBowLowerParent;

    public GameObject armToBowUpperParent;

    public GameObject armToBowLowerParent;

    public GameObject bowParent;

    /// <summary>
    /// Only the y component is read here and in maxXAndMaxY, as the lower and upper turning heights
    /// in Move.
    /// </summary>
    public Vector2 minXAndMinY;

    public Vector2 maxXAndMaxY;

    [HideInInspector]
    public float r0;

    public bool isMove;

    public float speed;

    public bool isDie;

    public bool isShield;

    public float hp;

    public float curHp;

    public bool isFreeze;

    public bool isJump;

    public BowScript bow;

    public GameObject helmet;

    /// <summary>
    /// Current vertical heading used by Move; Start sets it to up and Move flips it at each bound.
    /// </summary>
    Vector3 dirMove;

    public bool canFire;

    public GameObject ice;

    public GameObject effectFreeze;

    public ParticleSystem effectSmallFire; // particle of fire that appear in small time after that leave the particle dead fire

    public ParticleSystem effectDeadFire; // particle of fire that show now character have hp <= 0

    public ParticleSystem effectHeal;

    public GameObject effectShield;

    /// <summary>
    /// Stays null until SpawnHealthBar runs, and SetHealthBar does nothing while it is null.
    /// </summary>
    public Image healthBar;

    public GameObject prefabHealthBar;

    public GameObject headShottxt;

    public GameObject prefabHeadShotTxt;

    public GameObject prefabDamageGotTxt;

    public GameObject prefabCoinEffect;

    public Transform effectSmallFireParent;

    public Transform effectDeadFireParent;

    // More variable
    Coroutine effectItem;

    /// <summary>
    /// Running ActiveFire and DefrostIce coroutines, kept so a fresh fire or ice arrow can stop
    /// them.
    /// </summary>
    Coroutine activeFire, defrostIce;

    public Coroutine animHeathBar;

    // Abstract method
    public abstract IEnumerator DestroyGameObject();// Destroy gameobject

    private void Awake()
    {
        curHp = hp;

        // Calculate r0
        r0 = Vector3.Distance(armToLineBowUpperParent.transform.position, armToLineBowLowerParent.transform.position);

        // Get animation component off character
        stickManAnimation = GetComponent<StickManAnimation>();
    }

    public void Start()
    {
        dirMove = Vector3.up;

        canFire = true;
    }

    /// <summary>
    /// Movement and bow-string redraw are skipped while the character is dead or jumping.
    /// </summary>
    public void Update()
    {
        if (isMove && !isDie && !isJump)
        {
            Move(Time.deltaTime * speed);

            bow.RenderBowString(); // Render bowstring
        }
    }

    /// <summary>
    /// Turns the body into a free ragdoll. It clears any freeze, removes every body-part constraint
    /// and poses the torso and legs through OnShooting. It then copies the lower bow arm's local
    /// rotation, with each component halved, onto the upper one and enables simulation on the four
    /// arm rigidbodies.
    /// </summary>
    public void Active()
    {
        // Unfrost character before ragdoll
        if (isFreeze)
        {
            isFreeze = false;
            effectFreeze.SetActive(false);
        }

        // Set constraint's rigidbody is none
        for (int i = 0; i < bodyPart.Length; i++)
            bodyPart[i].constraints = RigidbodyConstraints2D.None;

        // Set animation when die to retain bow position
        GetComponent<StickManAnimation>().OnShooting();

        // Set rotation of armtolinebow to retain rotation of bow
        armToLineBowUpperParent.transform.localRotation = new Quaternion(armToLineBowLowerParent.transform.localRotation.x / 2,
            armToLineBowLowerParent.transform.localRotation.y / 2, 
            armToLineBowLowerParent.transform.localRotation.z / 2,
            armToLineBowLowerParent.transform.localRotation.w / 2);

        // Set rigidbody again to retain bow
        armToLineBowLowerParent.GetComponentInChildren<Rigidbody2D>().simulated = true;
        armToLineBowUpperParent.GetComponentInChildren<Rigidbody2D>().simulated = true;
        armToBowLowerParent.GetComponentInChildren<Rigidbody2D>().simulated = true;
        armToBowUpperParent.GetComponentInChildren<Rigidbody2D>().simulated = true;
    }

    #region Follow Mouse mode pvp
    /// <summary>
    /// The speed parameter is a distance for this frame, since Update passes Time.deltaTime *
    /// speed. For example, with bounds -2 and 3, a child at y 3.1 turns down and keeps moving down
    /// until it reaches -2 or below.
    /// </summary>
    public void Move(float speed)
    {
        if (transform.GetChild(0).position.y <= minXAndMinY.y)
            dirMove = Vector3.up;
        else if (transform.GetChild(0).position.y >= maxXAndMaxY.y)
            dirMove = Vector3.down;

        transform.GetChild(0).Translate(dirMove * speed);
    }
    #endregion

    #region Hit
    /// <summary>
    /// A head hit costs twice the damage: damage 1.5 on curHp 10 leaves 7, and the floating text
    /// shows the 3 actually lost. In PvP a headshot counts toward headShot2 or headShot1 depending
    /// on which side of x = 0 the character stands and the control setting. A character exactly at
    /// x = 0 counts toward neither.
    /// </summary>
    public virtual void GetHit(float damage, string bodyPart, ParticleSystem effectBody, ParticleSystem effectHead, float angle)
    {
        if (bodyPart.Equals("Head"))
        {
            effectHead.gameObject.SetActive(true);
            effectHead.Play();
            if(GameController.instance.modePlay == Mode.PvP)
            {
                if (transform.position.x < 0 && GameController.instance.control == Control.Left ||
                transform.position.x > 0 && GameController.instance.control == Control.Right)
            {
                GameController.instance.headShot2++;
            }
            else if (transform.position.x < 0 && GameController.instance.control == Control.Right ||
                transform.position.x > 0 && GameController.instance.control == Control.Left)
            {
                GameController.instance.headShot1++;
            }
            }
            
            SpawnHeadShot(); // Spawn head shot text ui
            float hpOld = curHp;
            curHp -= damage * 2; // Set hp when get a hit on head
            if (!isPlayer) 
            {
                ShakeCamera.instance.Shake(0.2f, 0.1f, angle);
                SpawnDamageGotTxt(Color.yellow, hpOld - curHp);
            }

            // During the end game a player's hp that falls to zero or below is set back to 1, so
            // the death branch below is not reached.
            if (Manager.instance.isEndGame && isPlayer && curHp <= 0) //  Set hp when enter battle final campaign
                curHp = 1;
        }
        else
        {
            effectBody.gameObject.SetActive(true);
            effectBody.Play();
            float hpOld = curHp;
            curHp -= damage; // Set hp when get a hit on body
            if (!isPlayer) SpawnDamageGotTxt(Color.white, hpOld - curHp);

            if (Manager.instance.isEndGame && isPlayer && curHp <= 0) //  Set hp when enter battle final campaign
                curHp = 1;
        }

        SetHealthBar(true); // Set UI health bar

        // Death releases the bow, goes ragdoll and plays a headshot or torso death sound; a
        // surviving hit plays the plain hit sound instead.
        if (curHp <= 0)
        {
            isDie = true;

            // Release bow
            ReleaseBow();

            // Set animation for character die
            Active();

            if (bodyPart.Equals("Head")) 
                SoundAndAudioManager.instance.SetAudioHuman(audioSource, SoundAndAudioManager.instance.headshot); //  play audio head shot
            else  
                SoundAndAudioManager.instance.SetAudioHuman(audioSource, SoundAndAudioManager.instance.dead); //  play audio torso shot
        }
        else
            SoundAndAudioManager.instance.SetAudioHuman(audioSource, SoundAndAudioManager.instance.trungnguoi);
    }

    /// <summary>
    /// Empty hook for subclasses; ActiveFire calls it with "Torso" when fire kills.
    /// </summary>
    public virtual void CaculateBonus(string bodyPart)
    {

    }

    /// <summary>
    /// Only bosses show floating damage text here. The !isDie check stops a second lethal bomb from
    /// repeating the death steps.
    /// </summary>
    public virtual void GetBomb(float damage)
    {
        curHp -= damage;
        if (isBoss) SpawnDamageGotTxt(Color.white, damage);
        SetHealthBar(true);
        if (curHp <= 0 && !isDie)
        {
            isDie = true;
            ReleaseBow();
            Active();
        }
    }
    #endregion

    #region Health Bar 
    /// <summary>
    /// Refills curHp, spawns the bar under the UI canvas and takes its first child's Image as the
    /// fill. It links the bar's HeathBar back to this character and sets the fill without
    /// animation.
    /// </summary>
    public void SpawnHealthBar() // Spawn 1 prefab UI health bar for character
    {
        curHp = hp;
        GameObject spawn = prefabHealthBar.Spawn(UIManager.instance.canvas);
        spawn.transform.localScale = new Vector3(0.5f, 0.6f, 1);
        SetPostionHealthBar(spawn);
        healthBar = spawn.transform.GetChild(0).GetComponent<Image>();
        spawn.GetComponent<HeathBar>().stickMan = transform.GetComponent<StickMan>();
        SetHealthBar(false);
    }

    // Set position healthbar above character
    public void SetPostionHealthBar(GameObject bar) 
    {
        // The bar goes at the first child's x and 3 units lower in y.
        bar.transform.position = new Vector3(transform.GetChild(0).position.x, transform.GetChild(0).position.y - 3, 0);
    } 

    /// <summary>
    /// False sets the fill at once to curHp / hp, and true starts the stepping animation and keeps
    /// it in animHeathBar.
    /// </summary>
    public void SetHealthBar(bool isRunAnim)//  Set healthbar for character if get hit
    {
        if (healthBar != null)
        {
            if (!isRunAnim)
                healthBar.fillAmount = curHp / hp;
            else
                animHeathBar = StartCoroutine(SetAnimHealthBar());
        }
            
    }

    /// <summary>
    /// The fill drops by 0.1 every 0.02 s and snaps to the target on the last step. From 1.0 toward
    /// 0.75 it goes 0.9, 0.8, then 0.75. It only lowers the fill: if the ratio is above the current
    /// fill, the loop never runs.
    /// </summary>
    public IEnumerator SetAnimHealthBar()
    {
        while(healthBar.fillAmount > curHp / hp && healthBar != null) 
        {
            if (healthBar.fillAmount - 0.1f < curHp / hp)
                healthBar.fillAmount = curHp / hp;
            else
                healthBar.fillAmount -= 0.1f;

            yield return new WaitForSeconds(0.02f);
        }
    }
    #endregion

    #region Headshot
    public void SpawnHeadShot() // Spawn head shot ui in canvas
    {
        var spawn = prefabHeadShotTxt.Spawn(UIManager.instance.canvas);
        // The popup's own sound is enabled only when music is set to Unmute.
        if (GameController.instance.music == ControlSound.Unmute)
            spawn.GetComponent<AudioSource>().enabled = true;
        else
            spawn.GetComponent<AudioSource>().enabled = false;

        spawn.transform.localScale = new Vector3(0.05f, 0.05f, 1);
        // The text is placed 3.5 units toward the side given by dirFire (minus x for Left) and 3
        // units up.
        if (dirFire == DirectionFire.Left)
            spawn.transform.position = new Vector3(transform.GetChild(0).position.x - 3.5f, transform.GetChild(0).position.y + 3, 0);
        else
            spawn.transform.position = new Vector3(transform.GetChild(0).position.x + 3.5f, transform.GetChild(0).position.y + 3, 0);
        spawn.GetComponent<TweenUI>().OnStart(1);

        headShottxt = spawn;
    }

    /// <summary>
    /// Shows a floating "-N" at the first child with a random offset of up to 1 in x and 0.3 in y.
    /// </summary>
    public void SpawnDamageGotTxt(Color color, float damage) 
    {
        var spawn = prefabDamageGotTxt.Spawn(UIManager.instance.canvas);

        spawn.transform.localScale = new Vector3(0.05f, 0.05f, 1);
        var randomX = UnityEngine.Random.Range(-1f, 1f);
        var randomY = UnityEngine.Random.Range(-0.3f, 0.3f);
        if (dirFire == DirectionFire.Left)
            spawn.transform.position = new Vector3(transform.GetChild(0).position.x + randomX, transform.GetChild(0).position.y + randomY, 0);
        else
            spawn.transform.position = new Vector3(transform.GetChild(0).position.x + randomX, transform.GetChild(0).position.y + randomY, 0);

        spawn.GetComponent<Text>().color = color;
        // The shown number is the damage times ten, rounded: 0.8 damage reads "-8".
        spawn.GetComponent<Text>().text = "-" + Mathf.RoundToInt(damage * 10);

        spawn.GetComponent<TweenUI>().OnStart(3);

        var randomLeftOrRight = 0;
        var randomUpOrDown = 0;

        // The horizontal launch speed is positive for Left and negative otherwise. The vertical
        // speed is an integer from 15 to 19, since the integer Random.Range excludes its maximum.
        if(dirFire == DirectionFire.Left)
            randomLeftOrRight = UnityEngine.Random.Range(4, 8);
        else
            randomLeftOrRight = UnityEngine.Random.Range(-4, -8);

        randomUpOrDown = UnityEngine.Random.Range(15, 20);

        spawn.GetComponent<Rigidbody2D>().velocity = new Vector2(randomLeftOrRight, randomUpOrDown);
    }

    /// <summary>
    /// Spawns one coin per unit of coinAdd into the manager's pool, so zero or a negative count
    /// spawns none. Each coin is pushed sideways opposite to the damage text (negative x for Left)
    /// and up by 50 to 69.
    /// </summary>
    public void SpawnCoinEffect(int coinAdd)
    {
        for(var i = 0; i < coinAdd; i++)
        {
            GameObject spawn = prefabCoinEffect.Spawn(Manager.instance.poolTF);
            spawn.transform.position = transform.GetChild(0).position;
            var randomLeftOrRight = 0;
            var randomUpOrDown = 0;

            if (dirFire == DirectionFire.Left)
                randomLeftOrRight = UnityEngine.Random.Range(-30, -60);
            else
                randomLeftOrRight = UnityEngine.Random.Range(30, 60);

            randomUpOrDown = UnityEngine.Random.Range(50, 70);
            spawn.GetComponent<Rigidbody2D>().AddForce(new Vector2(randomLeftOrRight, randomUpOrDown));
            spawn.GetComponent<CoinEffect>().OnStartInGame(1);
        }
    }
    #endregion

    #region Control Character Fire
    public void ReleaseBow()
    {
        // Release bow with bow script
        StartCoroutine(bow.ReleaseBow());
    }

    public void ModifyFollowControl() 
    {

    }

    public void Die()
    {
        // Starts the subclass's DestroyGameObject as a coroutine on this component.
        StartCoroutine(DestroyGameObject());  // Destroy gameobject
    }
    #endregion

    #region Effect arrow
    // method when get fire arrow target
    public void GetFireArrow(float timeDie) 
    {
        // Instantiate effect small fire particle
        if (effectSmallFire == null)
        {
            var spawn = Instantiate(Manager.instance.effectSmallFire, effectSmallFireParent);
            effectSmallFire = spawn.GetComponent<ParticleSystem>();
        }

        // Active gameobject and play it
        effectSmallFire.gameObject.SetActive(true);
        effectSmallFire.Play();

        SoundAndAudioManager.instance.SetAudioHuman(GetComponent<AudioSource>(), SoundAndAudioManager.instance.fireGrowSmall);

        // A new burn replaces one still running.
        if (activeFire != null)
            StopCoroutine(activeFire);
        activeFire = StartCoroutine(ActiveFire(timeDie));
    }

    /// <summary>
    /// Runs up to 100 ticks of 0.02 s, about 2 s. Players and non-boss characters lose 0.011 per
    /// tick, 1.1 in total, and timeDie is ignored for them. Non-player bosses lose timeDie / 100
    /// per tick: timeDie 5 costs 0.05 per tick and 5 over the full burn. The loop ends early once
    /// hp reaches zero.
    /// </summary>
    public IEnumerator ActiveFire(float timeDie)
    {
        for(var i = 0; i < 100; i++)
        {
            yield return new WaitForSeconds(0.02f);

            //Set hp when died by fire
            if ((!isPlayer && !isBoss) || isPlayer)
            {
                curHp -= 0.011f;
            }
            else
                curHp -= timeDie / 100;
            if (curHp <= 0) break;
            SetHealthBar(false);
        }
        effectSmallFire.Stop();

        // If curhp <= 0 then instantiate effect big fire and play it and play audio fire growing
        if (curHp <= 0)
        {
            // Instantiate effect big fire particle
            if (effectDeadFire == null)
            {
                var spawn = Instantiate(Manager.instance.effectBigFire, effectDeadFireParent);
                effectDeadFire = spawn.GetComponent<ParticleSystem>();
            }
                

            // Active gameobject and play it
            effectDeadFire.gameObject.SetActive(true);
            effectDeadFire.Play();
            SoundAndAudioManager.instance.SetAudioHuman(GetComponent<AudioSource>(), SoundAndAudioManager.instance.fireGrowSmall);
        }

        if (Manager.instance.isEndGame && isPlayer && curHp <= 0) //  Set hp when enter battle final campaign
            curHp = 1;

        // Die by hp
        if (!isDie && curHp <= 0)
        {
            isDie = true;

            // Release bow
            ReleaseBow();

            // Set animation for character die
            Active();

            // Caculate point if you killed
            CaculateBonus("Torso");

            // Make character do ragdoll effect
            if (GameController.instance.control == Control.LeftToRight)
                bodyPart[1].AddForce(new Vector2(45, 10), ForceMode2D.Impulse);
            else
                bodyPart[1].AddForce(new Vector2(-45, 10), ForceMode2D.Impulse);

            // Recycle health bar
            if (!isBoss) ObjectPoolExtensions.Recycle(healthBar.transform.parent.gameObject);
        }
    }
    
    // method when get ice arrow target
    public void GetIceArrow(float timeFreeze) 
    {
        // While isFreeze is set, StickManAnimation stops its idle motion, and Active clears the
        // flag if the character dies frozen.
        isFreeze = true;
        SoundAndAudioManager.instance.SetAudioHuman(GetComponent<AudioSource>(), SoundAndAudioManager.instance.ice);
        effectFreeze.SetActive(true);

        // A new freeze replaces the thaw still pending.
        if (defrostIce != null)
            StopCoroutine(defrostIce);
        defrostIce = StartCoroutine(DefrostIce(timeFreeze));
    }

    public IEnumerator DefrostIce(float timeFreeze)
    {
        yield return new WaitForSeconds(timeFreeze);
        isFreeze = false;
        effectFreeze.SetActive(false);
    }
    #endregion

    #region Item
    // method get heal item
    public void GetHealItem(bool isRevive)
    {
        // If player died
        if (isDie) return;

        // If type not revive
        if (!isRevive)
        {
            if (GameController.instance.heal > 0)
            {
                GameController.instance.heal--;
                UIManager.instance.SetHealTxtModeCampain();
                UIManager.instance.SetShieldTxtModeCampain();
                PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                if (isPlayer) PlayerPrefs.SetInt("UseNHeal", PlayerPrefs.GetInt("UseNHeal") + 1);
            }
            else
            {
                if (GameController.instance.gold < 100) return;
                StartCoroutine(UIManager.instance.EffectCoinMoneyPanel(-100, false));
                UIManager.instance.SetHealTxtModeCampain();
                UIManager.instance.SetShieldTxtModeCampain();
                if (isPlayer) PlayerPrefs.SetInt("UseNHeal", PlayerPrefs.GetInt("UseNHeal") + 1);
            }
        }

        // Set hp character
        if (isPlayer)
        {
            if (Manager.instance.tutorialItem.activeSelf)
            {
                Manager.instance.bgTutorialItem.SetActive(false);
                Manager.instance.tutorialItem.SetActive(false);
            }
            curHp = hp;
        }
        else
            curHp = Mathf.Clamp(curHp + 5, curHp, hp);

        // Play audio then show ui healthbar and effect
        SoundAndAudioManager.instance.SetAudioHuman(audioSource, SoundAndAudioManager.instance.heal);
        SetHealthBar(false);
        effectHeal.gameObject.SetActive(true);
        effectHeal.Play();
    }

    // method get shield item
    public void GetShieldItem(float timeWait, bool isRevive)
    {
        if (isDie)
            return;

        if (!isRevive)
        {
            if (GameController.instance.shield > 0)
            {
                GameController.instance.shield--;
                UIManager.instance.SetShieldTxtModeCampain();
                UIManager.instance.SetHealTxtModeCampain();
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                if (isPlayer) PlayerPrefs.SetInt("UseNShield", PlayerPrefs.GetInt("UseNShield") + 1);
            }
            else
            {
                if (GameController.instance.gold < 100) return;
                StartCoroutine(UIManager.instance.EffectCoinMoneyPanel(-100, false));
                UIManager.instance.SetShieldTxtModeCampain();
                UIManager.instance.SetHealTxtModeCampain();
                if (isPlayer) PlayerPrefs.SetInt("UseNShield", PlayerPrefs.GetInt("UseNShield") + 1);
            }
        }

        // Set character can shield unarrow
        isShield = true;

        // Set active shield effect
        effectShield.SetActive(true);

        // Play audio use shield
        SoundAndAudioManager.instance.SetAudioHuman(audioSource, SoundAndAudioManager.instance.useShield);

        // Set time use shield
        if (effectItem != null)
            StopCoroutine(effectItem);
        effectItem = StartCoroutine(DeactiveShield(timeWait));
    }

    /// <summary>
    /// Ends the shield after timeWait seconds unless a newer shield stopped this coroutine first.
    /// </summary>
    public IEnumerator DeactiveShield(float timeWait)
    {
        yield return new WaitForSeconds(timeWait);
        isShield = false;
        effectShield.SetActive(false);
    }
    #endregion
}
