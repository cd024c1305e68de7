/*
 * Inspector data for one story dialog: its chapter, its path and its lines, plus a shown mark used
 * at run time.
 */
using UnityEngine;
using System;

[Serializable]
public class StroyDialog
{
    public int chapterI;
    public DialogPath dialogPath;
    public DialogDetails[] dialogList;
    /// <summary>
    /// Not serialized, so it starts false and StoryDialogMgr.SetInit clears it again.
    /// </summary>
    [NonSerialized]
    public bool beShow;
}
