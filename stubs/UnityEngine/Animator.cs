// Stand-in for UnityEngine.Animator: holds its bool parameters, and plays the clip events the start program registers (AddClipEvent) on scaled time after the object becomes active or Play restarts the clip.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An animation event registered by the start program: after `time` seconds of the clip it calls
    /// `method` on the scripts of the Animator's GameObject (SendMessage), or runs the action in `action`.
    /// Serialized, so it is copied by Instantiate; the action is held by reference.
    /// </summary>
    [Serializable]
    public class ClipEvent
    {
        public float time;
        public string method;
        public ActionHolder action;
    }

    /// <summary>Holds a delegate for a ClipEvent. It is an Object so that Instantiate copies the reference instead of dropping the delegate.</summary>
    public sealed class ActionHolder : Object
    {
        [NonSerialized] public Action action;
        public ActionHolder(Action action) { this.action = action; name = "ClipEventAction"; }
    }

    public sealed class Animator : Behaviour
    {
        List<ClipEvent> clipEvents = new List<ClipEvent>();

        // Runtime state: a clone starts at the default state with default parameters, as in Unity.
        [NonSerialized] Dictionary<string, bool> parameters;
        [NonSerialized] float m_ClipTime;
        [NonSerialized] HashSet<ClipEvent> m_Fired;
        [NonSerialized] int m_StartFrame = -1;
        [NonSerialized] bool m_Subscribed;
        [NonSerialized] int m_PlayCount;

        // ---- clip events (registered by the start program) ----

        /// <summary>After `seconds` of the clip, calls `methodName` on the scripts of this GameObject, like a Unity animation event.</summary>
        public void AddClipEvent(float seconds, string methodName)
        {
            clipEvents.Add(new ClipEvent { time = seconds, method = methodName });
        }

        /// <summary>After `seconds` of the clip, runs the action.</summary>
        public void AddClipEvent(float seconds, Action action)
        {
            clipEvents.Add(new ClipEvent { time = seconds, action = new ActionHolder(action) });
        }

        // ---- parameters ----

        public void SetBool(string name, bool value) => (parameters ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => parameters != null && parameters.TryGetValue(name, out bool value) && value;

        /// <summary>Restarts the clip from its beginning, so its events fire again.</summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) => Restart();

        void Restart()
        {
            m_ClipTime = 0f;
            m_Fired?.Clear();
            m_StartFrame = Time.frameCount;
            m_PlayCount++;
        }

        void OnEnable()
        {
            parameters?.Clear();
            Restart();
            if (!m_Subscribed)
            {
                PlayerLoop.FrameUpdate += OnFrame;
                m_Subscribed = true;
            }
        }

        void OnDisable()
        {
            if (m_Subscribed)
            {
                PlayerLoop.FrameUpdate -= OnFrame;
                m_Subscribed = false;
            }
        }

        // Raised once a frame after the scripts' Update: the animation step of the frame.
        void OnFrame()
        {
            if (destroyed || gameObject == null || !isActiveAndEnabled)
            {
                if (destroyed) OnDisable();
                return;
            }
            // A clip (re)started during this frame's Update starts counting from the next frame.
            Advance(Time.frameCount == m_StartFrame ? 0f : Time.deltaTime);
        }

        void Advance(float dt)
        {
            m_ClipTime += dt;
            if (clipEvents.Count == 0) return;
            m_Fired ??= new HashSet<ClipEvent>();
            int run = m_PlayCount;
            foreach (ClipEvent e in clipEvents.ToArray())
            {
                // Stop if an event deactivated the object, disabled the Animator or restarted the clip.
                if (!isActiveAndEnabled || m_PlayCount != run) return;
                if (e.time > m_ClipTime + 1e-5f || !m_Fired.Add(e)) continue;
                if (e.action != null && e.action.action != null)
                {
                    try { e.action.action(); }
                    catch (Exception ex) { PlayerLoop.Report(ex); }
                }
                else if (!string.IsNullOrEmpty(e.method)) gameObject.SendMessage(e.method, null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
