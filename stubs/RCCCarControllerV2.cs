// Stand-in for the car asset's vehicle controller: nothing of its own, src only enables and disables it.
public class RCCCarControllerV2 : UnityEngine.MonoBehaviour
{
}
