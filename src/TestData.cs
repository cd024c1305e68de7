/// <summary>
/// Plain set of fields for one item row, stored by itemId in TestXml's dictionary and read by
/// TestGood.
/// </summary>
public class TestData
{
    public int itemId;
    public string name;
    public int count;
    public int level;
    public int maxLevel;
    public int mainType;
    public int subType;
    public int price;
    public int overlayNum;
    public string description;
    public float effect;
    public string icon;
}
