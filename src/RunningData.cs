/*
 * Enums for camera effects, camera shake direction and audio kind; listed values run from zero.
 */
using UnityEngine;

public enum CameraEffect
{
    CameraShake = 0,
    CameraLoose = 1,
    CameraBlack = 2,
    CameraVisual = 3,
}

public enum CameraShakeType
{
    DepthShark = 0,
    HorizontalShark = 1,
    VerticalShark = 2,
}

public enum AudioType
{
    None,
    Effect,
    Speak,
}
