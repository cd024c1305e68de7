using UnityEngine;

/// <summary>
/// Inspector hint: the field is shown only while the named bool field equals showIfTrue. Only an
/// editor drawer reads it; at run time it changes nothing.
/// </summary>
public class VisibilityWithBoolAttribute : PropertyAttribute
{
    public string boolField;
    public bool showIfTrue;

    public VisibilityWithBoolAttribute(string boolField, bool showIfTrue = true)
    {
        this.boolField = boolField;
        this.showIfTrue = showIfTrue;
    }
}
