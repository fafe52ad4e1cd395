using SimpleJSON;
using UnityEngine;

public class AdsController : MonoBehaviour
{
	/// <summary>
	/// Takes the ad IDs but keeps none of them, so calling it has no effect.
	/// </summary>
	public void SetAdIDs(JSONObject adIDs)
	{
	}
}
