/*
 * Serializable choice of stepping history playback by time or by overall voltage deviation.
 */
using System;

namespace BLayer.Misc
{
    [Serializable()]
    public enum EnumPlaybackIntervalType
    {
        Time,
        OverallVoltsDeviation
    }
}
