public enum GameState
{
    /// <summary>
    /// Values are explicit, so reordering members does not change them.
    /// </summary>
    Logic = 0,
    ChooseRole = 1,//选角色
    Pause = 2,//暂停
    GameRun = 3,//开始
    Loading = 4,//过场
    Win = 5,//胜利
    Failed = 6,  //失败
}
