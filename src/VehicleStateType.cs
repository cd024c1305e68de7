using UnityEngine;

public enum VehicleStateType
{
    /// <summary>
    /// Start is 0 and ComeIn is last at 3.
    /// </summary>
    Start, 
    Idle, 
    Run,
    /// <summary>
    /// 来场
    /// </summary>
    ComeIn
}
