/// <summary>
/// Base of the goods kept by GoodManager, which finds them by mItemId.
/// </summary>
public abstract class BaseGood
{
    public int mItemId;
    public string IconName;
    public int mPrice;
    public GoodType type;
    public int mLevel;
    public int mMaxLevel;

    public BaseGood()
    {
    }

    public BaseGood(int itemId)
    {
        mItemId = itemId;
    }

    /// <summary>
    /// Counts are kept by the subclass; the base does nothing.
    /// </summary>
    public virtual void AddGood(int count)
    {
    }

    public virtual void UseGood(int count)
    {
    }
}
