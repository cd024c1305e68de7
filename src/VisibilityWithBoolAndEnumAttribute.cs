using UnityEngine;

/// <summary>
/// Inspector hint: the field is shown only when both the bool condition and the enum condition
/// hold, each read as in VisibilityWithBool and VisibilityWithEnum. Only an editor drawer reads it.
/// </summary>
public class VisibilityWithBoolAndEnumAttribute : PropertyAttribute
{
    public string boolField;
    public bool showIfTrue;
    public string enumField;
    public bool show;
    public int[] values;

    public VisibilityWithBoolAndEnumAttribute(string boolField, bool showIfTrue, string enumField, bool show, params int[] values)
    {
        this.boolField = boolField;
        this.showIfTrue = showIfTrue;
        this.enumField = enumField;
        this.show = show;
        this.values = values;
    }
}
