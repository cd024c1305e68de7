/*
 * Item built on BaseGood that takes its fixed data from TestXml by id. The constructor caches the
 * TestData row. Most getters forward the row's fields, and when the row is null they log a debug
 * message and return -1 or null. The count is kept on the object itself. Register adds the item to
 * GoodManager, where TestUI later fetches it by id, and UseGood only logs the name.
 */
using DG.Tweening;
public class TestGood : BaseGood
{
    private string name;

    //剑的数量
    private int count;
    private int mainType;

    private int subType;
    private int price;
    private int overlayNum;

    private string description;
    private float effect;
    private string icon;

    private TestData swordData;

    /// <summary>
    /// 构造方法。
    /// </summary>
    /// <param name="itemId">Item identifier.</param>
    public TestGood(int itemId) : base(itemId)
    {
        // The dictionary indexer throws if itemId has no row, so TestXml must be filled before any
        // item is constructed.
        swordData = TestXml.mInstance.mDicSwords[itemId];
    }

    /// <summary>
    /// 获取剑的名字
    /// </summary>
    /// <value>names</value>
    public string mName
    {
        get
        {
            return swordData.name;
        }
    }

    /// <summary>
    /// 获取剑的数量
    /// </summary>
    /// <value></value>
    public int mCount
    {
        get
        {
            // The count lives on this object and not in the shared row; TestData's count field is
            // never read.
            return count;
        }
        set
        {
            count = value;
        }
    }

    /// <summary>
    /// 主种类
    /// </summary>
    /// <value></value>
    public int mMainType
    {
        get
        {
            if (swordData != null)
            {
                return swordData.mainType;
            }
            else
            {
                DebugUtil.Debug("itemData is null", true);
                // A return of -1 marks a missing row.
                return -1;
            }
        }
        // The setter is empty, so assigned values are discarded and the getter keeps reading the
        // row.
        set
        {

        }
    }

    /// <summary>
    /// 子种类
    /// </summary>
    /// <value></value>
    public int mSubType
    {
        get
        {
            if (swordData != null)
            {
                return swordData.subType;
            }
            else
            {
                DebugUtil.Debug("itemData is null", true);
                return -1;
            }
        }
    }

    /// <summary>
    /// 价钱
    /// </summary>
    /// <value></value>
    public int mPrice
    {
        get
        {
            if (swordData != null)
            {
                return swordData.price;
            }
            else
            {
                DebugUtil.Debug("itemData is null", true);
                return -1;
            }
        }
    }

    /// <summary>
    /// 叠加数量
    /// </summary>
    /// <value></value>
    public int mOverlayNum
    {
        get
        {
            if (swordData != null)
            {
                return swordData.overlayNum;
            }
            else
            {
                DebugUtil.Debug("itemData is null", true);
                return -1;
            }
        }
    }

    /// <summary>
    /// 描述
    /// </summary>
    /// <value></value>
    public string mDescription
    {
        get
        {
            if (swordData != null)
            {
                return swordData.description;
            }
            else
            {
                DebugUtil.Debug("itemData is null", true);
                return null;
            }
        }
    }

    public float mEffect
    {
        get
        {
            if (swordData != null)
            {
                return swordData.effect;
            }
            else
            {
                DebugUtil.Debug("itemData is null", true);
                return -1f;
            }
        }
    }

    /// <summary>
    /// 获取图标的名字
    /// </summary>
    /// <value></value>
    public string mIcon
    {
        get
        {
            if (swordData != null)
            {
                return swordData.icon;
            }
            else
            {
                DebugUtil.Debug("itemData is null", true);
                return null;
            }
        }
    }

    /// <summary>
    /// 把道具放进GoodManager
    /// </summary>
    public void Register()
    {
        // Adds this object to the GoodManager singleton, from which TestUI.SetShow retrieves it by
        // id.
        Singleton<GoodManager>.mInstance.AddGood(this);
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="count">选择数量</param>
    public override void UseGood(int count)
    {
        // The count argument is not used; this only logs the name.
        DebugUtil.Debug(mName,true);

    }

    public override void AddGood(int count)
    {
        // Hands the count straight to BaseGood.
        base.AddGood(count);
    }
}
