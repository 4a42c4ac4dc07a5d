using UnityEngine;

public class WaveManager : MonoBehaviour
{
    public int currentWave;
}
