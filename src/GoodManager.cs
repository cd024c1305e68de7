using System.Collections.Generic;

/// <summary>
/// Registered goods by item id; registering an id again replaces the earlier good.
/// </summary>
public class GoodManager : Singleton<GoodManager>
{
    private Dictionary<int, BaseGood> goods = new Dictionary<int, BaseGood>();

    public void AddGood(BaseGood good)
    {
        goods[good.mItemId] = good;
    }

    /// <summary>
    /// Null when the id is not registered or its good is not a T.
    /// </summary>
    public T Get<T>(int id) where T : BaseGood
    {
        BaseGood good;
        goods.TryGetValue(id, out good);
        return good as T;
    }
}
