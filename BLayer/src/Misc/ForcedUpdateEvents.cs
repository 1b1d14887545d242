/*
 * Event arguments naming which group of discharge settings changed, raised through
 * DischargeSettingClass.FireForceUpdate. The enum is nested inside this class, so callers refer to
 * it as ForcedUpdateEvents.EnumUpdateType.
 */
using System;

namespace BLayer.Misc
{
    public class ForcedUpdateEvents : EventArgs
    {
        /// <summary>
        /// The None initializer is always overwritten, because the only constructor assigns the
        /// value it is given.
        /// </summary>
        private EnumUpdateType _UpdateEventType = EnumUpdateType.None;

        #region Constructor

        public ForcedUpdateEvents(EnumUpdateType UpdateType)
        {
            this._UpdateEventType = UpdateType;
        }

        #endregion
        #region Properties

        public EnumUpdateType UpdateEventType
        {
            get { return this._UpdateEventType; }
            set { this._UpdateEventType = value; }
        }

        #endregion

        #region Enumerations

        public enum EnumUpdateType
        {
            None,
            TimeSettingsChanged,
            PlaybackInterval_Time,
            PlaybackInterval_OV_Deviation,
            GraphSettingsMinMax_Manual,
            GraphSettingsMinMax_Auto,
            GraphSettingsMinMax,
            Analysis_UsePreset,
            Analysis_UseOverride,
            PlaybackInterval,
            ApplyAllSettings,
        }

        #endregion
    }
}
