using PelnoRen;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class Strings_Configuration
        {
            #region Data point properties
            /// <summary>
            /// The string data points by the names the readers, writers and COV parsing use. Each
            /// returns the static data point info that Initialize fills; a setter replaces it for
            /// every caller.
            /// </summary>
            public static CDataPointInfo OverallVoltage
            {
                get { return m_String__val_bstg_ep_overallVoltage; }
                set { m_String__val_bstg_ep_overallVoltage = value; }
            }

            public static CDataPointInfo StringCurrent
            {
                get { return m_String__val_bstg_ec_stringCurrent; }
                set { m_String__val_bstg_ec_stringCurrent = value; }
            }

            public static CDataPointInfo FloatCurrent
            {
                get { return m_String__val_bstg_ec_floatCurrent; }
                set { m_String__val_bstg_ec_floatCurrent = value; }
            }

            public static CDataPointInfo RippleCurrent
            {
                get { return m_String__val_bstg_ec_rippleCurrent; }
                set { m_String__val_bstg_ec_rippleCurrent = value; }
            }

            public static CDataPointInfo AmbientTemperature
            {
                get { return m_String__val_bstg_tmp_ambientTemperature; }
                set { m_String__val_bstg_tmp_ambientTemperature = value; }
            }

            public static CDataPointInfo LowOverallVoltage
            {
                get { return m_String__evt_bstg_lowOverallVoltage; }
                set { m_String__evt_bstg_lowOverallVoltage = value; }
            }

            public static CDataPointInfo HighOverallVoltage
            {
                get { return m_String__evt_bstg_highOverallVoltage; }
                set { m_String__evt_bstg_highOverallVoltage = value; }
            }

            public static CDataPointInfo HighStringCurrent
            {
                get { return m_String__evt_bstg_highStringCurrent; }
                set { m_String__evt_bstg_highStringCurrent = value; }
            }

            public static CDataPointInfo LowFloatCurrent
            {
                get { return m_String__evt_bstg_lowFloatCurrent; }
                set { m_String__evt_bstg_lowFloatCurrent = value; }
            }

            public static CDataPointInfo HighFloatCurrent
            {
                get { return m_String__evt_bstg_highFloatCurrent; }
                set { m_String__evt_bstg_highFloatCurrent = value; }
            }

            public static CDataPointInfo HighRippleCurrent
            {
                get { return m_String__evt_bstg_highRippleCurrent; }
                set { m_String__evt_bstg_highRippleCurrent = value; }
            }

            public static CDataPointInfo LowAmbientTemperature
            {
                get { return m_String__evt_bstg_lowAmbientTemperature; }
                set { m_String__evt_bstg_lowAmbientTemperature = value; }
            }

            public static CDataPointInfo HighAmbientTemperature
            {
                get { return m_String__evt_bstg_highAmbientTemperature; }
                set { m_String__evt_bstg_highAmbientTemperature = value; }
            }

            public static CDataPointInfo LowAmbientTemperature2
            {
                get { return m_String__evt_bstg_lowAmbientTemperature2; }
                set { m_String__evt_bstg_lowAmbientTemperature2 = value; }
            }

            public static CDataPointInfo HighAmbientTemperature2
            {
                get { return m_String__evt_bstg_highAmbientTemperature2; }
                set { m_String__evt_bstg_highAmbientTemperature2 = value; }
            }

            public static CDataPointInfo DischargeDetected
            {
                get { return m_String__evt_bstg_dischargeDetected; }
                set { m_String__evt_bstg_dischargeDetected = value; }
            }

            public static CDataPointInfo DischargeLowOverallVoltage
            {
                get { return m_String__evt_bstg_dischargeLowOverallVoltage; }
                set { m_String__evt_bstg_dischargeLowOverallVoltage = value; }
            }

            public static CDataPointInfo DischargeMaxTime
            {
                get { return m_String__evt_bstg_dischargeMaxTimeExceeded; }
                set { m_String__evt_bstg_dischargeMaxTimeExceeded = value; }
            }

            public static CDataPointInfo DischargeHighStringCurrent
            {
                get { return m_String__evt_bstg_DischargeHighStringCurrent; }
                set { m_String__evt_bstg_DischargeHighStringCurrent = value; }
            }

            public static CDataPointInfo MaxCellToCellTemperatureDeviationExceeded
            {
                get { return m_String__evt_bstg_maxCellToCellTemperatureDeviationExceeded; }
                set { m_String__evt_bstg_maxCellToCellTemperatureDeviationExceeded = value; }
            }

            public static CDataPointInfo MaxCellToAmbientTemperatureDeviationExceeded
            {
                get { return m_String__evt_bstg_maxCellToAmbientTemperatureDeviationExceeded; }
                set { m_String__evt_bstg_maxCellToAmbientTemperatureDeviationExceeded = value; }
            }

            public static CDataPointInfo ThermalRunawayDetected
            {
                get { return m_String__evt_bstg_ThermalRunawayDetected; }
                set { m_String__evt_bstg_ThermalRunawayDetected = value; }
            }

            public static CDataPointInfo thCellToAmbientTemperature
            {
                get { return m_String__evt_bstg_btrm_cellToAmbientTemperature; }
                set { m_String__evt_bstg_btrm_cellToAmbientTemperature = value; }
            }

            public static CDataPointInfo thCellToCellTemperature
            {
                get { return m_String__evt_bstg_btrm_cellToCellTemperature; }
                set { m_String__evt_bstg_btrm_cellToCellTemperature = value; }
            }

            public static CDataPointInfo thChargerCurrentLevel1
            {
                get { return m_String__evt_bstg_btrm_chargerCurrentLevel1; }
                set { m_String__evt_bstg_btrm_chargerCurrentLevel1 = value; }
            }

            public static CDataPointInfo thChargerCurrentLevel2
            {
                get { return m_String__evt_bstg_btrm_chargerCurrentLevel2; }
                set { m_String__evt_bstg_btrm_chargerCurrentLevel2 = value; }
            }

            public static CDataPointInfo EqualizeMode
            {
                get { return m_String__evt_bstg_equalizeMode; }
                set { m_String__evt_bstg_equalizeMode = value; }
            }

            public static CDataPointInfo OfflineMode
            {
                get { return m_String__evt_bstg_offlineMode; }
                set { m_String__evt_bstg_offlineMode = value; }
            }

            public static CDataPointInfo ResistanceTestControl
            {
                get { return m_String__st_bstg_resistanceTestControl; }
                set { m_String__st_bstg_resistanceTestControl = value; }
            }

            public static CDataPointInfo StateOfString__st_bstg_operatingMode
            {
                get { return m_StateOfString__st_bstg_operatingMode; }
                set { m_StateOfString__st_bstg_operatingMode = value; }
            }

            public static CDataPointInfo StateOfString__stringTimeToGo
            {
                get { return m_StateOfString__val_bstg_tm_stringTimeToGo; }
                set { m_StateOfString__val_bstg_tm_stringTimeToGo = value; }
            }

            public static CDataPointInfo StateOfString__ampHoursRemainingOnString
            {
                get { return m_StateOfString__val_bstg_ampHoursRemainingOnString; }
                set { m_StateOfString__val_bstg_ampHoursRemainingOnString = value; }
            }

            public static CDataPointInfo StateOfString__tm_discharge
            {
                get { return m_StateOfString__val_bstg_tm_discharge; }
                set { m_StateOfString__val_bstg_tm_discharge = value; }
            }

            public static CDataPointInfo StateOfString__tm_dischargeNormalize
            {
                get { return m_StateOfString__val_bstg_tm_dischargeNormalize; }
                set { m_StateOfString__val_bstg_tm_dischargeNormalize = value; }
            }

            public static CDataPointInfo StateOfString__tm_resistanceTestNormalize
            {
                get { return m_StateOfString__val_bstg_tm_resistanceTestNormalize; }
                set { m_StateOfString__val_bstg_tm_resistanceTestNormalize = value; }
            }

            public static CDataPointInfo OverrideNormalization
            {
                get { return m_st_bstg_overrideNormalization; }
                set { m_st_bstg_overrideNormalization = value; }
            }

            public static CDataPointInfo StringName
            {
                get { return m_ConfigurationOfString__str_bstg_stringName; }
                set { m_ConfigurationOfString__str_bstg_stringName = value; }
            }

            public static CDataPointInfo MonoblocModelNumber
            {
                get { return m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber; }
                set { m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber = value; }
            }

            public static CDataPointInfo MonoblocManufacturer
            {
                get { return m_ConfigurationOfString__str_bstg_cellMonoblocManufacture; }
                set { m_ConfigurationOfString__str_bstg_cellMonoblocManufacture = value; }
            }

            public static CDataPointInfo Attributes
            {
                get { return m_ConfigurationOfString__st_bstg_attributes; }
                set { m_ConfigurationOfString__st_bstg_attributes = value; }
            }

            public static CDataPointInfo StringCTMulitplier
            {
                get { return m_ConfigurationOfString__val_bstg_stringCTMulitplier; }
                set { m_ConfigurationOfString__val_bstg_stringCTMulitplier = value; }
            }

            public static CDataPointInfo FloatCTMultiplier
            {
                get { return m_ConfigurationOfString__val_bstg_floatCTMultiplier; }
                set { m_ConfigurationOfString__val_bstg_floatCTMultiplier = value; }
            }

            public static CDataPointInfo RippleCTMultiplier
            {
                get { return m_ConfigurationOfString__val_bstg_rippleCTMultiplier; }
                set { m_ConfigurationOfString__val_bstg_rippleCTMultiplier = value; }
            }

            public static CDataPointInfo ConfigurationOfString__val_bstg_resistanceTestControl
            {
                get { return m_ConfigurationOfString__val_bstg_resistanceTestControl; }
                set { m_ConfigurationOfString__val_bstg_resistanceTestControl = value; }
            }

            public static CDataPointInfo StringStartupInformation__StartupEngineerName
            {
                get { return m_StringStartupInformation__str_bstg_startupEngineerName; }
                set { m_StringStartupInformation__str_bstg_startupEngineerName = value; }
            }

            public static CDataPointInfo StringStartupInformation_StartupCompanyName
            {
                get { return m_StringStartupInformation__str_bstg_startupCompanyName; }
                set { m_StringStartupInformation__str_bstg_startupCompanyName = value; }
            }

            public static CDataPointInfo StringStartupInformation_StartupCompanyStreetAddress
            {
                get { return m_StringStartupInformation__str_bstg_startupCompanyStreetAddress; }
                set { m_StringStartupInformation__str_bstg_startupCompanyStreetAddress = value; }
            }

            public static CDataPointInfo StringStartupInformation_StartupCompanyCity
            {
                get { return m_StringStartupInformation_004__str_bstg_startupCompanyCity; }
                set { m_StringStartupInformation_004__str_bstg_startupCompanyCity = value; }
            }

            public static CDataPointInfo StringStartupInformation_StartupCompanyState
            {
                get { return m_StringStartupInformation_004__str_bstg_startupCompanyState; }
                set { m_StringStartupInformation_004__str_bstg_startupCompanyState = value; }
            }

            public static CDataPointInfo StringStartupInformation_StartupCompanyZipCode
            {
                get { return m_StringStartupInformation_004__str_bstg_startupCompanyZipCode; }
                set { m_StringStartupInformation_004__str_bstg_startupCompanyZipCode = value; }
            }

            public static CDataPointInfo StringStartupInformation_StartupEngineerPhoneNumber
            {
                get { return m_StringStartupInformation_004__str_bstg_startupEngineerPhoneNumber; }
                set { m_StringStartupInformation_004__str_bstg_startupEngineerPhoneNumber = value; }
            }

            public static CDataPointInfo StringStartupInformation_StartEngineerEMailAddress
            {
                get { return m_StringStartupInformation_005__str_bstg_startEngineerEMailAddress; }
                set { m_StringStartupInformation_005__str_bstg_startEngineerEMailAddress = value; }
            }

            public static CDataPointInfo StringStartupInformation_StartupPOnumber
            {
                get { return m_StringStartupInformation_005__str_bstg_startupPOnumber; }
                set { m_StringStartupInformation_005__str_bstg_startupPOnumber = value; }
            }

            public static CDataPointInfo IndividualBaselineDates_CellVoltageLowBaselineDate
            {
                get { return m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate; }
                set { m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate = value; }
            }
            #endregion
        }
    }
}
