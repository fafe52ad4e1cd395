// Stand-in for the LormeTix SDK's UnityStringEvent: a UnityEvent<string> (the purchase result callback).
using System;
using UnityEngine.Events;

[Serializable]
public class UnityStringEvent : UnityEvent<string>
{
}
