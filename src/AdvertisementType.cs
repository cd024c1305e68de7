/// <summary>
/// Screen-ad positions passed to DataManager.OpenScreenAdvertisement. The other screens pass their
/// position as a number: 0 home key, 1 main menu, 2 pause, 3 hero selection.
/// </summary>
public enum AdvertisementType
{
    /// <summary>
    /// Chapter selection screen.
    /// </summary>
    ChapterOpen = 4
}
