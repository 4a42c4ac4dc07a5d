using UnityEngine;

public class WallHealth : MonoBehaviour
{
    public void LoadGemCoinWalls()
    {
    }
}
