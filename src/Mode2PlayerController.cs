/*
 * Counts down a timed two-player round: OnStartMode2Player zeroes the clock and raises the game
 * flag, and each Update then adds frame time until timeMode2Player minutes have passed.
 */
using UnityEngine;

public class Mode2PlayerController : MonoBehaviour
{
	public int timeMode2Player;
	public float timePlayCurMode2Player;

	private void Update()
	{
		if (GameController.instance.isPlayMode2Player)
		{
			if (timePlayCurMode2Player < timeMode2Player * 60)
			{
				timePlayCurMode2Player += Time.deltaTime;
				// Half-way through, for example 60 of 120 seconds when timeMode2Player is 2, the
				// barrier starts once; its active state stops repeats.
				if (timePlayCurMode2Player > timeMode2Player * 30 && !Manager.instance.barrier.gameObject.activeSelf)
				{
					Manager.instance.barrier.OnStart();
					Manager.instance.barrier.gameObject.SetActive(true);
				}

				UIManager.instance.SetTimeTxtMode2Player(Mathf.Clamp(timeMode2Player * 60 - Mathf.FloorToInt(timePlayCurMode2Player), 0, 60));
			}
			else
			{
				UIManager.instance.SetTimeTxtMode2Player(0);
				// Only PvP ends the game here; the flag is cleared either way, so the countdown
				// stops.
				if(GameController.instance.modePlay == Mode.PvP)
				{
					GameController.instance.stateGame = StateGame.EndGame;
					UIManager.instance.OnEndGamePvP();
				}
				GameController.instance.isPlayMode2Player = false;
			}
		}
	}

	public void OnStartMode2Player()
	{
		timePlayCurMode2Player = 0f;
		GameController.instance.isPlayMode2Player = true;
	}
}
