/*
 * Plot movement kinds: run, walk, roll loop and two climbs.
 */
using UnityEngine;
public enum PlotMoveType
{
    PlotRun,
    PlotWalk,
    PlotRollLoop,
    PlotClimbH,
    PlotClimbL
}
