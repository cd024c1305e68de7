/*
 * Groups a transform and image references that Unity can serialize together.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class ChapterConfig
{
    public UnityEngine.Transform self;
    public Image isPass;
    public UnityEngine.UI.Image[] stars;
}
