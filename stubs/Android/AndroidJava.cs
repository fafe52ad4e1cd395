// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject): only the Unity player class and its current activity exist. The activity answers RewardVideo as the Android side does after a watched video (it sends RewardSusses(code) to the GameObject "UICommunicator"), Exit ends the player loop, other calls print a line.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";

        internal readonly string className;

        internal AndroidJavaObject(string className, bool _)
        {
            this.className = className;
        }

        /// <summary>Calls a Java method that returns nothing.</summary>
        public void Call(string methodName, params object[] args) => Invoke(methodName, args ?? Array.Empty<object>());

        /// <summary>Reads a static field; the Unity player class has "currentActivity".</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (className == UnityPlayerClass && fieldName == "currentActivity" && typeof(T).IsAssignableFrom(typeof(UnityPlayerActivity)))
                return (T)(object)new UnityPlayerActivity();
            throw new InvalidOperationException("java.lang.NoSuchFieldError: no static field " + fieldName + " in " + className);
        }

        internal virtual void Invoke(string methodName, object[] args) =>
            throw new InvalidOperationException("java.lang.NoSuchMethodError: no method " + methodName + " in " + className);

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>Only com.unity3d.player.UnityPlayer exists; any other class name throws.</summary>
        public AndroidJavaClass(string className) : base(className, false)
        {
            if (className != UnityPlayerClass)
                throw new InvalidOperationException("java.lang.ClassNotFoundException: " + className);
        }
    }

    /// <summary>The game's Android activity, as seen through the bridge.</summary>
    internal sealed class UnityPlayerActivity : AndroidJavaObject
    {
        internal UnityPlayerActivity() : base("com.unity3d.player.UnityPlayerActivity", false)
        {
        }

        internal override void Invoke(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "RewardVideo":
                    {
                        // The video was watched: the Android side sends the reward for the code it was given.
                        string code = args.Length > 0 ? args[0]?.ToString() : null;
                        GameObject receiver = GameObject.Find("UICommunicator");
                        if (receiver == null)
                        {
                            Console.WriteLine("Android: RewardVideo " + code + ": no UICommunicator to send RewardSusses to");
                            return;
                        }
                        receiver.SendMessage("RewardSusses", code, SendMessageOptions.RequireReceiver);
                        return;
                    }
                case "Exit":
                    PlayerLoop.Stop();
                    return;
                default:
                    Console.WriteLine("Android: " + methodName + "(" + string.Join(", ", args.Select(a => a?.ToString() ?? "null")) + ")");
                    return;
            }
        }
    }
}
