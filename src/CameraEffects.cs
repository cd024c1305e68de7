using System;

/// <summary>
/// One entry of CameraManager.CameraEffectSet, set up in the inspector.
/// </summary>
[Serializable]
public class CameraEffects
{
}
