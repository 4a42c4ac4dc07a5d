// Stand-in for UnityEngine.Tilemaps.Tilemap: a blank placeholder component.
namespace UnityEngine.Tilemaps
{
    public sealed class Tilemap : Behaviour
    {
    }
}
