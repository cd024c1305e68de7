namespace CinemaDirector
{
    /// <summary>
    /// Identifies the type of PropertyInfo for specific functions that require non-string identifiers
    /// 标识特定功能所需的非字符串标识符的PropertyInfo类型
    /// </summary>
    public enum PropertyTypeInfo
    {
        /// <summary>
        /// Members are in alphabetical order, so None sits at 5 rather than 0.
        /// </summary>
        Color = 0,
        Double,
        Float,
        Int,
        Long,
        None,
        Quaternion,
        Vector2,
        Vector3,
        Vector4
    }
}
