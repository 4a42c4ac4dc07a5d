// Stand-in for UnityEngine.LayerMask: a layer table that gives an unknown name the next free layer.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static readonly string[] table = new string[32];

        static LayerMask()
        {
            names.CopyTo(table, 0);
        }

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            int i = Array.IndexOf(table, layerName);
            if (i >= 0)
            {
                return i;
            }
            // Unlike Unity, which returns -1 for a layer name not defined in the project, an
            // unknown name takes the first free layer from 8 upward. It gives -1 only when no free
            // layer is left.
            for (i = 8; i < 32; i++)
            {
                if (table[i] == null)
                {
                    table[i] = layerName;
                    return i;
                }
            }
            return -1;
        }

        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? table[layer] ?? "" : "";

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0)
                {
                    mask |= 1 << l;
                }
            }
            return mask;
        }
    }
}
