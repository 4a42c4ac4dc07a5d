using UnityEngine;

public class Bunker : MonoBehaviour
{
    public int bunkerLvl;

    /// <summary>
    /// One look per level.
    /// </summary>
    public Sprite[] levelSprites;

    public void ChangeImageSprites(int level)
    {
        GetComponent<SpriteRenderer>().sprite = levelSprites[level];
    }
}
