/*
 * Bridges to the Android activity. The constructor fetches UnityPlayer's currentActivity, and each
 * action method logs and then calls a Java method on it by name. Every exception from those calls
 * is discarded.
 */
using System;
using UnityEngine;

public class SystemCaller : SingletonNoMono<SystemCaller>
{
	public SystemCaller()
	{
		// If this lookup throws, the fields stay null. Every later Call then throws and is caught,
		// so the methods only log.
		try
		{
			this.mJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			this.mJavaObject = this.mJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		}
		catch
		{
		}
	}

	public bool IsPingCe()
	{
		return false;
	}

	public void ADNotify(string str)
	{
		Debug.Log("ADNotify-str=" + str);
		try
		{
			this.mJavaObject.Call("ADNotify", new object[]
			{
				str
			});
		}
		catch
		{
		}
	}

	public void RewardVideo(string str)
	{
		Debug.Log("RewardVideo-str=" + str);
		try
		{
			this.mJavaObject.Call("RewardVideo", new object[]
			{
				str
			});
		}
		catch
		{
		}
		// Grants the reward in-game through UICommunicator only when IsPingCe is true and the
		// communicator exists.
		if (this.IsPingCe() && UICommunicator.instance)
		{
			UICommunicator.instance.RewardSusses(str);
		}
	}

	public void QuitGame()
	{
		Debug.Log("退出QuitGame");
		try
		{
			this.mJavaObject.Call("Exit", Array.Empty<object>());
		}
		catch
		{
		}
	}

	private AndroidJavaClass mJavaClass;

	private AndroidJavaObject mJavaObject;
}
