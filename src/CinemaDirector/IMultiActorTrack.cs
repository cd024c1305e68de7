using UnityEngine;
using System.Collections.Generic;

namespace CinemaDirector
{
    /// <summary>
    /// Identifies a track as able to provide access to multiple actors.
    /// 将轨道标识为能够提供对多个参与者的访问。
    /// </summary>
    public interface IMultiActorTrack
    {
        /// <summary>
        /// List of all actors with access provided by the track.
        /// 轨道提供访问权限的所有演员列表。
        /// </summary>
        List<Transform> Actors { get; }
    }
}
