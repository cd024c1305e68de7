using System.Collections.Generic;

/// <summary>
/// 全局数据类
/// </summary>
public class XmlObjects : Singleton<XmlObjects>
{
    /// <summary>
    /// 全局静态的单例对象列表。游戏ui界面打开时需要重新加载。
    /// </summary>
    public List<IReloadable> list;

    /// <summary>
    /// 构造方法。在类第一次被访问时被调用，将所有通过IReloadable接口的静态列表添加到list。
    /// </summary>
    public XmlObjects()
    {
        // Every IReloadable that needs reloading goes in this list; TestXml is the only entry.
        list = new List<IReloadable>()
        {
            TestXml.mInstance,
        };
    }
}
