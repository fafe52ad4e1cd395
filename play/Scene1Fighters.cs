using UnityEngine;

namespace Play
{
    public static partial class Scene1
    {
        /// <summary>The fighters and what a round needs: stickman rigs, the bows' rigs, arrows and effects.</summary>
        static void BuildFighters(GameController game, Manager manager, UIManager ui, NoelManager noel)
        {
        }

        /// <summary>A bow prefab with its BowScript.</summary>
        static GameObject BowPrefab(int i)
        {
            GameObject prefab = Prefab("Bow " + i);
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<BowScript>();
            return prefab;
        }
    }
}
