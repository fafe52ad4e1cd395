/*
 * Keeps the first AdsManager to wake in a static instance. Later copies stay alive but are not
 * registered.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	private void Awake()
	{
		if (AdsManager.instance == null)
		{
			AdsManager.instance = this;
		}
	}

	public void LoadVideo()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public static AdsManager instance;
}
