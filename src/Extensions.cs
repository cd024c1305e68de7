using UnityEngine;

public static class Extensions
{
    /// <summary>
    /// The T on the GameObject, added when it has none.
    /// </summary>
    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// The text after the last separator, or the whole string when there is none:
    /// "Effect/deadEffect" gives "deadEffect".
    /// </summary>
    public static string GetSubString(this string str, string separator)
    {
        int index = str.LastIndexOf(separator);
        return index < 0 ? str : str.Substring(index + separator.Length);
    }
}
