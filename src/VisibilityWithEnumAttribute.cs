using UnityEngine;

/// <summary>
/// Inspector hint: with show true the field is shown only while the named enum field has one of
/// values; with show false it is hidden then. Only an editor drawer reads it.
/// </summary>
public class VisibilityWithEnumAttribute : PropertyAttribute
{
    public string enumField;
    public bool show;
    public int[] values;

    public VisibilityWithEnumAttribute(string enumField, bool show, params int[] values)
    {
        this.enumField = enumField;
        this.show = show;
        this.values = values;
    }
}
