using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Logs IronSource offerwall callbacks and adds credited amounts to userCredits.
/// </summary>
public class ShowOfferWall : MonoBehaviour
{
    public static ShowOfferWall instance;
    UnityEvent onCloseEvent;
    int userCredits;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        Debug.Log("ShowOfferwallScript Start called");
        // Register to Offerwall Events
        IronSourceEvents.onOfferwallClosedEvent += OfferwallClosedEvent;
        IronSourceEvents.onOfferwallOpenedEvent += OfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent += OfferwallShowFailedEvent;
        IronSourceEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent += GetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent += OfferwallAvailableEvent;
    }
    void OnDestroy()
    {
        IronSourceEvents.onOfferwallClosedEvent -= OfferwallClosedEvent;
        IronSourceEvents.onOfferwallOpenedEvent -= OfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent -= OfferwallShowFailedEvent;
        IronSourceEvents.onOfferwallAdCreditedEvent -= OfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent -= GetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent -= OfferwallAvailableEvent;
    }

    //Call this function to show the offerwall
    public void ShowOfferwallButtonClicked(UnityEvent onCloseEvent)
    {
        this.onCloseEvent = onCloseEvent;
        Debug.Log("IronSource.Agent.isOfferwallAvailable - False");
    }

    //Invoked when the Offerwall availability changes.
    void OfferwallAvailableEvent(bool canShowOfferwal)
    {
        Debug.Log("I got OfferwallAvailableEvent, value = " + canShowOfferwal);
    }

    //Invoked when the Offerwall successfully loads for the user.
    void OfferwallOpenedEvent()
    {
        Debug.Log("I got OfferwallOpenedEvent");
    }

    //Invoked when the method 'showOfferWall' is called and the OfferWall fails to load.
    //@param description - string - A human-readable description of the error that occurred.
    void OfferwallShowFailedEvent(IronSourceError error)
    {
        Debug.Log("I got OfferwallShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    //Invoked each time the user completes an Offerwall offer.
    //@param creditInfo - Dictionary<string, object> - The user credit information
    void OfferwallAdCreditedEvent(Dictionary<string, object> dict)
    {
        // Both "credits" and "totalCredits" must be present: the dictionary indexer throws
        // KeyNotFoundException if either is missing.
        Debug.Log("I got OfferwallAdCreditedEvent, current credits = " + dict["credits"] + " totalCredits = " + dict["totalCredits"]);
        // Only this event's credits are added, not totalCredits, so the count starts from 0 in
        // each instance. Convert.ToInt32 takes a boxed number or numeric string; any other string
        // throws FormatException.
        userCredits += System.Convert.ToInt32(dict["credits"]);
    }

    //Invoked when Offerwall check for earned credits has failed.
    void GetOfferwallCreditsFailedEvent(IronSourceError error)
    {
        Debug.Log("I got GetOfferwallCreditsFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    //Invoked when the user exits the Offerwall (presses back button or exits naturally)
    void OfferwallClosedEvent()
    {
        Debug.Log("I got OfferwallClosedEvent");
        if (onCloseEvent != null)
        {
            onCloseEvent.Invoke();
        }
    }
}
