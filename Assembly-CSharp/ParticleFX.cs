using System.Collections.Generic;
using UnityEngine;

public static class ParticleFX
{
    public static List<Pool> Pools = new List<Pool>();

    public static int FindParticleInfo(FXType type)
    {
        return (int)type;
    }

    /// <summary>
    /// The effects of one FXType, made by the scene; GetNext hands them out in turn.
    /// </summary>
    public class Pool
    {
        public List<ParticleSystem> Items = new List<ParticleSystem>();
        int _next;

        public ParticleSystem GetNext()
        {
            ParticleSystem item = Items[_next];
            _next = (_next + 1) % Items.Count;
            return item;
        }
    }
}
