// Stand-in for the engine's Sprite: a blank asset (the art is missing); scripts only pass it around.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
