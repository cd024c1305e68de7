// Stand-in for the engine's standard-assets MotionBlur image effect on the camera: a component the camera code
// turns on and off with enabled. Nothing is drawn.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
