// Stand-in for UnityEngine.Playables: PlayableAsset, Playable, PlayableGraph, ScriptPlayable<T>, PlayableBehaviour and FrameData (declarations only: no timeline is ever played here).
using System;

namespace UnityEngine.Playables
{
    public struct PlayableGraph
    {
        public static PlayableGraph Create() => new PlayableGraph();
        public static PlayableGraph Create(string name) => new PlayableGraph();
        public bool IsValid() => true;
        public void Play() { }
        public void Stop() { }
        public void Destroy() { }
    }

    public interface IPlayable { }

    public struct Playable : IPlayable
    {
        internal PlayableGraph graph;
        internal object behaviour;

        public static Playable Null => new Playable();
        public static Playable Create(PlayableGraph graph, int inputCount = 0) => new Playable { graph = graph };

        public bool IsNull() => behaviour == null;
        public bool IsValid() => behaviour != null;
        public PlayableGraph GetGraph() => graph;
    }

    public interface IPlayableBehaviour
    {
        void OnGraphStart(Playable playable);
        void OnGraphStop(Playable playable);
        void OnPlayableCreate(Playable playable);
        void OnPlayableDestroy(Playable playable);
        void OnBehaviourPlay(Playable playable, FrameData info);
        void OnBehaviourPause(Playable playable, FrameData info);
        void PrepareFrame(Playable playable, FrameData info);
        void ProcessFrame(Playable playable, FrameData info, object playerData);
    }

    public struct FrameData
    {
        public float deltaTime { get; set; }
        public float weight { get; set; }
        public float effectiveSpeed { get; set; }
    }

    [Serializable]
    public abstract class PlayableBehaviour : IPlayableBehaviour, ICloneable
    {
        public virtual void OnGraphStart(Playable playable) { }
        public virtual void OnGraphStop(Playable playable) { }
        public virtual void OnPlayableCreate(Playable playable) { }
        public virtual void OnPlayableDestroy(Playable playable) { }
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
        public virtual void OnBehaviourPause(Playable playable, FrameData info) { }
        public virtual void PrepareFrame(Playable playable, FrameData info) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
        public virtual object Clone() => MemberwiseClone();
    }

    public struct ScriptPlayable<T> : IPlayable where T : class, IPlayableBehaviour, new()
    {
        Playable m_Handle;

        public static ScriptPlayable<T> Null => new ScriptPlayable<T>();

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => Create(graph, new T(), inputCount);

        /// <summary>The playable gets a copy of the template, as in Unity.</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            T behaviour = template is ICloneable c ? (T)c.Clone() : template ?? new T();
            var p = new ScriptPlayable<T> { m_Handle = new Playable { graph = graph, behaviour = behaviour } };
            behaviour.OnPlayableCreate(p);
            return p;
        }

        public T GetBehaviour() => m_Handle.behaviour as T;
        public bool IsNull() => m_Handle.IsNull();
        public bool IsValid() => m_Handle.IsValid();
        public PlayableGraph GetGraph() => m_Handle.graph;

        public static implicit operator Playable(ScriptPlayable<T> playable) => playable.m_Handle;
        public static explicit operator ScriptPlayable<T>(Playable playable) => new ScriptPlayable<T> { m_Handle = playable };
    }

    public interface IPlayableAsset
    {
        double duration { get; }
        Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public abstract class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
        public virtual double duration => 0;
    }

    public enum PlayState { Paused = 0, Playing = 1 }
}
