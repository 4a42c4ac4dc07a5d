// Stand-in for UnityEngine.Canvas: a plain component; nothing is rendered.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }
}
