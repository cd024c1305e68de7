using UnityEngine;

/// <summary>
/// There are twenty clips with values 0 to 19, and the number in each name equals its integer
/// value. Append new clips at the end so names and values stay aligned.
/// </summary>
public enum PlayerHitAudioClip
{

    /// <summary>
    /// 自定义音效0 在Randommer中，[3，5]
    /// </summary>
    PlayerHitAudioClip0,

    /// <summary>
    /// 自定义音效1
    /// </summary>
    PlayerHitAudioClip1,

    /// <summary>
    /// 自定义音效2
    /// </summary>
    PlayerHitAudioClip2,

    /// <summary>
    /// 自定义音效3
    /// </summary>
    PlayerHitAudioClip3,

    /// <summary>
    /// 自定义音效4
    /// </summary>
    PlayerHitAudioClip4,

    /// <summary>
    /// 自定义音效5
    /// </summary>
    PlayerHitAudioClip5,

    /// <summary>
    /// 自定义音效6
    /// </summary>
    PlayerHitAudioClip6,

    /// <summary>
    /// 自定义音效7
    /// </summary>
    PlayerHitAudioClip7,

    /// <summary>
    /// 自定义音效8
    /// </summary>
    PlayerHitAudioClip8,

    /// <summary>
    /// 自定义音效9
    /// </summary>
    PlayerHitAudioClip9,

    /// <summary>
    /// 自定义音效10
    /// </summary>
    PlayerHitAudioClip10,

    /// <summary>
    /// 自定义音效11
    /// </summary>
    PlayerHitAudioClip11,

    /// <summary>
    /// 自定义音效12
    /// </summary>
    PlayerHitAudioClip12,

    /// <summary>
    /// 自定义音效13
    /// </summary>
    PlayerHitAudioClip13,

    /// <summary>
    /// 自定义音效14
    /// </summary>
    PlayerHitAudioClip14,

    /// <summary>
    /// 自定义音效15
    /// </summary>
    PlayerHitAudioClip15,

    /// <summary>
    /// 自定义音效16
    /// </summary>
    PlayerHitAudioClip16,

    /// <summary>
    /// 自定义音效17
    /// </summary>
    PlayerHitAudioClip17,

    /// <summary>
    /// 自定义音效18
    /// </summary>
    PlayerHitAudioClip18,

    /// <summary>
    /// 自定义音效19
    /// </summary>
    PlayerHitAudioClip19,
}
