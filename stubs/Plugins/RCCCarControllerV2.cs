// Stand-in for the vehicle-physics asset's car controller: its physics is not rebuilt here, only the
// steering flags the game sets.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool useAccelerometerForSteer;
    public bool steeringWheelControl;
}
