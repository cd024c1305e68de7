namespace CinemaDirector
{
    /// <summary>
    /// Used to dictate the type of track or an item should be created
    /// 用于指示应该创建的轨迹或项目的类型
    /// </summary>
    public enum TimelineTrackGenre
    {
        /// <summary>
        /// GlobalTrack is pinned at 0 and ShotTrack is 4.
        /// </summary>
        GlobalTrack = 0,
        ActorTrack,
        MultiActorTrack,
        CharacterTrack,
        ShotTrack
    }
}
