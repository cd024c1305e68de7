// Stand-in for the cutscene plug-in's (Cinema Director's) event arguments and revert record: the types its
// delegates and IRevertable name. They carry nothing here.
using System;

namespace CinemaDirector
{
    public class CutsceneEventArgs : EventArgs
    {
    }

    public class ShotEventArgs : EventArgs
    {
    }

    public class RevertInfo
    {
    }
}
