// Stand-in for UnityEngine.SceneManagement.SceneManager and UnityEngine.AsyncOperation: loading scene N runs
// the builder the start program registered for N, at the end of the frame, after the old scene's objects
// (but those kept with DontDestroyOnLoad) are destroyed.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();

        internal static int currentIndex;

        /// <summary>Called by the start program: what makes the objects of scene index.</summary>
        public static void Register(int index, Action builder) => builders[index] = builder;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation(sceneBuildIndex);
            pending.Add(op);
            return op;
        }

        internal static void EndOfFrame()
        {
            foreach (AsyncOperation op in pending.ToArray())
            {
                if (!op.allowSceneActivation) continue;
                pending.Remove(op);
                Load(op.index);
                op.isDone = true;
            }
        }

        /// <summary>Destroys the current scene's objects and builds scene index in their place.</summary>
        public static void Load(int index)
        {
            foreach (GameObject go in new List<GameObject>(PlayerLoop.LiveObjects()))
                if (go.transform.parent == null && !go.dontDestroyOnLoad) PlayerLoop.DestroyNow(go);
            currentIndex = index;
            PlayerLoop.Build(builders[index]);
        }

        internal static void Clear()
        {
            pending.Clear();
            currentIndex = 0;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly int index;

        internal AsyncOperation(int index) { this.index = index; }

        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }

        /// <summary>Loading itself takes no time: 0.9 until activation is allowed, then 1.</summary>
        public float progress => isDone ? 1f : 0.9f;
    }
}
