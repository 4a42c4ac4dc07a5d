using UnityEngine;

public class Smith : MonoBehaviour
{
    public int smithLevel;

    /// <summary>
    /// One look per level.
    /// </summary>
    public Sprite[] levelSprites;

    public void ChangeImageSprites(int level)
    {
        GetComponent<SpriteRenderer>().sprite = levelSprites[level];
    }
}
