namespace CinemaDirector
{
    /// <summary>
    /// Declares how the Cutscene should be started.
    /// 声明应如何启动Cut播放。
    /// </summary>
    public enum StartMethod
    {
        /// <summary>
        /// OnStart is 0, so it is the default value of an unset field.
        /// </summary>
        OnStart = 0,//当游戏对象启动时。
        OnTrigger,//通过触发器。
        None//根本没有。
    }
}
