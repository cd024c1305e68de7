// Engine stand-in: the engine's plain enums used by the scripts (KeyCode, TouchPhase, Space, RuntimePlatform), engine values kept.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Alpha1 = 49,
        A = 97,
        D = 100,
        J = 106,
        L = 108,
        P = 112,
        T = 116,
        W = 119,
        Y = 121,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Home = 278
    }

    public enum TouchPhase
    {
        Ended = 3
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13
    }
}
