//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx (the theme's images and four sprite texts).
// The images are blank placeholders of a fitting size; see src/Resources.
//------------------------------------------------------------------------------

namespace CustomUIControls1.Properties {
    using System;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CustomUIControls1.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Icon Alarm_Red2_OneRing {
            get {
                object obj = ResourceManager.GetObject("Alarm_Red2_OneRing", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Alarm_Red3_TwoRings {
            get {
                object obj = ResourceManager.GetObject("Alarm_Red3_TwoRings", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Alarm_Yellow2_OneRing {
            get {
                object obj = ResourceManager.GetObject("Alarm_Yellow2_OneRing", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Alarm_Yellow3_TwoRings {
            get {
                object obj = ResourceManager.GetObject("Alarm_Yellow3_TwoRings", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap AlarmAcknowledge {
            get {
                object obj = ResourceManager.GetObject("AlarmAcknowledge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap AlarmReset {
            get {
                object obj = ResourceManager.GetObject("AlarmReset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ArrowDown {
            get {
                object obj = ResourceManager.GetObject("ArrowDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ArrowUp {
            get {
                object obj = ResourceManager.GetObject("ArrowUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BAM {
            get {
                object obj = ResourceManager.GetObject("BAM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon Battery {
            get {
                object obj = ResourceManager.GetObject("Battery", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap BatteryEditFile {
            get {
                object obj = ResourceManager.GetObject("BatteryEditFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BatteryMonitorConfig {
            get {
                object obj = ResourceManager.GetObject("BatteryMonitorConfig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BatteryMonitorConfig_Disabled {
            get {
                object obj = ResourceManager.GetObject("BatteryMonitorConfig_Disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BatteryMonitorConnect {
            get {
                object obj = ResourceManager.GetObject("BatteryMonitorConnect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BatteryNewFile {
            get {
                object obj = ResourceManager.GetObject("BatteryNewFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BatterySendFile {
            get {
                object obj = ResourceManager.GetObject("BatterySendFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon BDSU {
            get {
                object obj = ResourceManager.GetObject("BDSU", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_OrangeGlowDown {
            get {
                object obj = ResourceManager.GetObject("button_OrangeGlowDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_OrangeGlowUP {
            get {
                object obj = ResourceManager.GetObject("button_OrangeGlowUP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Calibrate {
            get {
                object obj = ResourceManager.GetObject("Calibrate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CalnorixREFLEXBorderfull {
            get {
                object obj = ResourceManager.GetObject("CalnorixREFLEXBorderfull", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Checkmark {
            get {
                object obj = ResourceManager.GetObject("Checkmark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Clone_OFF {
            get {
                object obj = ResourceManager.GetObject("Clone_OFF", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Clone_ON {
            get {
                object obj = ResourceManager.GetObject("Clone_ON", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap companyLogoTrustBatteriesLarge {
            get {
                object obj = ResourceManager.GetObject("companyLogoTrustBatteriesLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap companyLogoTrustBatteriesLargeTransparent {
            get {
                object obj = ResourceManager.GetObject("companyLogoTrustBatteriesLargeTransparent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap companyLogoTrustBatteriesSmallTransparent {
            get {
                object obj = ResourceManager.GetObject("companyLogoTrustBatteriesSmallTransparent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap companyLogoTrustBatteriesSmallTransparentBlack {
            get {
                object obj = ResourceManager.GetObject("companyLogoTrustBatteriesSmallTransparentBlack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CoolDownMode {
            get {
                object obj = ResourceManager.GetObject("CoolDownMode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Crystal_Clear_app_kwriteGreen {
            get {
                object obj = ResourceManager.GetObject("Crystal_Clear_app_kwriteGreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon Customer {
            get {
                object obj = ResourceManager.GetObject("Customer", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Discharge2 {
            get {
                object obj = ResourceManager.GetObject("Discharge2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Discharge_Static {
            get {
                object obj = ResourceManager.GetObject("Discharge_Static", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap DischargeButton_Step {
            get {
                object obj = ResourceManager.GetObject("DischargeButton_Step", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap DischargeButton_StepMinus {
            get {
                object obj = ResourceManager.GetObject("DischargeButton_StepMinus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap DischargeButton_Stop {
            get {
                object obj = ResourceManager.GetObject("DischargeButton_Stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap DischargeButtons_Play {
            get {
                object obj = ResourceManager.GetObject("DischargeButtons_Play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ERRORPNG {
            get {
                object obj = ResourceManager.GetObject("ERRORPNG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Ethernet_Legend {
            get {
                object obj = ResourceManager.GetObject("Ethernet_Legend", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon Explorer {
            get {
                object obj = ResourceManager.GetObject("Explorer", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap Folder {
            get {
                object obj = ResourceManager.GetObject("Folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string HardwareNode_Sprite {
            get {
                return ResourceManager.GetString("HardwareNode_Sprite", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap IconExclamation {
            get {
                object obj = ResourceManager.GetObject("IconExclamation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IconInformation {
            get {
                object obj = ResourceManager.GetObject("IconInformation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap InProcess {
            get {
                object obj = ResourceManager.GetObject("InProcess", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap InstallationValidation {
            get {
                object obj = ResourceManager.GetObject("InstallationValidation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap InstallationValidation_Disabled {
            get {
                object obj = ResourceManager.GetObject("InstallationValidation_Disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LeftArrowDown {
            get {
                object obj = ResourceManager.GetObject("LeftArrowDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LeftArrowUp {
            get {
                object obj = ResourceManager.GetObject("LeftArrowUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Legend4 {
            get {
                object obj = ResourceManager.GetObject("Legend4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string LinkerNode_SetupState1 {
            get {
                return ResourceManager.GetString("LinkerNode_SetupState1", resourceCulture);
            }
        }

        internal static string LinkerNode_SetupState2 {
            get {
                return ResourceManager.GetString("LinkerNode_SetupState2", resourceCulture);
            }
        }

        internal static string LinkerNode_SetupState3 {
            get {
                return ResourceManager.GetString("LinkerNode_SetupState3", resourceCulture);
            }
        }

        internal static System.Drawing.Icon Location {
            get {
                object obj = ResourceManager.GetObject("Location", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap Maintenance {
            get {
                object obj = ResourceManager.GetObject("Maintenance", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Maximize {
            get {
                object obj = ResourceManager.GetObject("Maximize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap menu_Orange {
            get {
                object obj = ResourceManager.GetObject("menu_Orange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap menu_Orange_Over {
            get {
                object obj = ResourceManager.GetObject("menu_Orange_Over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Minimize {
            get {
                object obj = ResourceManager.GetObject("Minimize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Mouse_37x40_OnDimGray {
            get {
                object obj = ResourceManager.GetObject("Mouse_37x40_OnDimGray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NewFile {
            get {
                object obj = ResourceManager.GetObject("NewFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OKPNG {
            get {
                object obj = ResourceManager.GetObject("OKPNG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OperatingStateUnknown {
            get {
                object obj = ResourceManager.GetObject("OperatingStateUnknown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OperationalParameters {
            get {
                object obj = ResourceManager.GetObject("OperationalParameters", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OperationalParameters_Disabled {
            get {
                object obj = ResourceManager.GetObject("OperationalParameters_Disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Pinned {
            get {
                object obj = ResourceManager.GetObject("Pinned", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PinOut {
            get {
                object obj = ResourceManager.GetObject("PinOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PoweredUpandOperational {
            get {
                object obj = ResourceManager.GetObject("PoweredUpandOperational", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Preferences {
            get {
                object obj = ResourceManager.GetObject("Preferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ResistanceTestHighAmbientTemp {
            get {
                object obj = ResourceManager.GetObject("ResistanceTestHighAmbientTemp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ResistanceTestHighTestCurrent {
            get {
                object obj = ResourceManager.GetObject("ResistanceTestHighTestCurrent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ResistanceTestHighVoltageDetected {
            get {
                object obj = ResourceManager.GetObject("ResistanceTestHighVoltageDetected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ResistanceTestinProgress {
            get {
                object obj = ResourceManager.GetObject("ResistanceTestinProgress", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ResistanceTestLowTestCurrent {
            get {
                object obj = ResourceManager.GetObject("ResistanceTestLowTestCurrent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ResistanceTestLowVoltageDetected {
            get {
                object obj = ResourceManager.GetObject("ResistanceTestLowVoltageDetected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ResistanceTestTempSensorFailed {
            get {
                object obj = ResourceManager.GetObject("ResistanceTestTempSensorFailed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ResistanceTestUnknown {
            get {
                object obj = ResourceManager.GetObject("ResistanceTestUnknown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ResistanceTestVerificationOK {
            get {
                object obj = ResourceManager.GetObject("ResistanceTestVerificationOK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ResistanceTestWrongHardwareConfig {
            get {
                object obj = ResourceManager.GetObject("ResistanceTestWrongHardwareConfig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RightArrowDown {
            get {
                object obj = ResourceManager.GetObject("RightArrowDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RightArrowUp {
            get {
                object obj = ResourceManager.GetObject("RightArrowUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SaveDisk {
            get {
                object obj = ResourceManager.GetObject("SaveDisk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Scan {
            get {
                object obj = ResourceManager.GetObject("Scan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap spinner64x64 {
            get {
                object obj = ResourceManager.GetObject("spinner64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon Stage1_1 {
            get {
                object obj = ResourceManager.GetObject("Stage1_1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Stage1_2 {
            get {
                object obj = ResourceManager.GetObject("Stage1_2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Stage2_1 {
            get {
                object obj = ResourceManager.GetObject("Stage2_1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Stage2_2 {
            get {
                object obj = ResourceManager.GetObject("Stage2_2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Stage3_1 {
            get {
                object obj = ResourceManager.GetObject("Stage3_1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon Stage3_2 {
            get {
                object obj = ResourceManager.GetObject("Stage3_2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap StatusBack {
            get {
                object obj = ResourceManager.GetObject("StatusBack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon String {
            get {
                object obj = ResourceManager.GetObject("String", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap StringCommissioned {
            get {
                object obj = ResourceManager.GetObject("StringCommissioned", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap StringDischargeAlarm {
            get {
                object obj = ResourceManager.GetObject("StringDischargeAlarm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap StringFloatingAlarm {
            get {
                object obj = ResourceManager.GetObject("StringFloatingAlarm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap StringLogging {
            get {
                object obj = ResourceManager.GetObject("StringLogging", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap StringNotYetCommissioned {
            get {
                object obj = ResourceManager.GetObject("StringNotYetCommissioned", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap StringValidation {
            get {
                object obj = ResourceManager.GetObject("StringValidation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap StringValidation_Disabled {
            get {
                object obj = ResourceManager.GetObject("StringValidation_Disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SystemInfo {
            get {
                object obj = ResourceManager.GetObject("SystemInfo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SystemWarning {
            get {
                object obj = ResourceManager.GetObject("SystemWarning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tabButton2_Over {
            get {
                object obj = ResourceManager.GetObject("tabButton2_Over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tabButton3_Out {
            get {
                object obj = ResourceManager.GetObject("tabButton3_Out", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ThemeButtonDisabled {
            get {
                object obj = ResourceManager.GetObject("ThemeButtonDisabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ThemeButtonDown {
            get {
                object obj = ResourceManager.GetObject("ThemeButtonDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ThemeButtonOut {
            get {
                object obj = ResourceManager.GetObject("ThemeButtonOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ThemeButtonOver {
            get {
                object obj = ResourceManager.GetObject("ThemeButtonOver", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ToolbarBack {
            get {
                object obj = ResourceManager.GetObject("ToolbarBack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ToolbarFile {
            get {
                object obj = ResourceManager.GetObject("ToolbarFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap TrackSliderOut {
            get {
                object obj = ResourceManager.GetObject("TrackSliderOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap TrackSliderOver {
            get {
                object obj = ResourceManager.GetObject("TrackSliderOver", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap trustbatteries {
            get {
                object obj = ResourceManager.GetObject("trustbatteries", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap UXBM50_UXIM {
            get {
                object obj = ResourceManager.GetObject("UXBM50_UXIM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap UXBM_UXCT_Icon {
            get {
                object obj = ResourceManager.GetObject("UXBM_UXCT_Icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap UXCM {
            get {
                object obj = ResourceManager.GetObject("UXCM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap UXTM {
            get {
                object obj = ResourceManager.GetObject("UXTM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ValidationFailed {
            get {
                object obj = ResourceManager.GetObject("ValidationFailed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ValidationPassed {
            get {
                object obj = ResourceManager.GetObject("ValidationPassed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ver_logo_tm_sm_hrz_rgb_gry {
            get {
                object obj = ResourceManager.GetObject("ver_logo_tm_sm_hrz_rgb_gry", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap VowSpinner {
            get {
                object obj = ResourceManager.GetObject("VowSpinner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Window_DoublePaneView {
            get {
                object obj = ResourceManager.GetObject("Window_DoublePaneView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Window_FullPaneView {
            get {
                object obj = ResourceManager.GetObject("Window_FullPaneView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Window_TriPaneView {
            get {
                object obj = ResourceManager.GetObject("Window_TriPaneView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Window_ViewChange {
            get {
                object obj = ResourceManager.GetObject("Window_ViewChange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap X {
            get {
                object obj = ResourceManager.GetObject("X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ZoomIn {
            get {
                object obj = ResourceManager.GetObject("ZoomIn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ZoomNone {
            get {
                object obj = ResourceManager.GetObject("ZoomNone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ZoomOut {
            get {
                object obj = ResourceManager.GetObject("ZoomOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
