// Stand-in for UnityEngine.LayerMask: a 32-bit mask of layers, convertible to and from int, with layer names.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        int m_Mask;

        /// <summary>
        /// Names of the 32 layers, indexed by layer number. Unity's built-in layers are named here; the
        /// start program may name the game's own layers (an empty or null entry is an unnamed layer).
        /// </summary>
        public static readonly string[] layerNames = CreateBuiltInNames();

        static string[] CreateBuiltInNames()
        {
            var names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        public int value { get => m_Mask; set => m_Mask = value; }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        /// <summary>The number of the layer with this name, or -1 when no layer has it.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            for (int i = 0; i < layerNames.Length; i++)
                if (layerNames[i] == layerName)
                    return i;
            return -1;
        }

        /// <summary>The name of the layer, or "" when it has none.</summary>
        public static string LayerToName(int layer)
            => layer >= 0 && layer < layerNames.Length ? layerNames[layer] ?? "" : "";

        /// <summary>A mask with the bit of each named layer set; unknown names are skipped.</summary>
        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null)
                throw new ArgumentNullException(nameof(layerNames));
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1)
                    mask |= 1 << layer;
            }
            return mask;
        }
    }
}
