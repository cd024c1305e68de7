namespace CinemaDirector
{
    /// <summary>
    /// Block of code to run when an Event is triggered.
    /// 触发事件时要运行的代码块。
    /// </summary>
    /// <param name="sender">The object that triggered the event.触发事件的对象。</param>
    /// <param name="e">Arguments associated with the event.与事件相关的论点。</param>
    public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);
}
