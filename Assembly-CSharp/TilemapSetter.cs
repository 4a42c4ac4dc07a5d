/*
 * Exposes a serialized Tilemap through a static Instance, which Awake sets by searching the scene
 * for a TilemapSetter.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class TilemapSetter : MonoBehaviour
{
    [SerializeField] private Tilemap _tilemap;
    public Tilemap Tilemap => _tilemap;

    public static TilemapSetter Instance { get; private set; }

    private void SetInstance()
    {
        //There should only be one in scene
        Instance = FindObjectOfType<TilemapSetter>();
    }

    private void Awake()
    {
        SetInstance();
    }
}
