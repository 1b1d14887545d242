/*
 * Defines the reading-type enum that DeviceReadingValidationRule uses, and the contract for the
 * SAM validation page. Besides identity text and hardware status, the page carries a device value,
 * a user value and an Enum_ValidationResult for each of five float readings and for frequency.
 */
using System;
using System.Collections.Generic;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Values count up from enNone = 0, so enCellVoltage is 6 and enAllBAMReadings is 11. A
    /// default-initialised field of this type is enNone.
    /// </summary>
    public enum ReadingValidationTypeEnum
    {
        enNone,
        /// <summary>
        /// enStringCurrent through enAmbientTemp2 match, in order, the five float readings that
        /// have device, user and result properties in IStartup_ValidateSAMView below.
        /// </summary>
        enStringCurrent,
        enRippleCurrent,
        enFloatCurrent,
        enAmbientTemp1,
        enAmbientTemp2,
        enCellVoltage,//used for batteries
        enCellTemp,//used for batteries
        enITVoltage,//used for batteries
        enICVoltage,//used for batteries
        enAllSAMReadings,
        enAllBAMReadings,
    }

    public interface IStartup_ValidateSAMView : IView
    {
        #region METHODS

        void InitializeView();
        void CleanupView();

        void SetPopulateImageListCallback(fnPopulateImageListCallback callback);

        /// <summary>
        /// Overloads the parameterless IView.UpdateView, so an implementer supplies both forms.
        /// </summary>
        void UpdateView(bool includeUserInputFields);

        #endregion METHODS

        #region PROPERTIES

        /// <summary>
        /// This property is read-only, so callers can query it but only the implementing view sets
        /// its value.
        /// </summary>
        bool AllFieldsAreInactive
        {
            get;
        }

        string ModelNumber
        {
            get;
            set;
        }

        string SerialNumber
        {
            get;
            set;
        }

        string BootFirmwareVersion
        {
            get;
            set;
        }

        string FlashFirmwareVersion
        {
            get;
            set;
        }
        string AddressID
        {
            get;
            set;
        }

        string HardwareRevision
        {
            get;
            set;
        }

        string TagID
        {
            get;
            set;
        }
        bool IsVirtualNode
        {
            get;
            set;
        }

        List<CHardwareStatusItem> HardwareStatus
        {
            get;
            set;
        }

        float StringCurrentFromDevice
        {
            get;
            set;
        }

        float StringCurrentUser
        {
            get;
            set;
        }

        Enum_ValidationResult StringCurrentResult
        {
            get;
            set;
        }

        float RippleCurrentFromDevice
        {
            get;
            set;
        }

        float RippleCurrentUser
        {
            get;
            set;
        }

        Enum_ValidationResult RippleCurrentResult
        {
            get;
            set;
        }

        float FloatCurrentFromDevice
        {
            get;
            set;
        }

        float FloatCurrentUser
        {
            get;
            set;
        }

        Enum_ValidationResult FloatCurrentResult
        {
            get;
            set;
        }

        float AmbientTemperature1FromDevice
        {
            get;
            set;
        }

        float AmbientTemperature1User
        {
            get;
            set;
        }

        Enum_ValidationResult AmbientTemperature1Result
        {
            get;
            set;
        }

        float AmbientTemperature2FromDevice
        {
            get;
            set;
        }

        float AmbientTemperature2User
        {
            get;
            set;
        }

        Enum_ValidationResult AmbientTemperature2Result
        {
            get;
            set;
        }

        /// <summary>
        /// Frequency is held as int indexes rather than floats like the readings above, and none of
        /// the apply events below is named for it.
        /// </summary>
        int FrequencyIndexFromDevice
        {
            get;
            set;
        }

        int FrequencyIndexUser
        {
            get;
            set;
        }

        Enum_ValidationResult FrequencyResult
        {
            get;
            set;
        }

        #endregion PROPERTIES

        #region EVENTS
        /// <summary>
        /// There is one event per float reading, in the same order as the properties. Each event
        /// carries only EventArgs, so any value must be read back from the view's properties.
        /// </summary>
        event EventHandler OnStringCurrentUserApply;
        event EventHandler OnRippleCurrentUserApply;
        event EventHandler OnFloatCurrentUserApply;
        event EventHandler OnAmbientTemperature1UserApply;
        event EventHandler OnAmbientTemperature2UserApply;
        #endregion EVENTS
    }
}
