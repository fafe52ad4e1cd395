using SimpleJSON;
using UnityEngine;

public class AdsController : MonoBehaviour
{
	/// <summary>
	/// Takes the ad IDs but keeps nothing from obj, so calling it has no effect.
	/// </summary>
	public void SetAdIDs(JSONObject obj)
	{
	}
}
