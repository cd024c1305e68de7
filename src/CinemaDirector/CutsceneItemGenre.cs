namespace CinemaDirector
{
    /// <summary>
    /// Used to dictate the type of track or an item should be created
    /// 用于指示应该创建的轨迹或项目的类型
    /// </summary>
    public enum CutsceneItemGenre
    {
        /// <summary>
        /// ActorItem is pinned at 0, and the rest count up to ComponentItem at 8.
        /// </summary>
        ActorItem = 0,
        AudioClipItem,
        CameraShot,
        CurveClipItem,
        GlobalItem,
        MecanimItem,
        MultiActorCurveClipItem,
        TransformItem,
        ComponentItem
    }
}
