/*
 * A serializable bag of discharge playback and analysis settings with built-in defaults, exchanged
 * with the user preferences store by DischargeSettingClass. It has a public parameterless
 * constructor and public read/write properties, which is the shape both the Serializable attribute
 * and XmlSerializer can work with. Values are stored exactly as set. Nothing normalizes them or
 * checks them against each other.
 */
using System;
using System.Xml.Serialization;

namespace BLayer.Misc
{
    [Serializable]
    public class SerializedUserDataSettings
    {
        private Int32 _Hours = 0;
        private Int32 _minutes = 0;
        /// <summary>
        /// The default interval is 0 hours, 0 minutes and 10 seconds. The three parts are
        /// independent, so a Seconds value of 75 stays 75 and is not carried into Minutes.
        /// </summary>
        private Int32 _Seconds = 10;
        private float _OV_Deviation = 0.50f;
        private float _GraphSettingsMinVolts = 0.00f;
        /// <summary>
        /// Both graph limits start at 0. The setters do not check that the maximum is above the
        /// minimum.
        /// </summary>
        private float _GraphSettingsMaxVolts = 0.00f;
        private float _AnalysisLowOvThreshold = 0.00f;
        private float _AnalysisLowCellThreshold = 0.00f;
        /// <summary>
        /// Starts at 0. DischargeSettingClass.ToString prints this value followed by a percent
        /// sign.
        /// </summary>
        private float _PlaybackSpeed = 0.00f;

        /// <summary>
        /// The defaults are preset thresholds for analysis, automatic graph scaling and time-based
        /// playback intervals.
        /// </summary>
        private EnumAnalysis _Analysis = EnumAnalysis.UsePresetThresholds;
        private EnumGraphSettings _GraphSettings = EnumGraphSettings.Auto;
        private EnumPlaybackIntervalType _PlaybackInterval = EnumPlaybackIntervalType.Time;

        /// <summary>
        /// Sets nothing, so a new object carries exactly the field initializers above.
        /// </summary>
        public SerializedUserDataSettings()
        {
        }

        #region Properties

        public Int32 Hours
        {
            get { return _Hours; }
            set { _Hours = value; }
        }

        public Int32 Minutes
        {
            get { return _minutes; }
            set { _minutes = value; }
        }

        public Int32 Seconds
        {
            get { return _Seconds; }
            set { _Seconds = value; }
        }

        public float OV_Deviation
        {
            get { return _OV_Deviation; }
            set { _OV_Deviation = value; }
        }

        public float GraphSettingsMinVolts
        {
            get { return this._GraphSettingsMinVolts; }
            set { this._GraphSettingsMinVolts = value; }
        }

        public float GraphSettingsMaxVolts
        {
            get { return this._GraphSettingsMaxVolts; }
            set { this._GraphSettingsMaxVolts = value; }
        }

        public float AnalysisLowOvThreshold
        {
            get { return this._AnalysisLowOvThreshold; }
            set { this._AnalysisLowOvThreshold = value; }
        }

        public float AnalysisLowCellThreshold
        {
            get { return this._AnalysisLowCellThreshold; }
            set { this._AnalysisLowCellThreshold = value; }
        }

        public float PlaybackSpeed
        {
            get { return this._PlaybackSpeed; }
            set { this._PlaybackSpeed = value; }
        }

        public EnumAnalysis Analysis
        {
            get { return this._Analysis; }
            set { this._Analysis = value; }
        }

        public EnumGraphSettings GraphSettings
        {
            get { return this._GraphSettings; }
            set { this._GraphSettings = value; }
        }

        public EnumPlaybackIntervalType PlaybackInterval
        {
            get { return this._PlaybackInterval; }
            set { this._PlaybackInterval = value; }
        }

        #endregion

    }
}
