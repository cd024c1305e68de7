// Stand-ins for the namespaces of plug-ins the scripts import but use nothing from (object pooling, a resource
// loader, a UI helper, a state machine, a JSON reader, particle effects, utilities), so that their using directives
// compile. A namespace reaches another assembly only through a type in it, so each holds one internal, empty class.

// Object pooling plug-in; pooling is done by the game's own Pool and ResourcePool.
namespace PathologicalGames
{
    internal static class EmptyNamespace
    {
    }
}

// Resource loader; the game's ResourcePool is global.
namespace ResoureceLoad
{
    internal static class EmptyNamespace
    {
    }
}

// UI helper.
namespace HT
{
    internal static class EmptyNamespace
    {
    }
}

// State machine plug-in; the game's own StateMachine<T> is global.
namespace MonsterLove.StateMachine
{
    internal static class EmptyNamespace
    {
    }
}

// JSON reader; JSON is read through GMGSDK.__Json.
namespace SimpleJSON
{
    internal static class EmptyNamespace
    {
    }
}

// Particle effects.
namespace GemParticle
{
    internal static class EmptyNamespace
    {
    }
}

// Utilities.
namespace GameUtil
{
    internal static class EmptyNamespace
    {
    }
}
