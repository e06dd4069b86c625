// Stand-in for the outside waypoint system's splineMove, which moves an opponent along its path.
// threeplayer only disables and enables it; this one moves nothing.
namespace SWS
{
    public class splineMove : UnityEngine.MonoBehaviour
    {
    }
}
