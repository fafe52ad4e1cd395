// Stand-in for UnityEngine.Playables: PlayableAsset, Playable, PlayableGraph, ScriptPlayable<T> and PlayableBehaviour (declarations only: no timeline is ever played here).
using System;

namespace UnityEngine.Playables
{
    public struct PlayableGraph
    {
    }

    public struct Playable
    {
    }

    [Serializable]
    public abstract class PlayableBehaviour
    {
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour
    {
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0) => new ScriptPlayable<T>();

        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable();
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
}
