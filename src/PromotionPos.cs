/// <summary>
/// NONE is 0, and the two Chinese-named positions follow as 1 and 2.
/// </summary>
public enum PromotionPos
{
    NONE,
    胜利界面,
    关卡选择界面,

}
