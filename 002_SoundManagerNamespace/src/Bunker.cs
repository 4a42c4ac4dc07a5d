using UnityEngine;

public class Bunker : MonoBehaviour
{
    public int bunkerLvl;

    public void ChangeImageSprites(int level)
    {
    }
}
