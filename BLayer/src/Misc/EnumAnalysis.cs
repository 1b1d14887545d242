/*
 * Serializable choice between using preset thresholds and overriding them in analysis.
 */
using System;

namespace BLayer.Misc
{
    [Serializable()]
    public enum EnumAnalysis
    {
        UsePresetThresholds,
        OverridePresets
    }
}
