using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// Identifies a track as able to provide access to an actor.
    /// 将轨道标识为可以访问演员。
    /// </summary>
    public interface IActorTrack
    {
        /// <summary>
        /// The actor associated with the track.
        /// 与Track关联的actor。
        /// </summary>
        Transform Actor { get; }
    }
}
