using UnityEngine;

/// <summary>
/// A number drawn with sprites (the chapter number of a ChapterItem).
/// </summary>
public class SpriteNumber : MonoBehaviour
{
}
