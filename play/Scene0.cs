using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>Scene 0, the loading screen: LoadingManager and its fill image.</summary>
    public static class Scene0
    {
        public static void Build()
        {
            var manager = new GameObject("LoadingManager").AddComponent<LoadingManager>();
            manager.loadingImg = new GameObject("LoadingImg", typeof(RectTransform)).AddComponent<Image>();
        }
    }
}
