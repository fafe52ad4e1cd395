/*
 * Runs fighter setup and teardown for a stick-figure archery match, as a scene-wide singleton. A
 * round starts through OnStartGameModeCampain or OnStartGameMode2Player. These set the
 * level-scaled stats, then call the spawn methods, which instantiate fighters under characterTF
 * and give each one a bow. SpawnStickManEnemy returns its chosen position and row.
 * RespawnStickManEnemy and the delayed boss spawn use that to place a second fighter on another
 * row. The OnEnd methods stop this component's coroutines, destroy everything under characterTF,
 * and write counters to PlayerPrefs. Much of the state is shared through GameController.instance
 * and UIManager.instance, so those singletons must exist first.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake by the first Manager to wake. Later instances leave it unchanged.
	/// </summary>
	public static Manager instance;
	public bool isEndGame;

	public bool isRevive;

	/// <summary>
	/// Base experience target for level 1. OnStartGameModeCampain grows it per level into
	/// expEnough.
	/// </summary>
	public float startExpEnough;

	/// <summary>
	/// Boss HP at level 1. It is also the lower clamp bound for hpBoss.
	/// </summary>
	public float startHp;

	/// <summary>
	/// Level ranges. Start picks the first entry whose endLv is at least the current level.
	/// </summary>
	public BlackList[] blackList;

	public Boss[] bosses;

	public Transform poolTF;

	/// <summary>
	/// Parent of every spawned fighter. The OnEnd methods loop over its children to tear the round
	/// down, so each child is expected to carry a StickMan.
	/// </summary>
	public Transform characterTF;

	/// <summary>
	/// Bow prefabs. Index 0 is the bow for enemies, for player 2 and for player 1 outside the
	/// campaign.
	/// </summary>
	public GameObject[] bows;

	public OutfitOfPlayer[] outfitOfPlayers;

	public GameObject enemyPrefab;

	public GameObject bossPrefab;

	public GameObject playerPrefab;

	public GameObject effectBloodBody;

	public GameObject effectBloodHead;

	public GameObject effectFireArrow;

	public GameObject effectIceArrow;

	public GameObject effectExplosionArrow;

	public GameObject effectSmallFire;

	public GameObject effectBigFire;

	public GameObject effectTeleport;

	/// <summary>
	/// Experience needed to clear the current campaign level. It is recomputed at each campaign
	/// start and passed to the level progress bar.
	/// </summary>
	public float expEnough;

	/// <summary>
	/// hpBoss, hpEnemy and damageBoss are recomputed from the level by OnStartGameModeCampain
	/// before any spawn reads them.
	/// </summary>
	public float hpBoss;

	public float hpEnemy;

	public float damageEnemy;

	public float damageBoss;

	[HideInInspector]
	public PlayerController player1;

	[HideInInspector]
	public PlayerController player2;

	/// <summary>
	/// Cleared at campaign start. Nothing in this class sets it back to true.
	/// </summary>
	public bool isSpawnBoss;

	public BarrierController barrier;

	public AudioSource audioGold;

	public int autoExactly;

	public GameObject bgTutorialItem;

	public GameObject tutorialItem;

	public GameObject tutorialItem1;

	public GameObject tutorialItem2;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	private void Start()
	{
		for (int i = 0; i < blackList.Length; i++)
		{
			// Ranges are checked in array order, so they are expected to be sorted by endLv. If
			// the level is past every endLv, curBlackBlist keeps its previous value.
			if (GameController.instance.level <= blackList[i].endLv)
			{
				GameController.instance.curBlackBlist = i;
				break;
			}
		}
	}

	/// <summary>
	/// Builds one enemy and returns where it went. The returned z carries the row index (0, 1 or
	/// 2), not depth, so the caller can pass it to RespawnStickManEnemy. Outside the tutorial-flag
	/// case, the prefab's own position is used and the row stays 0.
	/// </summary>
	public Vector3 SpawnStickManEnemy(bool isMove)
	{
		GameObject enemy = UnityEngine.Object.Instantiate(enemyPrefab, characterTF);
		float x = enemyPrefab.transform.position.x;
		float y = enemyPrefab.transform.position.y;
		int row = 0;
		// Only when isPlayTutorial equals 1 is the position randomized. Range(0, 3) on ints yields
		// 0, 1 or 2, and y snaps to the bottom of that row's band.
		if (GameController.instance.isPlayTutorial == 1)
		{
			row = UnityEngine.Random.Range(0, 3);
			x = UnityEngine.Random.Range(enemy.GetComponent<EnemyController>().postionEnemys[row].minXAndY.x, enemy.GetComponent<EnemyController>().postionEnemys[row].maxXAndY.x);
			y = enemy.GetComponent<EnemyController>().postionEnemys[row].minXAndY.y;
		}
		enemy.GetComponent<StickMan>().isPlayer = false;
		enemy.GetComponent<EnemyController>().idPostion = row;
		// OnStart runs before the bow is built, because the bow's OnStart reads the damage value
		// from EnemyController.
		enemy.GetComponent<EnemyController>().OnStart(3f, hpEnemy);
		if (GameController.instance.control == Control.LeftToRight)
		{
			enemy.transform.position = new Vector3(x, y, 0f);
			GameObject bow = UnityEngine.Object.Instantiate(bows[0], enemy.GetComponent<StickMan>().bowParent.transform);
			bow.transform.localPosition = Vector3.zero;
			bow.GetComponent<BowScript>().stickMan = enemy.GetComponent<StickMan>();
			enemy.GetComponent<StickMan>().dirFire = DirectionFire.Left;
			enemy.GetComponent<StickMan>().bow = bow.GetComponent<BowScript>();
			bow.GetComponent<BowScript>().OnStart(enemy.GetComponent<EnemyController>().damage);
		}
		else
		{
			// The mirrored layout negates x to put the enemy on the left. It resets scale to one
			// so the figure faces right, the direction it fires.
			enemy.transform.position = new Vector3(0f - x, y, 0f);
			enemy.transform.localScale = Vector3.one;
			GameObject bow = UnityEngine.Object.Instantiate(bows[0], enemy.GetComponent<StickMan>().bowParent.transform);
			bow.transform.localPosition = Vector3.zero;
			bow.GetComponent<BowScript>().stickMan = enemy.GetComponent<StickMan>();
			enemy.GetComponent<StickMan>().dirFire = DirectionFire.Right;
			enemy.GetComponent<StickMan>().bow = bow.GetComponent<BowScript>();
			bow.GetComponent<BowScript>().OnStart(enemy.GetComponent<EnemyController>().damage);
		}
		enemy.GetComponent<StickMan>().SpawnHealthBar();
		SoundAndAudioManager.instance.SetAudio(enemy.GetComponent<StickMan>().audioSource);
		if (isMove)
		{
			// A moving fighter has its second child reparented under its first, so both parts
			// travel together with child 0.
			enemy.transform.GetChild(1).parent = enemy.transform.GetChild(0);
		}
		enemy.GetComponent<StickMan>().isMove = isMove;
		enemy.GetComponent<StickManAnimation>().OnStart();
		// The returned x matches the sign of the placed position, so a mirrored caller gets the
		// negated value back.
		if (GameController.instance.control == Control.LeftToRight)
		{
			return new Vector3(x, y, row);
		}
		return new Vector3(0f - x, y, row);
	}

	/// <summary>
	/// Places an extra enemy relative to prevPos and the row index idPosY from a previous spawn.
	/// The new row always differs from idPosY, except in the mirrored moving case where the
	/// row is random.
	/// </summary>
	public void RespawnStickManEnemy(int idPosY, Vector2 prevPos, bool isMove)
	{
		float x = 0f;
		float y = 0f;
		int row = 0;
		// Left-to-right case: bounds come from the enemy prefab's min/max limits as they are. In
		// the mirrored case below, the same bounds are negated and each offset direction flips.
		if (GameController.instance.control == Control.LeftToRight)
		{
			if (isMove)
			{
				// Moving enemies stay on row 0 and sit 6.5 units to the right of the previous one,
				// or to the left if that would pass the max. Example: prevPos.x 10 with max 15
				// gives 16.5 > 15, so x becomes 3.5.
				x = ((!(prevPos.x + 6.5f > enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x)) ? (prevPos.x + 6.5f) : (prevPos.x - 6.5f));
			}
			else
			{
				// An idPosY other than 0 to 2 matches no case and leaves row 0 at x 0.
				switch (idPosY)
				{
				case 0:
					// From row 0, the new row is 1 or 2. Row 2 gets any x in the full range. Row 1
					// is pushed 5 to 10 units right of the previous x and clamped to the max.
					row = UnityEngine.Random.Range(1, 3);
					if (row == 2)
					{
						x = UnityEngine.Random.Range(enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x, enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x);
					}
					else
					{
						x = prevPos.x + UnityEngine.Random.Range(5f, 10f);
						if (x > enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x)
						{
							x = enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x;
						}
					}
					break;
				case 1:
					// From row 1, a coin flip picks row 2 to the right or row 0 to the left. Each
					// is offset 5 to 10 units and clamped to the matching bound.
					switch (UnityEngine.Random.Range(0, 2))
					{
					case 0:
					{
						row = 2;
						x = prevPos.x + UnityEngine.Random.Range(5f, 10f);
						if (x > enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x)
						{
							x = enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x;
						}
						break;
					}
					case 1:
					{
						row = 0;
						x = prevPos.x - UnityEngine.Random.Range(5f, 10f);
						if (x < enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x)
						{
							x = enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x;
						}
						break;
					}
					}
					break;
				case 2:
					// From row 2, the new row is either 0 anywhere in the full range or 1, shifted
					// 5 to 10 units left and clamped to the min.
					switch (UnityEngine.Random.Range(0, 2))
					{
					case 0:
						row = 0;
						x = UnityEngine.Random.Range(enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x, enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x);
						break;
					case 1:
					{
						row = 1;
						x = prevPos.x - UnityEngine.Random.Range(5f, 10f);
						if (x < enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x)
						{
							x = enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x;
						}
						break;
					}
					}
					break;
				}
			}
			// y is the bottom of the chosen row's band. Row is in 0..2 in every branch here, which
			// is the range postionEnemys is indexed with.
			y = enemyPrefab.GetComponent<EnemyController>().postionEnemys[row].minXAndY.y;
		}
		else
		{
			if (!isMove)
			{
				switch (idPosY)
				{
				case 0:
					row = UnityEngine.Random.Range(1, 3);
					if (row == 2)
					{
						x = UnityEngine.Random.Range(0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x, 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x);
					}
					else
					{
						// Here the offset is 0 to 10 units, not 5 to 10, so this enemy can land at
						// the same x as the previous one.
						x = prevPos.x - UnityEngine.Random.Range(0f, 10f);
						if (x < 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x)
						{
							x = 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x;
						}
					}
					break;
				case 1:
					switch (UnityEngine.Random.Range(0, 2))
					{
					case 0:
					{
						row = 2;
						x = prevPos.x - UnityEngine.Random.Range(5f, 10f);
						if (x < 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x)
						{
							x = 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x;
						}
						break;
					}
					case 1:
					{
						row = 0;
						x = prevPos.x + UnityEngine.Random.Range(5f, 10f);
						if (x > 0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x)
						{
							x = 0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x;
						}
						break;
					}
					}
					break;
				case 2:
					switch (UnityEngine.Random.Range(0, 2))
					{
					case 0:
						row = 0;
						x = UnityEngine.Random.Range(0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x, 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x);
						break;
					case 1:
					{
						row = 1;
						x = prevPos.x + UnityEngine.Random.Range(5f, 10f);
						if (x > 0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x)
						{
							x = 0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x;
						}
						break;
					}
					}
					break;
				}
			}
			else
			{
				// The bound test uses the negated min. In this mirrored moving case the row is
				// random (0 to 2), unlike the left-to-right moving case, which keeps row 0.
				x = ((!(prevPos.x + 6.5f > 0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x)) ? (prevPos.x + 6.5f) : (prevPos.x - 6.5f));
				row = UnityEngine.Random.Range(0, 3);
			}
			y = enemyPrefab.GetComponent<EnemyController>().postionEnemys[row].minXAndY.y;
		}
		GameObject enemy = UnityEngine.Object.Instantiate(enemyPrefab, characterTF);
		enemy.GetComponent<StickMan>().isPlayer = false;
		enemy.GetComponent<EnemyController>().idPostion = row;
		enemy.GetComponent<EnemyController>().OnStart(3f, hpEnemy);
		if (GameController.instance.control == Control.LeftToRight)
		{
			enemy.transform.position = new Vector3(x, y, 0f);
			GameObject bow = UnityEngine.Object.Instantiate(bows[0], enemy.GetComponent<StickMan>().bowParent.transform);
			bow.transform.localPosition = Vector3.zero;
			bow.GetComponent<BowScript>().stickMan = enemy.GetComponent<StickMan>();
			enemy.GetComponent<StickMan>().dirFire = DirectionFire.Left;
			enemy.GetComponent<StickMan>().bow = bow.GetComponent<BowScript>();
			bow.GetComponent<BowScript>().OnStart(enemy.GetComponent<EnemyController>().damage);
		}
		else
		{
			// x was already computed in mirrored space, so unlike SpawnStickManEnemy it is not
			// negated again here.
			enemy.transform.position = new Vector3(x, y, 0f);
			enemy.transform.localScale = Vector3.one;
			GameObject bow = UnityEngine.Object.Instantiate(bows[0], enemy.GetComponent<StickMan>().bowParent.transform);
			bow.transform.localPosition = Vector3.zero;
			bow.GetComponent<BowScript>().stickMan = enemy.GetComponent<StickMan>();
			enemy.GetComponent<StickMan>().dirFire = DirectionFire.Right;
			enemy.GetComponent<StickMan>().bow = bow.GetComponent<BowScript>();
			bow.GetComponent<BowScript>().OnStart(enemy.GetComponent<EnemyController>().damage);
		}
		SoundAndAudioManager.instance.SetAudio(enemy.GetComponent<StickMan>().audioSource);
		if (isMove)
		{
			enemy.transform.GetChild(1).parent = enemy.transform.GetChild(0);
		}
		enemy.GetComponent<StickMan>().isMove = isMove;
		enemy.GetComponent<StickMan>().SpawnHealthBar();
		enemy.GetComponent<StickManAnimation>().OnStart();
	}

	/// <summary>
	/// Boss placement is delayed one second inside the coroutine. The end-of-round
	/// StopAllCoroutines calls cancel it if the round finishes first.
	/// </summary>
	public void SpawnStickManBoss(int idPosY, Vector2 prevPos, bool isMove)
	{
		StartCoroutine(CoroutineSpawnBoss(idPosY, prevPos, isMove));
	}

	public IEnumerator CoroutineSpawnBoss(int idPosY, Vector2 prevPos, bool isMove)
	{
		yield return new WaitForSeconds(1f);
		float x = 0f;
		int row = 0;
		if (GameController.instance.control == Control.LeftToRight)
		{
			// The scale is written on the prefab asset itself before Instantiate, so the clone
			// inherits the facing: -1 for left-to-right, 1 for mirrored.
			bossPrefab.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
		else
		{
			bossPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		GameObject boss = UnityEngine.Object.Instantiate(bossPrefab, characterTF);
		// Stats come from hpBoss and damageBoss, so a campaign start must have run first. isJump
		// stays true until OnBossEndAppear clears it.
		boss.GetComponent<BossController>().OnStart(damageBoss, hpBoss);
		boss.GetComponent<StickMan>().isPlayer = false;
		boss.GetComponent<StickMan>().isMove = isMove;
		boss.GetComponent<StickMan>().isJump = true;
		SoundAndAudioManager.instance.SetAudio(boss.GetComponent<StickMan>().audioSource);
		// The outfit index cycles through the current level range. Example: startLv 11, endLv 20,
		// level 13 gives (13 - 11) % 10 = 2, so outfitBlackLists[2] is used. The same modulo picks
		// the bow below.
		GameObject outfit = UnityEngine.Object.Instantiate(outfitOfPlayers[UIManager.instance.outfitBlackLists[(GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1)]].outfit, boss.GetComponent<StickMan>().transform);
		outfit.GetComponent<OufitController>().stickMan = boss.transform;
		outfit.GetComponent<OufitController>().SetOutfit();
		outfit.GetComponent<OufitController>().AddHelmet();
		if (GameController.instance.control == Control.LeftToRight)
		{
			if (isMove)
			{
				x = ((!(prevPos.x + 6.5f > enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x)) ? (prevPos.x + 6.5f) : (prevPos.x - 6.5f));
			}
			else
			{
				switch (idPosY)
				{
				case 0:
					row = UnityEngine.Random.Range(1, 3);
					if (row == 2)
					{
						// Unlike the enemy version, a boss on row 2 takes its random x from row
						// 2's own band, not the overall min/max.
						x = UnityEngine.Random.Range(enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].minXAndY.x, enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].maxXAndY.x);
					}
					else
					{
						// From row 0 to row 1, the boss shifts 0 to 10 units right, so it can land
						// on the previous x.
						x = prevPos.x + UnityEngine.Random.Range(0f, 10f);
						if (x > enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x)
						{
							x = enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x;
						}
					}
					break;
				case 1:
					// The random value is only a selector and is overwritten with the real row
					// inside each case.
					row = UnityEngine.Random.Range(0, 2);
					switch (row)
					{
					case 0:
					{
						row = 2;
						x = prevPos.x + UnityEngine.Random.Range(5f, 10f);
						if (x > enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x)
						{
							x = enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x;
						}
						break;
					}
					case 1:
					{
						row = 0;
						x = prevPos.x - UnityEngine.Random.Range(5f, 10f);
						if (x < enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x)
						{
							x = enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x;
						}
						break;
					}
					}
					break;
				case 2:
					row = UnityEngine.Random.Range(0, 2);
					switch (row)
					{
					case 0:
						row = 0;
						x = UnityEngine.Random.Range(enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x, enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x);
						break;
					case 1:
					{
						row = 1;
						x = prevPos.x - UnityEngine.Random.Range(5f, 10f);
						if (x < enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x)
						{
							x = enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x;
						}
						break;
					}
					}
					break;
				}
			}
			float y = enemyPrefab.GetComponent<EnemyController>().postionEnemys[row].minXAndY.y;
			boss.transform.position = new Vector3(x, y, 0f);
			// This offsets the visible body to start outside the play area. With the boss's
			// x-scale of -1, width 10 and x 6 give local -6, which is world +6 from the boss at 6,
			// so the body starts at 12 (width + 2). The jump tween then brings it back to local
			// zero.
			boss.transform.GetChild(0).localPosition = new Vector3(0f - (GameController.instance.width + 2f - x), 0f, 0f);
			GameObject bow = UnityEngine.Object.Instantiate(bows[UIManager.instance.bowBlackLists[(GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1)]], boss.GetComponent<StickMan>().bowParent.transform);
			bow.transform.localPosition = Vector3.zero;
			bow.GetComponent<BowScript>().stickMan = boss.GetComponent<StickMan>();
			boss.GetComponent<StickMan>().dirFire = DirectionFire.Left;
			boss.GetComponent<StickMan>().bow = bow.GetComponent<BowScript>();
			// Both tweens last 0.5 s, matching the wait in OnBossEndAppear, so the boss finishes
			// its spinning jump before it is activated.
			boss.transform.GetChild(0).transform.DOLocalRotate(new Vector3(0f, 0f, -360f), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
			boss.transform.GetChild(0).transform.DOLocalJump(Vector3.zero, 10f, 1, 0.5f).SetEase(Ease.Linear);
			bow.GetComponent<BowScript>().OnStart(boss.GetComponent<BossController>().damage);
		}
		else if (!isMove)
		{
			switch (idPosY)
			{
			case 0:
				row = UnityEngine.Random.Range(1, 3);
				if (row == 2)
				{
					x = UnityEngine.Random.Range(0f - enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].minXAndY.x, 0f - enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].maxXAndY.x);
				}
				else
				{
					x = prevPos.x - UnityEngine.Random.Range(0f, 10f);
					if (x < 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x)
					{
						x = 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x;
					}
				}
				break;
			case 1:
				row = UnityEngine.Random.Range(0, 2);
				switch (row)
				{
				case 0:
				{
					row = 2;
					x = prevPos.x - UnityEngine.Random.Range(5f, 10f);
					if (x < 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x)
					{
						x = 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x;
					}
					break;
				}
				case 1:
				{
					row = 0;
					x = prevPos.x + UnityEngine.Random.Range(5f, 10f);
					if (x > 0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x)
					{
						x = 0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x;
					}
					break;
				}
				}
				break;
			case 2:
				row = UnityEngine.Random.Range(0, 2);
				switch (row)
				{
				case 0:
					row = 0;
					x = UnityEngine.Random.Range(0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x, 0f - enemyPrefab.GetComponent<EnemyController>().maxXAndMaxY.x);
					break;
				case 1:
				{
					row = 1;
					x = prevPos.x + UnityEngine.Random.Range(5f, 10f);
					if (x > 0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x)
					{
						x = 0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x;
					}
					break;
				}
				}
				break;
			}
		}
		else
		{
			x = ((!(prevPos.x + 6.5f > 0f - enemyPrefab.GetComponent<EnemyController>().minXAndMinY.x)) ? (prevPos.x + 6.5f) : (prevPos.x - 6.5f));
			row = UnityEngine.Random.Range(0, 3);
		}
		if (GameController.instance.control != Control.LeftToRight)
		{
			float y2 = enemyPrefab.GetComponent<EnemyController>().postionEnemys[row].minXAndY.y;
			boss.transform.position = new Vector3(x, y2, 0f);
			// With scale 1 and a negative x, width 10 and x -6 give local -6, so the body starts
			// at world -12, i.e. -(width + 2), on the boss's own side.
			boss.transform.GetChild(0).localPosition = new Vector3(0f - (GameController.instance.width + 2f + x), 0f, 0f);
			GameObject bow = UnityEngine.Object.Instantiate(bows[UIManager.instance.bowBlackLists[(GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1)]], boss.GetComponent<StickMan>().bowParent.transform);
			bow.transform.localPosition = Vector3.zero;
			bow.GetComponent<BowScript>().stickMan = boss.GetComponent<StickMan>();
			boss.GetComponent<StickMan>().dirFire = DirectionFire.Right;
			boss.GetComponent<StickMan>().bow = bow.GetComponent<BowScript>();
			boss.transform.GetChild(0).transform.DOLocalRotate(new Vector3(0f, 0f, -360f), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
			boss.transform.GetChild(0).transform.DOLocalJump(Vector3.zero, 10f, 1, 0.5f).SetEase(Ease.Linear);
			bow.GetComponent<BowScript>().OnStart(boss.GetComponent<BossController>().damage);
		}
		boss.GetComponent<BossController>().idPostion = row;
		// idPostion is set before the appear coroutine resumes. isMove is assigned again here
		// after placement, with the same value given at instantiation.
		StartCoroutine(OnBossEndAppear(boss));
		boss.GetComponent<StickMan>().isMove = isMove;
	}

	/// <summary>
	/// Finishes a boss spawn after the entry tween: it joins moving parts, notifies the UI, adds
	/// the health bar and starts animation. Clearing isJump last marks the boss as fully in play.
	/// </summary>
	public IEnumerator OnBossEndAppear(GameObject boss)
	{
		yield return new WaitForSeconds(0.5f);
		if (boss.GetComponent<StickMan>().isMove)
		{
			// The reparenting waits until after the jump, because moving parts must not be joined
			// while child 0 is still tweening in from off-screen.
			boss.transform.GetChild(1).parent = boss.transform.GetChild(0);
		}
		UIManager.instance.OnBossEndAppear();
		boss.GetComponent<BossController>().SpawnHealthBar();
		boss.GetComponent<StickManAnimation>().OnStart();
		boss.GetComponent<StickMan>().isJump = false;
	}

	/// <summary>
	/// Player 1 defaults to the prefab's position. Player 2 always gets a random spot in the full
	/// bounds on the opposite side. The player field is assigned only after the bow exists, so
	/// readers of player1 or player2 see a finished fighter.
	/// </summary>
	public void SpawnStickManPlayer(bool isPlayer1, bool isMove, bool isSpawnShield)
	{
		if (isPlayer1)
		{
			float x = playerPrefab.transform.position.x;
			float y = playerPrefab.transform.position.y;
			GameObject player = UnityEngine.Object.Instantiate(playerPrefab, characterTF);
			player.GetComponent<StickMan>().isPlayer = true;
			player.GetComponent<StickMan>().ID = 1;
			if (isSpawnShield)
			{
				// Player 1's spawn shield lasts 5 s. Player 2's lasts 2 s.
				player.GetComponent<StickMan>().GetShieldItem(5f, true);
			}
			// The player randomizes for any nonzero tutorial flag, whereas enemies randomize only
			// when the flag equals 1. y is capped at -2, not at the max bound.
			if (GameController.instance.isPlayTutorial != 0)
			{
				x = UnityEngine.Random.Range(player.GetComponent<PlayerController>().minXAndMinY.x, player.GetComponent<PlayerController>().maxXAndMaxY.x);
				y = UnityEngine.Random.Range(player.GetComponent<PlayerController>().minXAndMinY.y, -2f);
			}
			// A negative currentOutfit means no outfit. Extra HP is hpUpgraded times the outfit's
			// upgrade level, so level 0 adds nothing.
			if (GameController.instance.modePlay == Mode.Campaign && GameController.instance.currentOutfit >= 0)
			{
				GameObject outfit = UnityEngine.Object.Instantiate(outfitOfPlayers[GameController.instance.currentOutfit].outfit, player.GetComponent<StickMan>().transform);
				outfit.GetComponent<OufitController>().stickMan = player.transform;
				outfit.GetComponent<OufitController>().SetOutfit();
				outfit.GetComponent<OufitController>().AddHelmet();
				outfit.GetComponent<OufitController>().AddHp();
				player.GetComponent<StickMan>().hp += outfit.GetComponent<OufitController>().hpUpgraded * UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit];
			}
			if (GameController.instance.control == Control.LeftToRight)
			{
				player.transform.position = new Vector3(x, y, 0f);
				player.GetComponent<StickMan>().dirFire = DirectionFire.Right;
				GameObject bow;
				// Only the campaign uses the owned bow and movement. Other modes use bow 0 and never
				// set isMove.
				if (GameController.instance.modePlay == Mode.Campaign)
				{
					bow = UnityEngine.Object.Instantiate(bows[GameController.instance.currentBow], player.GetComponent<StickMan>().bowParent.transform);
					if (isMove)
					{
						player.transform.GetChild(1).parent = player.transform.GetChild(0);
					}
					player.GetComponent<StickMan>().isMove = isMove;
				}
				else
				{
					bow = UnityEngine.Object.Instantiate(bows[0], player.GetComponent<StickMan>().bowParent.transform);
				}
				bow.transform.localPosition = Vector3.zero;
				bow.GetComponent<BowScript>().stickMan = player.GetComponent<StickMan>();
				player.GetComponent<StickMan>().bow = bow.GetComponent<BowScript>();
				bow.GetComponent<BowScript>().OnStart();
			}
			else
			{
				player.GetComponent<StickMan>().dirFire = DirectionFire.Left;
				// Mirrored player 1 goes to -x and is flipped with -1 scale, so it faces left.
				player.transform.position = new Vector3(0f - x, y, 0f);
				player.transform.localScale = new Vector3(-1f, 1f, 1f);
				GameObject bow;
				if (GameController.instance.modePlay == Mode.Campaign)
				{
					bow = UnityEngine.Object.Instantiate(bows[GameController.instance.currentBow], player.GetComponent<StickMan>().bowParent.transform);
					if (isMove)
					{
						player.transform.GetChild(1).parent = player.transform.GetChild(0);
					}
					player.GetComponent<StickMan>().isMove = isMove;
				}
				else
				{
					bow = UnityEngine.Object.Instantiate(bows[0], player.GetComponent<StickMan>().bowParent.transform);
				}
				bow.transform.localPosition = Vector3.zero;
				bow.GetComponent<BowScript>().stickMan = player.GetComponent<StickMan>();
				player.GetComponent<StickMan>().bow = bow.GetComponent<BowScript>();
				bow.GetComponent<BowScript>().OnStart();
			}
			player1 = player.GetComponent<PlayerController>();
			player.GetComponent<StickMan>().SpawnHealthBar();
			player.GetComponent<StickManAnimation>().OnStart();
			SoundAndAudioManager.instance.SetAudio(player.GetComponent<StickMan>().audioSource);
		}
		else
		{
			GameObject player = UnityEngine.Object.Instantiate(playerPrefab, characterTF);
			float x = UnityEngine.Random.Range(player.GetComponent<PlayerController>().minXAndMinY.x, player.GetComponent<PlayerController>().maxXAndMaxY.x);
			float y = UnityEngine.Random.Range(player.GetComponent<PlayerController>().minXAndMinY.y, player.GetComponent<PlayerController>().maxXAndMaxY.y);
			player.GetComponent<StickMan>().isPlayer = true;
			player.GetComponent<StickMan>().ID = 2;
			if (isSpawnShield)
			{
				player.GetComponent<StickMan>().GetShieldItem(2f, true);
			}
			// In left-to-right control, player 2 takes the left-facing mirrored slot at -x. In
			// mirrored control it stands at x facing right, always opposite player 1.
			if (GameController.instance.control == Control.LeftToRight)
			{
				player.GetComponent<StickMan>().dirFire = DirectionFire.Left;
				player.transform.position = new Vector3(0f - x, y, 0f);
				player.transform.localScale = new Vector3(-1f, 1f, 1f);
				GameObject bow = UnityEngine.Object.Instantiate(bows[0], player.GetComponent<StickMan>().bowParent.transform);
				bow.transform.localPosition = Vector3.zero;
				bow.GetComponent<BowScript>().stickMan = player.GetComponent<StickMan>();
				player.GetComponent<StickMan>().bow = bow.GetComponent<BowScript>();
				bow.GetComponent<BowScript>().OnStart();
			}
			else
			{
				player.GetComponent<StickMan>().dirFire = DirectionFire.Right;
				player.transform.position = new Vector3(x, y, 0f);
				GameObject bow = UnityEngine.Object.Instantiate(bows[0], player.GetComponent<StickMan>().bowParent.transform);
				bow.transform.localPosition = Vector3.zero;
				bow.GetComponent<BowScript>().stickMan = player.GetComponent<StickMan>();
				player.GetComponent<StickMan>().bow = bow.GetComponent<BowScript>();
				bow.GetComponent<BowScript>().OnStart();
			}
			player2 = player.GetComponent<PlayerController>();
			player.GetComponent<StickMan>().SpawnHealthBar();
			player.GetComponent<StickManAnimation>().OnStart();
			SoundAndAudioManager.instance.SetAudio(player.GetComponent<StickMan>().audioSource);
		}
	}

	/// <summary>
	/// Resets round flags, derives this level's targets and stats, then spawns. Every stat is
	/// derived before the first spawn because the spawn methods read them.
	/// </summary>
	public void OnStartGameModeCampain()
	{
		Debug.Log("Level :" + GameController.instance.level);
		isEndGame = false;
		isRevive = false;
		isSpawnBoss = false;
		GameController.instance.modePlay = Mode.Campaign;
		GameController.instance.exp = 0;
		// Grows 5% per level and is clamped to at most 15, then rounded. Example with
		// startExpEnough 5: level 10 gives 5 × 1.05^9 ≈ 7.76, which rounds to 8.
		expEnough = Mathf.Clamp(startExpEnough * Mathf.Pow(1.05f, GameController.instance.level - 1), startExpEnough, 15f);
		expEnough = Mathf.RoundToInt(expEnough);
		if (GameController.instance.level >= 30)
		{
			// Integer division adds 1 at level 30, plus 1 for every further 10 levels. Example:
			// level 45 gives 1 + 15/10 = 2 on top of the clamped 15.
			expEnough += 1 + (GameController.instance.level - 30) / 10;
		}
		// Enemy HP is 6 through level 30. Levels 31 to 100 use the curve, e.g. level 31: 2 +
		// 0.99^30 × 0.3 × 30 ≈ 8.66, which rounds to 9. Past 100, the level-100 value (about 13)
		// grows by 0.15 per level, and that added part is not rounded.
		hpEnemy = 6f;
		if (GameController.instance.level > 100)
		{
			hpEnemy = Mathf.Round(2f + Mathf.Pow(0.99f, 99f) * 0.3f * 99f) + 0.15f * (float)(GameController.instance.level - 100);
		}
		else if (GameController.instance.level > 30)
		{
			hpEnemy = Mathf.Round(2f + Mathf.Pow(0.99f, GameController.instance.level - 1) * 0.3f * (float)(GameController.instance.level - 1));
		}
		// Boss HP gains 3 per level, is capped at 450, and is truncated to a whole number.
		hpBoss = (int)Mathf.Clamp(startHp + 3f * (float)(GameController.instance.level - 1), startHp, 450f);
		damageBoss = 3f;
		if (GameController.instance.level <= 100)
		{
			// Level 1 gives 3.05. Level 100 gives 3 + 1.05^99 × 0.05 ≈ 9.26. Beyond that, damage
			// rises linearly by 0.05 per level.
			damageBoss = 3f + Mathf.Pow(1.05f, GameController.instance.level - 1) * 0.05f;
		}
		else
		{
			damageBoss = 3f + Mathf.Pow(1.05f, 99f) * 0.05f + (float)(GameController.instance.level - 100) * 0.05f;
		}
		UIManager.instance.SetProgressBarLevel(expEnough);
		if (GameController.instance.level > 1)
		{
			// Random.Range(0, 100) yields 0 to 99, so roll < chance hits exactly chance percent.
			// The barrier chance is 9% at level 2 and caps at 50% from level 23.
			int barrierChance = Mathf.Clamp(5 + GameController.instance.level * 2, 5, 50);
			if (UnityEngine.Random.Range(0, 100) < barrierChance)
			{
				barrier.OnStart();
				barrier.gameObject.SetActive(value: true);
			}
			int roll = UnityEngine.Random.Range(0, 100);
			// The moving-round chance is 2% per level (4% at level 2), capped at 50% from level
			// 25. A moving round returns early with a single moving enemy.
			int moveChance = Mathf.Clamp(2 * GameController.instance.level, 0, 50);
			if (roll < moveChance)
			{
				SpawnStickManPlayer(isPlayer1: true, isMove: true, isSpawnShield: false);
				SpawnStickManEnemy(isMove: true);
				return;
			}
		}
		SpawnStickManPlayer(isPlayer1: true, isMove: false, isSpawnShield: false);
		// Above level 30, a second enemy is placed from the first one's returned x, y and row, so
		// it lands on a different row.
		if (GameController.instance.level > 30)
		{
			Vector3 firstEnemy = SpawnStickManEnemy(isMove: false);
			RespawnStickManEnemy((int)firstEnemy.z, new Vector2(firstEnemy.x, firstEnemy.y), isMove: false);
		}
		else
		{
			SpawnStickManEnemy(isMove: false);
		}
	}

	/// <summary>
	/// PvP start: resets both scores and head-shot counts, then spawns both players. Campaign
	/// stats, the barrier and isSpawnBoss are left unchanged.
	/// </summary>
	public void OnStartGameMode2Player()
	{
		isEndGame = false;
		isRevive = false;
		GameController.instance.modePlay = Mode.PvP;
		GameController.instance.score1 = 0;
		GameController.instance.score2 = 0;
		GameController.instance.headShot1 = 0;
		GameController.instance.headShot2 = 0;
		SpawnStickManPlayer(isPlayer1: true, isMove: false, isSpawnShield: false);
		SpawnStickManPlayer(isPlayer1: false, isMove: false, isSpawnShield: false);
		UIManager.instance.mode2PlayerPanel.GetComponent<Mode2PlayerController>().OnStartMode2Player();
	}

	public void OnPauseGame()
	{
	}

	public void OnResumeGame()
	{
	}

	public void OnEndLoseGameCampain()
	{
		// A missing key reads as 0, so the first loss stores 1.
		PlayerPrefs.SetInt("PlayModeCampainNTime", PlayerPrefs.GetInt("PlayModeCampainNTime") + 1);
		barrier.gameObject.SetActive(value: false);
		GameController.instance.countPlay++;
		UIManager.instance.lineHintFire1.gameObject.SetActive(value: false);
		UIManager.instance.endHintFire1.SetActive(value: false);
		UIManager.instance.startHintFire1.SetActive(value: false);
		// The daily bonus appears after the first play of the session. The rate panel opens on the
		// fifth play, only if the player has not rated and it has not been shown before.
		if (GameController.instance.countPlay == 1)
		{
			DailyBonusManager.instance.OnStart();
		}
		else if (GameController.instance.countPlay == 5 && PlayerPrefs.GetInt("IsRate") == 0 && !GameController.instance.isShowRatePanel)
		{
			UIManager.instance.OpenRatePanel();
			GameController.instance.isShowRatePanel = true;
		}
		// Stopping coroutines first cancels any pending boss spawn or appear step, so nothing is
		// added to characterTF while it is being cleared.
		StopAllCoroutines();
		UIManager.instance.animBoss.SetActive(value: false);
		// Destroy takes effect at the end of the frame, so the loop can run over characterTF while
		// marking its children for removal. Health bars of non-boss fighters go back to the pool
		// through their parent object.
		foreach (Transform item in characterTF)
		{
			item.GetComponent<StickMan>().bow.OnEndGame();
			if (item.GetComponent<StickMan>().healthBar != null && !item.GetComponent<StickMan>().isBoss)
			{
				item.GetComponent<StickMan>().healthBar.transform.parent.gameObject.Recycle();
			}
			UnityEngine.Object.Destroy(item.gameObject);
		}
		GameController.instance.score = 0;
		PlayerPrefs.SetInt("CurScore", GameController.instance.score);
	}

	/// <summary>
	/// Won campaign round: records stats, clears the fighters and advances the level. isCheckMission tells
	/// the win UI whether no other panel has taken over.
	/// </summary>
	public void OnEndWinGameCampain()
	{
		PlayerPrefs.SetInt("PlayModeCampainNTime", PlayerPrefs.GetInt("PlayModeCampainNTime") + 1);
		PlayerPrefs.SetInt("CountPassLevel", PlayerPrefs.GetInt("CountPassLevel") + 1);
		bool isCheckMission = true;
		barrier.gameObject.SetActive(value: false);
		// player1 must be set, so this expects a campaign round started by SpawnStickManPlayer.
		player1.bow.ClearHintFire();
		UIManager.instance.lineHintFire1.gameObject.SetActive(value: false);
		UIManager.instance.endHintFire1.SetActive(value: false);
		UIManager.instance.startHintFire1.SetActive(value: false);
		UIManager.instance.animBoss.SetActive(value: false);
		GameController.instance.countPlay++;
		StopAllCoroutines();
		// The win effect and the WinAbsoluteNTime counter apply only when player 1 finished at
		// full HP.
		if (player1.curHp == player1.hp)
		{
			PlayerPrefs.SetInt("WinAbsoluteNTime", PlayerPrefs.GetInt("WinAbsoluteNTime") + 1);
			UIManager.instance.fxWin.SetActive(value: true);
		}
		else
		{
			UIManager.instance.fxWin.SetActive(value: false);
		}
		foreach (Transform item in characterTF)
		{
			item.GetComponent<StickMan>().bow.OnEndGame();
			if (item.GetComponent<StickMan>().healthBar != null && !item.GetComponent<StickMan>().isBoss)
			{
				item.GetComponent<StickMan>().healthBar.transform.parent.gameObject.Recycle();
			}
			UnityEngine.Object.Destroy(item.gameObject);
		}
		// The level is raised before the range check, so clearing the last level of the range
		// (level becomes endLv + 1) opens the range-complete panel.
		GameController.instance.level++;
		// On the first play, while login gifts remain (Day < 5, as OnStartDaily tests), the daily
		// bonus takes priority over the range-complete panel.
		if (GameController.instance.countPlay == 1 && PlayerPrefs.GetInt("Day") < 5)
		{
			isCheckMission = false;
			DailyBonusManager.instance.OnStart();
		}
		else if (GameController.instance.level > GameController.instance.endLv)
		{
			isCheckMission = false;
			UIManager.instance.OnCompleteBlackListPanel(true);
		}
		// The advanced level is saved before the main panel text and win UI refresh, so both show
		// the new level.
		PlayerPrefs.SetInt("Level", GameController.instance.level);
		UIManager.instance.SetLevelTxtMainPanel();
		UIManager.instance.OnWinGameModeCampain(isCheckMission);
	}

	/// <summary>
	/// PvP teardown hides both players' fire hints. Unlike the campaign end methods, it skips
	/// bow.OnEndGame and resets no score.
	/// </summary>
	public void OnEndGamePvP()
	{
		PlayerPrefs.SetInt("PlayMode2PlayerNTime", PlayerPrefs.GetInt("PlayMode2PlayerNTime") + 1);
		barrier.gameObject.SetActive(value: false);
		UIManager.instance.lineHintFire1.gameObject.SetActive(value: false);
		UIManager.instance.endHintFire1.SetActive(value: false);
		UIManager.instance.startHintFire1.SetActive(value: false);
		UIManager.instance.lineHintFire2.gameObject.SetActive(value: false);
		UIManager.instance.endHintFire2.SetActive(value: false);
		UIManager.instance.startHintFire2.SetActive(value: false);
		GameController.instance.countPlay++;
		if (GameController.instance.countPlay == 1)
		{
			DailyBonusManager.instance.OnStart();
		}
		StopAllCoroutines();
		foreach (Transform item in characterTF)
		{
			if (item.GetComponent<StickMan>().healthBar != null && !item.GetComponent<StickMan>().isBoss)
			{
				item.GetComponent<StickMan>().healthBar.transform.parent.gameObject.Recycle();
			}
			UnityEngine.Object.Destroy(item.gameObject);
		}
	}

	public void OnRestartGame()
	{
	}

	/// <summary>
	/// The boss's Teleport coroutine runs on this Manager, not on the boss, so the end-of-round
	/// StopAllCoroutines calls also stop it.
	/// </summary>
	public void BossTeleport(BossController boss)
	{
		StartCoroutine(boss.Teleport());
	}
}
