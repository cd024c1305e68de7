/// <summary>
/// Loads the data of every xml class listed in XmlObjects.
/// </summary>
public class LoadXml : Singleton<LoadXml>
{
    public void LoadAllXml()
    {
        foreach (IReloadable reloadable in Singleton<XmlObjects>.mInstance.list)
        {
            reloadable.LoadData();
        }
    }
}
