using System.Collections.Generic;
using UnityEngine;

public static class ParticleFX
{
    public static List<Pool> Pools = new List<Pool>();

    public static int FindParticleInfo(FXType type)
    {
        return (int)type;
    }

    public class Pool
    {
        public ParticleSystem GetNext()
        {
            return null;
        }
    }
}
