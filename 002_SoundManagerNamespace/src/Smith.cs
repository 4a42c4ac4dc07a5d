using UnityEngine;

public class Smith : MonoBehaviour
{
    public int smithLevel;

    public void ChangeImageSprites(int level)
    {
    }
}
