/*
 * Holds a user's discharge-view choices as a plain data object. These cover how playback steps (by
 * time or by OV deviation), how the graph is scaled (automatic or a manual min/max), and whether
 * analysis uses presets or overrides them with its own thresholds. Each choice is an enum stored
 * next to the numbers that go with it. Properties read and write the backing fields directly, with
 * no checks on ranges, on min being below max, or on which numbers matter for the chosen mode.
 */
using System;
using System.Windows.Forms;

using BLayer.Misc;
using Gigasoft.ProEssentials.Enums;

namespace NewMiniBatteryExplorer.Controls.Views
{
    #region enums
    public class CDischargeSettings
    {
        /// <summary>
        /// Each enum starts at 0, so a new instance defaults to enTime, enAuto and enUsePreset.
        /// </summary>
        public enum Enum_PlaybackInterval { enTime = 0,
                                       enOVDeviation };
        public enum Enum_GraphScaling { enAuto = 0,
                                        enManual };
        public enum Enum_Analysis { enUsePreset = 0,
                                    enOverridePreset };

        private Enum_PlaybackInterval m_playbackIntervalSelection;
        /// <summary>
        /// A new instance starts with TimeSpan.Zero here and 0f in every float field until the
        /// properties are set.
        /// </summary>
        private TimeSpan m_playbackIntervalTime;
        private float m_playbackIntervalOVDeviation;

        private Enum_GraphScaling m_graphScalingSelection;
        /// <summary>
        /// Min and max are stored exactly as given, so a caller can set min above max.
        /// </summary>
        private float m_graphScalingMin;
        private float m_graphScalingMax;

        private Enum_Analysis m_analysisSelection;
        /// <summary>
        /// The two thresholds are plain floats with no unit or range enforced here.
        /// </summary>
        private float m_analysisLowCellThreshold;
        private float m_analysisLowOVThreshold;

        public Enum_PlaybackInterval playbackIntervalSelection { get => m_playbackIntervalSelection; set => m_playbackIntervalSelection = value; }
        public TimeSpan playbackIntervalTime { get => m_playbackIntervalTime; set => m_playbackIntervalTime = value; }
        public float playbackIntervalOVDeviation { get => m_playbackIntervalOVDeviation; set => m_playbackIntervalOVDeviation = value; }

        public Enum_GraphScaling graphScalingSelection { get => m_graphScalingSelection; set => m_graphScalingSelection = value; }
        public float graphScalingMin { get => m_graphScalingMin; set => m_graphScalingMin = value; }
        public float graphScalingMax { get => m_graphScalingMax; set => m_graphScalingMax = value; }

        public Enum_Analysis analysisSelection { get => m_analysisSelection; set => m_analysisSelection = value; }
        public float analysisLowCellThreshold { get => m_analysisLowCellThreshold; set => m_analysisLowCellThreshold = value; }
        public float analysisLowOVThreshold { get => m_analysisLowOVThreshold; set => m_analysisLowOVThreshold = value; }
    }


    #endregion
}
