/*
 * Starts a data fetch from Awake; FetchData here only logs. FetchComplete reports a task's
 * outcome.
 */
using UnityEngine;

public class FirebaseRemoteConfigController : MonoBehaviour
{
    private void Awake()
    {
        InitializeFirebase();
    }

    void InitializeFirebase()
    {
        FetchData();
    }

    public void FetchData()
    {
        Debug.Log("Fetching data...");
    }

    void FetchComplete(System.Threading.Tasks.Task fetchTask)
    {
        // Canceled and faulted are tested first, because Task.IsCompleted is also true in those
        // end states.
        if (fetchTask.IsCanceled)
        {
            Debug.Log("Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.Log("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("Fetch completed successfully!");
        }
    }


}
