using System;

/// <summary>
/// Close-up camera settings of a level, passed to CameraManager.SetCameraNear.
/// </summary>
[Serializable]
public class CameraProperty
{
    public float distance;
    public float height;
    public float width;
    public float speed;
    public float timeScale;
    public float waitTm;
}
