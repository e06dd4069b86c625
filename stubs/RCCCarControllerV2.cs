// Stand-in for the outside vehicle controller that drives the player's cycle. threeplayer only
// disables and enables it; this one drives nothing.
public class RCCCarControllerV2 : UnityEngine.MonoBehaviour
{
}
