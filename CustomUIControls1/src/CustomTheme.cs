/*
 * Maps the application's named UI states to the colors, fonts, brushes and bitmap resources that
 * controls draw with, so a control asks for a visual by meaning rather than by resource name. The
 * nested enums define those states, and each getter switches on one of them, or on a bool or
 * number, to return a fixed resource, a framework color or a shared brush. The BAM and SAM
 * operating-state getters send their error and informational cases through GetSystemImage, so one
 * change there alters several device icons at once. There is no instance state: fonts and one
 * brush live in static fields built once at type initialization and are handed out as shared
 * objects, and nothing needs a particular call order. Unmatched enum values resolve to a fixed
 * fallback image in some getters and to null in others, so each caller must know which kind it is
 * calling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using BLayer;

namespace CustomUIControls1
{
    /// <summary>
    /// Every field and method is static, so the class acts as one global lookup table, and changing
    /// a returned resource, color or brush here changes it for every control that asks for it.
    /// </summary>
    public class CustomTheme
    {
        /// <summary>
        /// Selector for GetUpDownArrows, which tests only for ArrowUp, so any other value,
        /// including an out-of-range cast, yields the down arrow.
        /// </summary>
        public enum ArrowState
        {
            ArrowUp = 0,
            ArrowDown = 1
        };
        /// <summary>
        /// Button look consumed by GetThemeButtonImage; values run 0 to 3 in declaration order, and
        /// an undefined value falls back to the same image as ButtonInactive.
        /// </summary>
        public enum ButtonState
        {
            ButtonInactive = 0,
            ButtonOver,
            ButtonClicked,
            ButtonDisabled
        };

        /// <summary>
        /// Selector for GetConnectionLegendImage, where Modem and any undefined value both map to
        /// the same image.
        /// </summary>
        public enum ConnectionLegend
        { 
            USB,
            Ethernet,
            Modem
        };

        /// <summary>
        /// Connection status read by ConnectionImage; only Connected and Connecting get their own
        /// images, so NotConnected shares the fallback image with any undefined value.
        /// </summary>
        public enum EnumClientConnected
        {
            NotConnected,
            Connected,
            Connecting
        };

        /// <summary>
        /// Button selector for GetDischargeToolbarImage; ShowHideList and ShowHideTrend resolve to
        /// the same bitmap there, and an undefined value resolves to the Play image.
        /// </summary>
        public enum EnumGetDischargeToolbarImage
        {
            Stop = 0,
            Play,
            StepPlus,
            StepMinus,
            ShowHideList,
            ShowHideTrend
        }

        /// <summary>
        /// Startup stages read by both hardware-node sprite getters. Only the Bitmap getter gives
        /// the _frame2 members their own images; the string-returning getter treats them like
        /// Default.
        /// </summary>
        public enum EnumStartupStateSprite
        {
            Startup1,
            Startup1_frame2,
            Startup2,
            Startup2_frame2,
            Startup3,
            Startup3_frame2,
            Default
        }

        /// <summary>
        /// Alarm severity read by the two alarm-image getters; only these two values are handled,
        /// so any other value yields null entries.
        /// </summary>
        public enum Enum_AlarmStateImage
        {
            Critical = 0,
            Maintenance
        }


        // Icon/graphic for Battery Analysis Module.  The BAM is currently the DDU,
        // but this could change
        public enum Enum_BamOperatingStateImage
        {
            /// <summary>
            /// Values are single bits running from 0x0001 up to 0x0100, yet
            /// GetBamOperatingStateImage matches exact values only: a combined word such as 0x0003
            /// (operational plus cool down) matches no case and takes the default error image, as
            /// does any bit pattern not listed here.
            /// </summary>
            FDM_NOTDEFINED =  0x0000,
            PoweredUpAndOperational =  0x0001,
            CoolDownMode =  0x0002,
            ResistanceTestInProgress =  0x0004,
            ScanMode =  0x0008,
            Calibrate =  0x0010,
            CommError =  0x0020,
            FirmwareUpgrade =  0x0040,
            FirmwareFileError = 0x0080,
            SignatureError = 0x0100
        }

        /// <summary>
        /// Per Test E, Resistance Test Results from BAM
        /// </summary>
        public enum EnumBamResistanceTestResults_Image
        {
            /// <summary>
            /// Unlike the operating-state enums, these are consecutive result codes, not bit flags,
            /// so 0x0003 is a result of its own and not 0x0001 combined with 0x0002;
            /// GetBamResistanceTestResultImage maps each code to a distinct resource and returns
            /// null for anything outside 0x0000 to 0x0008.
            /// </summary>
            FDM_NOTDEFINED =  0x0000,
            ResistanceTestVerificationOkay =  0x0001,
            HighAmbientTemperatureDetected =  0x0002,
            TemperatureSensorFailed =  0x0003,
            WrongHardwareConfiguration =  0x0004,
            HighVoltageDetected =  0x0005,
            LowVoltageDetected =  0x0006,
            HighTestCurrentDetected =  0x0007,
            LowTestCurrentDetected =  0x0008
        }


        // Icon/graphic for Strings Analysis Module.  The SAM is currently the SDU,
        // but this could change
        public enum Enum_SamOperatingStateImage
        {
            /// <summary>
            /// Same single-bit layout as the BAM operating states but with different bit
            /// assignments (Calibrate is 0x0002 here and 0x0010 there), so a raw state word must be
            /// cast to the enum of its own module; combined bits fall to the error image in
            /// GetSamOperatingStateImage.
            /// </summary>
            FDM_NOTDEFINED =  0x0000,
            PoweredUpAndOperational =  0x0001,
            Calibrate =  0x0002,
            CommError =  0x0004,
            FirmwareUpgrade =  0x0008,
            FirmwareFileError = 0x0010,
            MaintenanceRelay =  0x0020,
            SignatureError = 0x0040
        }

        // Icon/graphic for Strings Modules, indicating State
        public enum Enum_StateOfString
        {
            /// <summary>
            /// Numbered from 0 in declaration order; GetStringStateImage has cases for five of
            /// these but none for TemperatureMonitorAlertMode, so that value returns null there.
            /// </summary>
            MaintenanceMode = 0,
            ResistanceTestMode,
            ResistanceTestNormalizeMode,
            DischargeMode,
            DischargeNormalizeMode,
            TemperatureMonitorAlertMode
        }

        // Whether or not the String is actively be examined...
        public enum Enum_StringStartupCompletionState
        {
            /// <summary>
            /// enComplete is 0 and enIncomplete is 1 by declaration order;
            /// GetStringStartupCompletionStateImage returns null for any other cast value.
            /// </summary>
            enComplete,
            enIncomplete,
        }

        public enum Enum_SystemImage
        {
            /// <summary>
            /// Generic status icons resolved by GetSystemImage, which returns null for any value
            /// outside Pass through GenericProcessing.
            /// </summary>
            Pass=0,
            Error,
            Warning,
            Informational,
            Diagnostics,
            GenericProcessing
        }


        public enum SeriesColors
        {
            /// <summary>
            /// Declaration order fixes each member's integer value, starting with Blue as 0, so
            /// casting an integer to this enum picks from this sequence and inserting a member
            /// shifts every later value; SelectedColor and LAST_BLACK at the end have no same-named
            /// Color and get special mappings in GetColor.
            /// </summary>
            Blue, Aqua, Red, Green, Gold, Navy, Purple, Violet, Orange,
            Brown, Magenta, Lime,Crimson,AliceBlue,AntiqueWhite,Aquamarine,Azure,Cyan,
			Beige,Bisque,BlanchedAlmond,BlueViolet,BurlyWood,CadetBlue,Chartreuse,
			Chocolate,Coral,CornflowerBlue,Cornsilk,DarkBlue,DarkCyan,DarkGoldenrod,
            DarkGray, DarkGreen, DarkKhaki, DarkMagenta, DarkOliveGreen, DarkOrange,DarkOrchid,
			DarkRed,DarkSalmon,DarkSeaGreen,DarkSlateBlue,DarkSlateGray,DarkTurquoise,
            DarkViolet, DeepPink, DeepSkyBlue, DimGray, DodgerBlue,Firebrick,FloralWhite,
			ForestGreen,Fuchsia,Gainsboro,GhostWhite,Goldenrod,Gray,GreenYellow,Honeydew,
            HotPink, IndianRed, Indigo, Ivory, Khaki, Lavender,LavenderBlush,LawnGreen,
			LemonChiffon,LightBlue,LightCoral,LightCyan,LightGoldenrodYellow,
			LightGray,LightGreen,LightPink,LightSalmon,LightSeaGreen,LightSkyBlue,
			LightSlateGray,LightSteelBlue,LightYellow,LimeGreen,Linen,Maroon,
			MediumAquamarine,MediumBlue,MediumOrchid,MediumPurple,MediumSeaGreen ,
			MediumSlateBlue,MediumSpringGreen,MediumTurquoise,MediumVioletRed,
			MidnightBlue,MintCream,MistyRose,Moccasin,NavajoWhite,OldLace,
			Olive,OliveDrab,OrangeRed,Orchid,PaleGoldenrod,PaleGreen,
			PaleTurquoise,PaleVioletRed,PapayaWhip,PeachPuff,Peru,Pink,
			Plum,PowderBlue,RosyBrown,RoyalBlue,SaddleBrown,Salmon,SandyBrown,
			SeaGreen,SeaShell,Sienna,Silver,SkyBlue,SlateBlue,SlateGray,Snow,
			SpringGreen,SteelBlue,Tan,Teal,Thistle,Tomato,Transparent,Turquoise,
			Wheat,White,WhiteSmoke,Yellow,YellowGreen,SelectedColor, LAST_BLACK
        };

        /// <summary>
        /// Maps each palette member to the System.Drawing color of the same name, with two
        /// exceptions: SelectedColor becomes Cyan, so it looks identical to the Cyan member, and
        /// LAST_BLACK becomes Black. A value outside the enum, such as (SeriesColors)1000, falls to
        /// the default and also yields Black, and so does any member added to the enum without a
        /// case here.
        /// </summary>
        public static Color GetColor(SeriesColors c)
        {
            switch (c)
            {
                // Case order does not affect matching; LAST_BLACK and the default branch both
                // return Black.
                case SeriesColors.LAST_BLACK: return Color.Black;
                case SeriesColors.Blue: return Color.Blue;
                case SeriesColors.Aqua: return Color.Aqua;
                case SeriesColors.Red: return Color.Red;
                case SeriesColors.Green: return Color.Green;
                case SeriesColors.Gold: return Color.Gold;
                case SeriesColors.Navy: return Color.Navy;
                case SeriesColors.Purple: return Color.Purple;
                case SeriesColors.Violet: return Color.Violet;
                case SeriesColors.Orange: return Color.Orange;
                case SeriesColors.Brown: return Color.Brown;
                case SeriesColors.Magenta: return Color.Magenta;
                case SeriesColors.Lime: return Color.Lime;
                case SeriesColors.Crimson: return Color.Crimson;

                case SeriesColors.AliceBlue     :return Color.AliceBlue     ;
                case SeriesColors.AntiqueWhite  :return Color.AntiqueWhite  ;
                case SeriesColors.Aquamarine    :return Color.Aquamarine    ;
                case SeriesColors.Azure         :return Color.Azure         ;
                case SeriesColors.Cyan          :return Color.Cyan          ;
                case SeriesColors.Beige         :return Color.Beige         ;
                case SeriesColors.Bisque        :return Color.Bisque        ;
                case SeriesColors.BlanchedAlmond:return Color.BlanchedAlmond;

                case SeriesColors.BlueViolet    :return Color.BlueViolet    ;
                case SeriesColors.BurlyWood     :return Color.BurlyWood     ;
                case SeriesColors.CadetBlue     :return Color.CadetBlue     ;
                case SeriesColors.Chartreuse    :return Color.Chartreuse    ;
                case SeriesColors.Chocolate     :return Color.Chocolate     ;
                case SeriesColors.Coral         :return Color.Coral         ;
                case SeriesColors.CornflowerBlue:return Color.CornflowerBlue;
                case SeriesColors.Cornsilk      :return Color.Cornsilk      ;
                case SeriesColors.DarkBlue      :return Color.DarkBlue      ;
                case SeriesColors.DarkCyan      :return Color.DarkCyan      ;
                case SeriesColors.DarkGoldenrod :return Color.DarkGoldenrod ;
                case SeriesColors.DarkGray      :return Color.DarkGray      ;
                case SeriesColors.DarkGreen     :return Color.DarkGreen     ;
                case SeriesColors.DarkKhaki     :return Color.DarkKhaki     ;
                case SeriesColors.DarkMagenta   :return Color.DarkMagenta   ;
                case SeriesColors.DarkOliveGreen:return Color.DarkOliveGreen;
                case SeriesColors.DarkOrange    :return Color.DarkOrange    ;
                case SeriesColors.DarkOrchid    :return Color.DarkOrchid    ;
                case SeriesColors.DarkRed       :return Color.DarkRed       ;
                case SeriesColors.DarkSalmon    :return Color.DarkSalmon    ;
                case SeriesColors.DarkSeaGreen  :return Color.DarkSeaGreen  ;
                case SeriesColors.DarkSlateBlue :return Color.DarkSlateBlue ;
                case SeriesColors.DarkSlateGray :return Color.DarkSlateGray ;
                case SeriesColors.DarkTurquoise :return Color.DarkTurquoise ;
                case SeriesColors.DarkViolet    :return Color.DarkViolet    ;
                case SeriesColors.DeepPink      :return Color.DeepPink      ;
                case SeriesColors.DeepSkyBlue   :return Color.DeepSkyBlue   ;
                case SeriesColors.DimGray       :return Color.DimGray       ;
                case SeriesColors.DodgerBlue    :return Color.DodgerBlue    ;
                case SeriesColors.Firebrick     :return Color.Firebrick     ;
                case SeriesColors.FloralWhite   :return Color.FloralWhite   ;
                case SeriesColors.ForestGreen   :return Color.ForestGreen   ;
                case SeriesColors.Fuchsia       :return Color.Fuchsia       ;
                case SeriesColors.Gainsboro     :return Color.Gainsboro     ;
                case SeriesColors.GhostWhite    :return Color.GhostWhite    ;
                case SeriesColors.Goldenrod     :return Color.Goldenrod     ;
                case SeriesColors.Gray          :return Color.Gray          ;
                case SeriesColors.GreenYellow   :return Color.GreenYellow   ;
                case SeriesColors.Honeydew      :return Color.Honeydew      ;
                case SeriesColors.HotPink       :return Color.HotPink       ;
                case SeriesColors.IndianRed     :return Color.IndianRed     ;
                case SeriesColors.Indigo        :return Color.Indigo        ;
                case SeriesColors.Ivory         :return Color.Ivory         ;
                case SeriesColors.Khaki         :return Color.Khaki         ;
                case SeriesColors.Lavender      :return Color.Lavender      ;
                case SeriesColors.LavenderBlush :return Color.LavenderBlush ;
                case SeriesColors.LawnGreen     :return Color.LawnGreen     ;
                case SeriesColors.LemonChiffon  :return Color.LemonChiffon  ;
                case SeriesColors.LightBlue     :return Color.LightBlue     ;
                case SeriesColors.LightCoral    :return Color.LightCoral    ;
                case SeriesColors.LightCyan     :return Color.LightCyan     ;
                case SeriesColors.LightGoldenrodYellow:return Color.LightGoldenrodYellow;
                case SeriesColors.LightGray            : return Color.LightGray            ;
                case SeriesColors.LightGreen           : return Color.LightGreen           ;
                case SeriesColors.LightPink            : return Color.LightPink            ;
                case SeriesColors.LightSalmon          : return Color.LightSalmon          ;
                case SeriesColors.LightSeaGreen        : return Color.LightSeaGreen        ;
                case SeriesColors.LightSkyBlue         : return Color.LightSkyBlue         ;
                case SeriesColors.LightSlateGray       : return Color.LightSlateGray       ;
                case SeriesColors.LightSteelBlue       : return Color.LightSteelBlue       ;
                case SeriesColors.LightYellow          : return Color.LightYellow          ;
                case SeriesColors.LimeGreen            : return Color.LimeGreen            ;
                case SeriesColors.Linen                : return Color.Linen                ;
                case SeriesColors.Maroon               : return Color.Maroon               ;
                case SeriesColors.MediumAquamarine     : return Color.MediumAquamarine     ;
                case SeriesColors.MediumBlue           : return Color.MediumBlue           ;
                case SeriesColors.MediumOrchid         : return Color.MediumOrchid         ;
                case SeriesColors.MediumPurple         : return Color.MediumPurple         ;
                case SeriesColors.MediumSeaGreen       : return Color.MediumSeaGreen       ;
                case SeriesColors.MediumSlateBlue      : return Color.MediumSlateBlue      ;
                case SeriesColors.MediumSpringGreen    : return Color.MediumSpringGreen    ;
                case SeriesColors.MediumTurquoise      : return Color.MediumTurquoise      ;
                case SeriesColors.MediumVioletRed      : return Color.MediumVioletRed      ;
                case SeriesColors.MidnightBlue         : return Color.MidnightBlue         ;
                case SeriesColors.MintCream            : return Color.MintCream            ;
                case SeriesColors.MistyRose            : return Color.MistyRose            ;
                case SeriesColors.Moccasin             : return Color.Moccasin             ;
                case SeriesColors.NavajoWhite          : return Color.NavajoWhite          ;
                case SeriesColors.OldLace              : return Color.OldLace              ;
                case SeriesColors.Olive                : return Color.Olive                ;
                case SeriesColors.OliveDrab            : return Color.OliveDrab            ;
                case SeriesColors.OrangeRed            : return Color.OrangeRed            ;
                case SeriesColors.Orchid               : return Color.Orchid               ;
                case SeriesColors.PaleGoldenrod        : return Color.PaleGoldenrod        ;
                case SeriesColors.PaleGreen            : return Color.PaleGreen            ;
                case SeriesColors.PaleTurquoise        : return Color.PaleTurquoise        ;
                case SeriesColors.PaleVioletRed        : return Color.PaleVioletRed        ;
                case SeriesColors.PapayaWhip           : return Color.PapayaWhip           ;
                case SeriesColors.PeachPuff            : return Color.PeachPuff            ;
                case SeriesColors.Peru                 : return Color.Peru                 ;
                case SeriesColors.Pink                 : return Color.Pink                 ;
                case SeriesColors.Plum                 : return Color.Plum                 ;
                case SeriesColors.PowderBlue           : return Color.PowderBlue           ;
                case SeriesColors.RosyBrown            : return Color.RosyBrown            ;
                case SeriesColors.RoyalBlue            : return Color.RoyalBlue            ;
                case SeriesColors.SaddleBrown          : return Color.SaddleBrown          ;
                case SeriesColors.Salmon               : return Color.Salmon               ;
                case SeriesColors.SandyBrown           : return Color.SandyBrown           ;
                case SeriesColors.SeaGreen             : return Color.SeaGreen             ;
                case SeriesColors.SeaShell             : return Color.SeaShell             ;
                case SeriesColors.Sienna               : return Color.Sienna               ;
                case SeriesColors.Silver               : return Color.Silver               ;
                case SeriesColors.SkyBlue              : return Color.SkyBlue              ;
                case SeriesColors.SlateBlue            : return Color.SlateBlue            ;
                case SeriesColors.SlateGray            : return Color.SlateGray            ;
                case SeriesColors.Snow                 : return Color.Snow                 ;
                case SeriesColors.SpringGreen          : return Color.SpringGreen          ;
                case SeriesColors.SteelBlue            : return Color.SteelBlue            ;
                case SeriesColors.Tan                  : return Color.Tan                  ;
                case SeriesColors.Teal                 : return Color.Teal                 ;
                case SeriesColors.Thistle              : return Color.Thistle              ;
                case SeriesColors.Tomato               : return Color.Tomato               ;
                // Color.Transparent has alpha 0, so anything drawn with this member does not show.
                case SeriesColors.Transparent          : return Color.Transparent          ;
                case SeriesColors.Turquoise            : return Color.Turquoise            ;
                case SeriesColors.Wheat                : return Color.Wheat                ;
                case SeriesColors.White                : return Color.White                ;
                case SeriesColors.WhiteSmoke           : return Color.WhiteSmoke           ;
                case SeriesColors.Yellow               : return Color.Yellow               ;
                case SeriesColors.YellowGreen          : return Color.YellowGreen          ;
                // SelectedColor has no same-named Color and borrows Cyan; changing it here changes
                // what every caller passing SelectedColor gets.
                case SeriesColors.SelectedColor        : return Color.Cyan                 ;

                // Reached only through an integer cast outside the declared members.
                default: return Color.Black;

            }
        }


        // font control
        static Font _Verdana_20F_Regular = new Font("Verdana", 20F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
        /// <summary>
        /// Each font is created once by a static initializer, and the getters below return that
        /// same instance on every call, so a caller that disposes one breaks it for all other
        /// users; a caller needing a variant should construct its own Font instead.
        /// </summary>
        static Font _Verdana_12F_Bold = new Font("Verdana", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
        static Font _Arial_12F_Bold = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
        static Font _Arial_10F_Regular = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
        static Font _Arial_20F_Regular = new Font("Arial", 20F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
        static Font _Arial_825F_Bold = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
        static Font _Arial_14F_Bold = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
        /// <summary>
        /// Uses the framework's generic sans-serif family at 6.5 with the constructor's default
        /// style and unit, rather than a named face, so it does not depend on a particular font
        /// being installed.
        /// </summary>
        static Font _SansSerif_6_5F_Regular = new Font(FontFamily.GenericSansSerif, 6.5f);

        /// <summary>
        /// Each getter returns its static field directly; the name encodes family, size and style,
        /// so changing a field's face or size without renaming leaves the name describing the old
        /// font.
        /// </summary>
        public static Font Font_Arial_14F_Bold() { return _Arial_14F_Bold; }
        public static Font Font_Arial_825F_Bold() { return _Arial_825F_Bold; }
        public static Font Font_Verdana_20F_Regular() { return _Verdana_20F_Regular; }
        public static Font Font_Verdana_12F_Bold() { return _Verdana_12F_Bold; }
        public static Font Font_Arial_12F_Bold() { return _Arial_12F_Bold; }
        public static Font Font_Arial_10F_Regular() { return _Arial_10F_Regular; }
        public static Font Font_Arial_20F_Regular() { return _Arial_20F_Regular; }

        public static Font Font_SansSerif_6_5F_Regular() { return _SansSerif_6_5F_Regular; }


        // required changes to Brushes or Colors, requires rebuild

        // Top menu control
        // top menu back ground
        public static Bitmap GetTopMenuImage_ButtonUp()
        {
            // The resting top-menu background is the same ToolbarBack resource that
            // GetToolBarBackgroundImage returns, so the menu bar and the toolbar share one
            // background.
            return Properties.Resources.ToolbarBack;
        }
        public static Bitmap GetTopMenuImage_ButtonDown()
        {
            // The pressed top-menu background is the button_OrangeGlowDown resource that
            // GetTopMenuItemOverImage and GetButtonOverImage also return, so pressed and hovered
            // look the same.
            return Properties.Resources.button_OrangeGlowDown;
        }
        // drop down menu background
        public static Bitmap GetDropMenuImage_ButtonUp()
        {
            return Properties.Resources.menu_Orange;
        }
        public static Bitmap GetDropMenuImage_ButtonDown()
        {
            // The pressed drop-menu image is the same resource as the item hover image, and the
            // resting drop-menu image matches the item out image, so hover and press look alike in
            // the drop menu.
            return Properties.Resources.menu_Orange_Over;
        }
        public static Bitmap GetDropMenuItemOverImage()
        {
            return Properties.Resources.menu_Orange_Over;
        }
        public static Bitmap GetDropMenuItemOutImage()
        {
            return Properties.Resources.menu_Orange;
        }
        public static Bitmap GetTopMenuItemOverImage()
        {
            return Properties.Resources.button_OrangeGlowDown;
        }
        public static Bitmap GetTopMenuItemOutImage()
        {
            return Properties.Resources.button_OrangeGlowUP;
        }
        /// <summary>
        /// Returns a framework-provided shared brush, so callers draw with it but should not
        /// dispose it; GetCurrentBackBrush returns the same DimGray brush.
        /// </summary>
        public static Brush GetDisabledMenuItemColor()
        {
            return Brushes.DimGray;
        }

        /// <summary>
        /// Picks the connection status icon: Connected gives the OK image, Connecting gives the
        /// spinner, and NotConnected or any undefined value gives the error image. img starts null,
        /// but every branch assigns a resource before the return.
        /// </summary>
        public static Bitmap ConnectionImage(EnumClientConnected bConnected)
        {
            Bitmap img = null;
            switch (bConnected)
            {
                case EnumClientConnected.Connected:
                    img = Properties.Resources.OKPNG;
                    break;
                case EnumClientConnected.Connecting:
                    img = Properties.Resources.spinner64x64;
                    break;
                // Covers NotConnected as well as undefined casts, so an enum member added without
                // its own case shows as an error.
                default:
                    img = Properties.Resources.ERRORPNG;
                    break;
            }
            return img;
        }

        // current summary values in the panel header, background and text
        public static Color GetCurrentFontColor()
        {
            // Text color paired with the dark background from GetCurrentThemebackgroundColor;
            // changing either one means checking the contrast between them again.
            return Color.White;
        }
        public static Color GetCurrentThemebackgroundColor()
        {
            // FromArgb with three arguments sets alpha to 255, so this is an opaque dark gray;
            // SetButtonStyle also uses it as the button border color.
            return Color.FromArgb(77,77,77);
        }

        /// <summary>
        /// DimGray (105,105,105) is lighter than the 77,77,77 returned by
        /// GetCurrentThemebackgroundColor, so a fill made with this brush and a BackColor taken
        /// from that method come out as different grays.
        /// </summary>
        public static Brush GetCurrentBackBrush()
        {
            return Brushes.DimGray;
        }

        /// <summary>
        /// Brush counterpart of GetCurrentFontColor; both are white.
        /// </summary>
        public static Brush GetForegroundColorBrush()
        {
            return Brushes.White;
        }
        public static Bitmap GetButtonOverImage()
        {
            // Generic button hover and resting images reuse the top-menu glow resources, so
            // restyling those resources restyles both.
            return Properties.Resources.button_OrangeGlowDown;
        }
        public static Bitmap GetButtonOutImage()
        {
            return Properties.Resources.button_OrangeGlowUP;
        }

        public static Bitmap ExpandCollapseImage(bool bExpand)
        {
            // true selects the Maximize image and false the Minimize image.
            if (bExpand)
                return Properties.Resources.Maximize;
            else
                return Properties.Resources.Minimize;
        }

        // color of the data redout area
        public static Color DataAreaBackColor()
        {
            // Has no brush counterpart here; drawing this area with a brush means building one
            // from this color and disposing it afterwards.
            return Color.LightGray;
        }


        public static Bitmap GetStatusBarBackgroundImage()
        {
            return Properties.Resources.StatusBack;
        }
        public static Bitmap GetTabOverImage()
        {
            return Properties.Resources.tabButton2_Over;
        }
        public static Bitmap GetTabOutImage()
        {
            return Properties.Resources.tabButton3_Out;
        }

        public static Bitmap GetPinnedImage(bool bPinned)
        {
            // Switches on a bool: true gives the pinned image, and false falls to the default, the
            // pin-out image.
            switch (bPinned)
            {
                case true:
                    return Properties.Resources.Pinned;
                default:
                    return Properties.Resources.PinOut;
            }
        }

        // Explorer Node
        public static Bitmap GetExplorerNode_DefaultSpriteImage()
        {
            // The node sprites go through ToBitmap on every call instead of being held in a field,
            // so each call does the conversion again.
            return Properties.Resources.Explorer.ToBitmap();
        }

        // Customer Node
        public static Bitmap GetCustomerNode_DefaultSpriteImage()
        {
            // Customer and location nodes follow the same pattern, one fixed resource converted
            // per call.
            return Properties.Resources.Customer.ToBitmap();
        }
        public static Bitmap GetLocationNode_DefaultSpriteImage()
        {
            return Properties.Resources.Location.ToBitmap();
        }
        // Linker Node
        public static string GetHardwareNode_DefaultSpriteImageInfo(EnumStartupStateSprite state)
        {
            // Returns a string resource, not an image: Startup1 to Startup3 each pick a per-stage
            // setup string, while the _frame2 members, Default and any undefined value all return
            // HardwareNode_Sprite.
            switch (state) 
            {
                case EnumStartupStateSprite.Startup1:      return Properties.Resources.LinkerNode_SetupState1;
                case EnumStartupStateSprite.Startup2:  return Properties.Resources.LinkerNode_SetupState2;
                case EnumStartupStateSprite.Startup3:  return Properties.Resources.LinkerNode_SetupState3;
                default:
                    return Properties.Resources.HardwareNode_Sprite;
            }

        }
        /// <summary>
        /// Each stage has two frames, StageN_1 and StageN_2, so a caller that alternates between a
        /// stage and its _frame2 member alternates between the two images; Default and any
        /// undefined value show Stage1_1, the same as Startup1.
        /// </summary>
        public static Bitmap GetHardwareNode_DefaultSpriteImage(EnumStartupStateSprite state)
        {
            switch (state)
            {
                case EnumStartupStateSprite.Startup1:return Properties.Resources.Stage1_1.ToBitmap();
                case EnumStartupStateSprite.Startup1_frame2: return Properties.Resources.Stage1_2.ToBitmap();
                case EnumStartupStateSprite.Startup2:  return Properties.Resources.Stage2_1.ToBitmap();
                case EnumStartupStateSprite.Startup2_frame2: return Properties.Resources.Stage2_2.ToBitmap();
                case EnumStartupStateSprite.Startup3:  return Properties.Resources.Stage3_1.ToBitmap();
                case EnumStartupStateSprite.Startup3_frame2: return Properties.Resources.Stage3_2.ToBitmap();
                    
                default: return Properties.Resources.Stage1_1.ToBitmap();
            }

        }
        /// <summary>
        /// This overload takes no startup state and returns the BDSU image rather than any stage
        /// frame.
        /// </summary>
        public static Bitmap GetHardwareNode_DefaultSpriteImage()
        {
            return Properties.Resources.BDSU.ToBitmap();
        }
        // Battery Node
        public static Bitmap GetBatteryNode_DefaultSpriteImage()
        {
            return Properties.Resources.Battery.ToBitmap();
        }
        public static Bitmap GetBatteryNode_InMaintenance_Image()
        {
            // Battery and string nodes share one Maintenance bitmap for their in-maintenance
            // image.
            return Properties.Resources.Maintenance;
        }
        // String node
        public static Bitmap GetStringNode_DefaultSpriteImage()
        {
            return Properties.Resources.String.ToBitmap();
        }
        public static Bitmap GetStringNode_InMaintenance_Image()
        {
            return Properties.Resources.Maintenance;
        }

        /// <summary>
        /// Maps a string's mode to a generic status icon: MaintenanceMode and DischargeMode get the
        /// warning icon, and ResistanceTestMode and both normalize modes get the info icon.
        /// TemperatureMonitorAlertMode and undefined values match no case, so imgString stays null
        /// and the caller receives null.
        /// </summary>
        public static Bitmap GetStringStateImage(Enum_StateOfString type)
        {
            Bitmap imgString = null;
            switch (type)
            {
                case Enum_StateOfString.MaintenanceMode:
                    imgString = Properties.Resources.SystemWarning;
                    break;
                case Enum_StateOfString.ResistanceTestMode:
                    imgString = Properties.Resources.SystemInfo;
                    break;
                case Enum_StateOfString.ResistanceTestNormalizeMode:
                    imgString = Properties.Resources.SystemInfo;
                    break;
                case Enum_StateOfString.DischargeMode:
                    imgString = Properties.Resources.SystemWarning;
                    break;
                case Enum_StateOfString.DischargeNormalizeMode:
                    imgString = Properties.Resources.SystemInfo;
                    break;
            }

            return imgString;
        }

        // floating alarm node
        public static Bitmap GetAlarmNode_DefaultSpriteImage()
        {
            // The default alarm sprite is the yellow two-ring image, the same one
            // GetAlarmStateImage returns for Maintenance.
            return Properties.Resources.Alarm_Yellow3_TwoRings.ToBitmap();
        }
        public static Bitmap GetAlarmAcknowledgeImage()
        {
            return Properties.Resources.AlarmAcknowledge;
        }
        public static Bitmap GetAlarmResetImage()
        {
            return Properties.Resources.AlarmReset;
        }

        /// <summary>
        /// Each status meaning comes as a Brush and Color pair in the same hue (LimeGreen, Black,
        /// LawnGreen, Red, Yellow); when changing one, change its partner too, or fills drawn with
        /// the brush will not match what is drawn with the color.
        /// </summary>
        public static System.Drawing.Brush BrushNominalColor() { return Brushes.LimeGreen; }
        public static Color NominalColor() { return Color.LimeGreen; }
        public static System.Drawing.Brush BrushNegativeColor() { return Brushes.Black; }
        public static Color NegativeColor() { return Color.Black; }
        public static System.Drawing.Brush BrushNominalColor2() { return Brushes.LawnGreen; }
        public static Color NominalColor2() { return Color.LawnGreen; }

        public static System.Drawing.Brush BrushOverValueColorOrHazard() { return Brushes.Red; }
        /// <summary>
        /// Set once from Brushes.Black when the type initializes; BrushBlack returns this field
        /// while BrushNegativeColor reads Brushes.Black directly, and both paint black.
        /// </summary>
        static Brush _BrushBlack = Brushes.Black;
        public static System.Drawing.Brush BrushBlack() { return _BrushBlack; }
        public static Color OverValueColorOrHazard() { return Color.Red; }
        public static System.Drawing.Brush BrushUnderValueColorOrWarning() { return Brushes.Yellow; }
        public static Color UnderValueColorOrWarning() { return Color.Yellow; }



        // discharge node
        public static Bitmap GetDischargeNode_DefaultSpriteImage()
        {
            // Static discharge sprite, converted on every call like the other node sprites.
            return Properties.Resources.Discharge_Static.ToBitmap();
        }
        public static Bitmap[] GetStringInDischargeImages()
        {
            // Wraps a single converted bitmap in a one-element array, so code indexing the result
            // may use index 0 only; adding frames means extending this initializer.
            Bitmap[] images = new Bitmap[1] { Properties.Resources.Discharge2.ToBitmap() };

            return images;
        }

        public static Bitmap GetVowSpinnerImage()
        {
           // Also returned by GetSystemImage for GenericProcessing.
           return  Properties.Resources.VowSpinner;
        }

        public static Bitmap GetToolBarBackgroundImage()
        {
            // Same ToolbarBack resource as GetTopMenuImage_ButtonUp.
            return Properties.Resources.ToolbarBack;
        }
        public static Bitmap GetToolBarFileOpenImage()
        {
            return Properties.Resources.Folder;
        }
        public static Bitmap GetToolBarFileSaveImage()
        {
            return Properties.Resources.SaveDisk;
        }
        public static Bitmap GetToolBarFileNewImage()
        {
            return Properties.Resources.NewFile;
        }
        public static Bitmap GetToolBarFileImage()
        {
            return Properties.Resources.ToolbarFile;
        }
        public static Bitmap GetDischargeToolbarImage(EnumGetDischargeToolbarImage State)
        {
            // img starts as the Play image so there is a value to return if a later resource
            // lookup throws; this first assignment sits outside the try, so a failure here still
            // reaches the caller.
            Bitmap img = Properties.Resources.DischargeButtons_Play;
            try
            {
                switch (State)
                {
                    case EnumGetDischargeToolbarImage.Stop:
                        img = Properties.Resources.DischargeButton_Stop;
                        break;
                    case EnumGetDischargeToolbarImage.Play:
                        img = Properties.Resources.DischargeButtons_Play;
                        break;
                    case EnumGetDischargeToolbarImage.StepPlus:
                        img = Properties.Resources.DischargeButton_Step;
                        break;
                    case EnumGetDischargeToolbarImage.StepMinus:
                        img = Properties.Resources.DischargeButton_StepMinus;
                        break;
                    // ShowHideList and ShowHideTrend return the same bitmap.
                    case EnumGetDischargeToolbarImage.ShowHideList:
                        img = Properties.Resources.Crystal_Clear_app_kwriteGreen;
                        break;
                    case EnumGetDischargeToolbarImage.ShowHideTrend:
                        img = Properties.Resources.Crystal_Clear_app_kwriteGreen;
                        break;
                    default:
                        img = Properties.Resources.DischargeButtons_Play;
                        break;
                }
            }
            catch (Exception e)
            {
            	// Debug.WriteLine produces output only in builds with DEBUG defined; after
            	// logging, the method returns whatever img held before the throw, normally the
            	// Play image.
            	System.Diagnostics.Debug.WriteLine("GetDischargeToolbarImage: " + e.Message);	
            }

            return img;
        }

        public static Bitmap GetTrackSliderImage(bool bOver)
        {
            // true gives the hover slider image, and false falls to the default, the resting one.
            switch (bOver)
            {
                case true:
                    return Properties.Resources.TrackSliderOver;
                default:
                    return Properties.Resources.TrackSliderOut;
            }
        }
        public static Bitmap GetTrackSliderImage(bool bOver, RotateFlipType  Rotation)
        {

            // Copies the chosen image with new Bitmap(img) because RotateFlip changes a bitmap in
            // place; rotating the copy leaves img untouched, e.g. Rotate90FlipNone turns only the
            // returned bitmap. Each call allocates a new bitmap that the caller owns and should
            // dispose.
            Bitmap img = GetTrackSliderImage(bOver);

            Bitmap rotate = new Bitmap(img);
            rotate.RotateFlip(Rotation);
            return rotate;

        }

        public static Bitmap GetUserPreferenceImage()
        {
            return Properties.Resources.Preferences;
        }

/// <summary>
/// Same as startup state completion...called both...3 different state names
/// </summary>
/// <param name="state"></param>
/// <returns></returns>
        public static Bitmap GetStringStartupCompletionStateImage(Enum_StringStartupCompletionState state)
        {
            // Complete maps to the commissioned image and Incomplete to the not-yet-commissioned
            // one; any other cast value leaves img null.
            Bitmap img = null;
            switch (state)
            {
                case Enum_StringStartupCompletionState.enComplete:
                    img = Properties.Resources.StringCommissioned;
                    break;
                case Enum_StringStartupCompletionState.enIncomplete:
                    img = Properties.Resources.StringNotYetCommissioned;
                    break;
            }
            return img;

        }
        public static Bitmap GetToolRightArrowImage(bool bUpState)
        {
            // Starts with the up-state image and swaps to the down image only when bUpState is
            // false; GetToolLeftArrowImage follows the same pattern.
            Bitmap img = Properties.Resources.RightArrowUp;

            if (bUpState == false)
                img = Properties.Resources.RightArrowDown;

            return img;
        }
        public static Bitmap GetToolLeftArrowImage(bool bUpState)
        {
            Bitmap img = Properties.Resources.LeftArrowUp;

            if (bUpState == false)
                img = Properties.Resources.LeftArrowDown;

            return img;
        }
        public static Bitmap GetBAMResistanceTestRunningImage()
        {
            // GetBamOperatingStateImage uses this wrapper for its ResistanceTestInProgress case.
            Bitmap img = Properties.Resources.ResistanceTestinProgress;
            
            return img;
        }

        public static Bitmap GetCalibrationRunningImage()
        {
            // Returns the same Calibrate resource that GetSamOperatingStateImage reads directly,
            // so BAM and SAM calibrate states look the same.
            Bitmap img = Properties.Resources.Calibrate;
            
            return img;
        }


        /// <summary>
        /// Given the BAM operating state (FDM_t structure), return the associated image
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static Bitmap GetBamOperatingStateImage(Enum_BamOperatingStateImage  state)
        {
            // Maps an exact operating-state value to an icon: dedicated resources for not defined,
            // operational, cool down, resistance test, scan and calibrate, and GetSystemImage
            // icons for the comm, firmware and signature states. Because the values are bits,
            // ResistanceTestInProgress | ScanMode (0x000C) matches no case and shows the error
            // image.
            Bitmap imgBAMOperatingState = (Bitmap)null;
            switch (state)
            {
                case Enum_BamOperatingStateImage.FDM_NOTDEFINED:
                    imgBAMOperatingState = Properties.Resources.OperatingStateUnknown;
                    break;
                case Enum_BamOperatingStateImage.PoweredUpAndOperational:
                    imgBAMOperatingState = Properties.Resources.PoweredUpandOperational;
                    break;
                case Enum_BamOperatingStateImage.CoolDownMode:
                    imgBAMOperatingState = Properties.Resources.CoolDownMode;
                    break;
                case Enum_BamOperatingStateImage.ResistanceTestInProgress:
                    imgBAMOperatingState = GetBAMResistanceTestRunningImage();
                    break;
                case Enum_BamOperatingStateImage.ScanMode:
                    imgBAMOperatingState = Properties.Resources.Scan;
                    break;
                case Enum_BamOperatingStateImage.Calibrate:
                    imgBAMOperatingState = GetCalibrationRunningImage();
                    break;
                case Enum_BamOperatingStateImage.CommError:
                    // CommError, FirmwareFileError and SignatureError all share the Error system
                    // image, so the icon alone does not tell them apart.
                    imgBAMOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Error);
                    break;
                case Enum_BamOperatingStateImage.FirmwareUpgrade:
                    // FirmwareUpgrade shows the informational icon, not an error, through
                    // GetSystemImage.
                    imgBAMOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Informational);
                    break;
                case Enum_BamOperatingStateImage.FirmwareFileError:
                    imgBAMOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Error);
                    break;
                case Enum_BamOperatingStateImage.SignatureError:
                    imgBAMOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Error);
                    break;
                default:
                    // This really shouldn't be happening...come up w/an error
                    imgBAMOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Error);
                    break;
            }

            return imgBAMOperatingState;
        }


        public static Bitmap GetBamResistanceTestResultImage(EnumBamResistanceTestResults_Image state)
        {
            // Maps each result code to its own image; with no default case, a code above 0x0008
            // leaves imgResTestResults null, and the caller must handle null.
            Bitmap imgResTestResults = (Bitmap)null;

            switch (state)
            {
                case EnumBamResistanceTestResults_Image.FDM_NOTDEFINED:
                    imgResTestResults = Properties.Resources.ResistanceTestUnknown;
                    break;
                case EnumBamResistanceTestResults_Image.ResistanceTestVerificationOkay:
                    imgResTestResults = Properties.Resources.ResistanceTestVerificationOK;
                    break;
                case EnumBamResistanceTestResults_Image.HighAmbientTemperatureDetected:
                    imgResTestResults = Properties.Resources.ResistanceTestHighAmbientTemp;
                    break;
                case EnumBamResistanceTestResults_Image.TemperatureSensorFailed:
                    imgResTestResults = Properties.Resources.ResistanceTestTempSensorFailed;
                    break;
                case EnumBamResistanceTestResults_Image.WrongHardwareConfiguration:
                    imgResTestResults = Properties.Resources.ResistanceTestWrongHardwareConfig;
                    break;
                case EnumBamResistanceTestResults_Image.HighVoltageDetected:
                    imgResTestResults = Properties.Resources.ResistanceTestHighVoltageDetected;
                    break;
                case EnumBamResistanceTestResults_Image.LowVoltageDetected:
                    imgResTestResults = Properties.Resources.ResistanceTestLowVoltageDetected;
                    break;
                case EnumBamResistanceTestResults_Image.HighTestCurrentDetected:
                    imgResTestResults = Properties.Resources.ResistanceTestHighTestCurrent;
                    break;
                case EnumBamResistanceTestResults_Image.LowTestCurrentDetected:
                    imgResTestResults = Properties.Resources.ResistanceTestLowTestCurrent;
                    break;
            }

            return imgResTestResults;
        }

        public static Bitmap GetSamOperatingStateImage(Enum_SamOperatingStateImage state)
        {
            // Same scheme as the BAM getter but keyed to SAM bit values: FirmwareUpgrade and
            // MaintenanceRelay (0x0020) both show the info icon, and a combined word such as
            // 0x0003 (operational plus calibrate) falls to the error image.
            Bitmap imgSDUOperatingState = (Bitmap)null;
            switch (state)
            {
                case Enum_SamOperatingStateImage.FDM_NOTDEFINED:
                    imgSDUOperatingState = Properties.Resources.OperatingStateUnknown;
                    break;
                case Enum_SamOperatingStateImage.PoweredUpAndOperational:
                    imgSDUOperatingState = Properties.Resources.PoweredUpandOperational;
                    break;
                case Enum_SamOperatingStateImage.Calibrate:
                    // Reads the Calibrate resource directly, where the BAM getter goes through
                    // GetCalibrationRunningImage; both return the same bitmap.
                    imgSDUOperatingState = Properties.Resources.Calibrate;
                    break;
                case Enum_SamOperatingStateImage.CommError:
                    imgSDUOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Error);
                    break;
                case Enum_SamOperatingStateImage.FirmwareUpgrade:
                    imgSDUOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Informational);
                    break;
                case Enum_SamOperatingStateImage.FirmwareFileError:
                    imgSDUOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Error);
                    break;
                case Enum_SamOperatingStateImage.MaintenanceRelay:
                    imgSDUOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Informational);
                    break;
                case Enum_SamOperatingStateImage.SignatureError:
                    imgSDUOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Error);
                    break;
                default:
                    // This really shouldn't be happening...come up w/an error
                    imgSDUOperatingState = CustomTheme.GetSystemImage(Enum_SystemImage.Error);
                    break;
            }

            return imgSDUOperatingState;
        }

        /// <summary>
        /// Return more than one image...as alarms are made up of two images...
        /// one for the background, and the other for the "rings" around the center
        /// These images had to be different than the 'two image algo' 
        /// implemented already...thus two different methods...
        /// 
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static Bitmap[] GetAlarmStateImages(Enum_AlarmStateImage state)
        {
            // Always returns a two-element array: index 0 holds the one-ring image and index 1 the
            // two-ring image in the chosen color. For a value other than Critical or Maintenance
            // the array is still returned but both entries are null, so callers must check the
            // elements, not just the array.
            Bitmap[] imgAlarmState = new Bitmap[2];

            switch (state)
            {
                case Enum_AlarmStateImage.Critical:
                    imgAlarmState[0] = Properties.Resources.Alarm_Red2_OneRing.ToBitmap();
                    imgAlarmState[1] = Properties.Resources.Alarm_Red3_TwoRings.ToBitmap();
                    break;
                case Enum_AlarmStateImage.Maintenance:
                    imgAlarmState[0] = Properties.Resources.Alarm_Yellow2_OneRing.ToBitmap();
                    imgAlarmState[1] = Properties.Resources.Alarm_Yellow3_TwoRings.ToBitmap();
                    break;
            }

            return imgAlarmState;
        }

        /// <summary>
        /// Return one image...though it is debatable how different
        /// these alarm images would be from the rest of the allarm image(s)
        /// which have always return two images...
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static Bitmap GetAlarmStateImage(Enum_AlarmStateImage state)
        {
            // Returns only the two-ring image in the chosen color, matching index 1 of
            // GetAlarmStateImages; an unhandled value gives null.
            Bitmap imgAlarmState = null;
            switch (state)
            {
                case Enum_AlarmStateImage.Critical:
                    imgAlarmState = Properties.Resources.Alarm_Red3_TwoRings.ToBitmap();
                    break;
                case Enum_AlarmStateImage.Maintenance:
                    imgAlarmState = Properties.Resources.Alarm_Yellow3_TwoRings.ToBitmap();
                    break;
            }

            return imgAlarmState;
        }


        public static Bitmap GetSystemImage(Enum_SystemImage imgType)
        {
            // Status-icon lookup that the BAM and SAM state getters use for their error and
            // informational cases, so changing the Error or Informational image here changes those
            // device icons too. Pass and Error go through the validation-image getters,
            // Diagnostics through GetInProcessImage and GenericProcessing through the spinner
            // getter; an undefined value leaves imgResult null.
            Bitmap imgResult = null;

            switch (imgType)
            {
                case Enum_SystemImage.Pass:
                    imgResult = GetValidationPassedImage();
                    break;
                case Enum_SystemImage.Error:
                    imgResult = GetValidationFailedImage();
                    break;
                case Enum_SystemImage.Warning:
                    imgResult = Properties.Resources.SystemWarning;
                    break;
                case Enum_SystemImage.Informational:
                    imgResult = Properties.Resources.SystemInfo;
                    break;
                case Enum_SystemImage.Diagnostics:
                    imgResult = GetInProcessImage();
                    break;
                case Enum_SystemImage.GenericProcessing:
                    imgResult = CustomTheme.GetVowSpinnerImage();
                    break;
            }

            return imgResult;
        }


        public static Bitmap GetUrhinLengendImage()
        {
            // Legend and mouse images are direct passthroughs to fixed resources with no state
            // handling.
            return Properties.Resources.Legend4;
        }
        public static Bitmap GetMouseImageImage()
        {
            return Properties.Resources.Mouse_37x40_OnDimGray;
        }

        public static Bitmap GetEthernetLegendImage()
        {
            return Properties.Resources.Ethernet_Legend;
        }

        public static Bitmap GetCloneImage(bool bCloneOn)
        {
            // true selects the Clone_ON image, and false the Clone_OFF image.
            if (bCloneOn)
                return Properties.Resources.Clone_ON;
            else
                return Properties.Resources.Clone_OFF;
        }

        public static Bitmap GetLayoutImage(uint layout)
        {
            // Layout 1 shows the full single-pane icon and 2 the double-pane icon; every other
            // value, including 0 and anything from 3 up, shows the tri-pane icon, so another
            // layout count needs its own case here.
            switch (layout)
            {
                case 1:
                    return Properties.Resources.Window_FullPaneView;
                case 2:
                    return Properties.Resources.Window_DoublePaneView;
                default:
                    return Properties.Resources.Window_TriPaneView;
            }
        }

        public static Bitmap GetLayoutRotateImage()
        {
            return Properties.Resources.Window_ViewChange;
        }


        public static Bitmap GetUpDownArrows(ArrowState state)
        {
            // Only ArrowUp selects the up image; every other value returns the down image.
            if (state == ArrowState.ArrowUp)
                return Properties.Resources.ArrowUp;
            else
                return Properties.Resources.ArrowDown;
        }

        public static Bitmap GetThemeButtonImage(ButtonState state)
        {
            // Each of the four states has an explicit case; the default repeats the ButtonInactive
            // image, so an out-of-range cast still shows the resting look.
            switch (state)
            {
                case ButtonState.ButtonOver:
                    return Properties.Resources.ThemeButtonOver;
                case ButtonState.ButtonClicked:
                    return Properties.Resources.ThemeButtonDown;
                case ButtonState.ButtonInactive:
                    return Properties.Resources.ThemeButtonOut;
                case ButtonState.ButtonDisabled:
                    return Properties.Resources.ThemeButtonDisabled;
                default:
                    return Properties.Resources.ThemeButtonOut;
            }
        }

        public static void SetButtonStyle(Button btn)
        {
            // Border size 0 hides the border, and its color matches the theme background, so
            // raising BorderSize later draws a border that blends in. The transparent checked,
            // pressed and hover colors stop the framework from repainting the back color on
            // interaction, leaving visual feedback to whatever images the caller assigns.
            // FlatAppearance settings take effect only when FlatStyle is Flat, which the last line
            // sets.
            btn.FlatAppearance.BorderColor = CustomTheme.GetCurrentThemebackgroundColor();
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatAppearance.CheckedBackColor = Color.Transparent;
            btn.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btn.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btn.FlatStyle = FlatStyle.Flat;

        }

        public static Bitmap GetCalnorixLogoImage()
        {
            // The logo getters below are direct passthroughs that differ only in which size and
            // background variant of a logo resource they return.
            return Properties.Resources.trustbatteries;
        }
        public static Bitmap GetCalnorixLogoImageLarge()
        {
            return Properties.Resources.companyLogoTrustBatteriesLarge;
        }

        public static Bitmap GetCalnorixLogoImageLargeTransparent()
        {
            return Properties.Resources.companyLogoTrustBatteriesLargeTransparent;
        }

        public static Bitmap GetCalnorixLogoImageSmallTransparent()
        {
            return Properties.Resources.companyLogoTrustBatteriesSmallTransparent;
        }

        public static Bitmap GetAltariaLogoImageSmall()
        {
            return Properties.Resources.ver_logo_tm_sm_hrz_rgb_gry;
        }

        public static Bitmap GetCalnorixLogoImageSmallTransparentBlack()
        {
            return Properties.Resources.companyLogoTrustBatteriesSmallTransparentBlack;
        }

        public static Bitmap GetVerticalCalnorixLogoImage()
        {
            return Properties.Resources.CalnorixREFLEXBorderfull;
        }
        public static Bitmap GetOKImage()
        {
            // GetOKImage and GetERRORImage return the same Checkmark and X resources that
            // GetOkStateImage25x25 chooses between.
            return Properties.Resources.Checkmark;
        }
        public static Bitmap GetERRORImage()
        {
            return Properties.Resources.X;
        }
        public static Bitmap GetInProcessImage()
        {
            // GetSystemImage uses this for Diagnostics.
            return Properties.Resources.InProcess;
        }
        public static Bitmap GetValidationFailedImage()
        {
            // GetSystemImage uses this for Error, so it also serves every error state in the BAM
            // and SAM getters.
            return Properties.Resources.ValidationFailed;
        }
        public static Bitmap GetValidationPassedImage()
        {
            // GetSystemImage uses this for Pass.
            return Properties.Resources.ValidationPassed;
        }
        public static Bitmap GetOkStateImage25x25(bool bOk)
        {
            // true returns Checkmark and false returns X; nothing here enforces the 25x25 size, so
            // the size is whatever the resources hold.
            if (bOk) return Properties.Resources.Checkmark;
            return Properties.Resources.X;
        }

        public static Bitmap GetIconExclamationImage()
        {
            return Properties.Resources.IconExclamation;
        }
        public static Bitmap GetIconInformationImage()
        {
            return Properties.Resources.IconInformation;
        }

        public static Bitmap GetZoomInImage()
        {
            // Zoom icons, each one fixed resource with no state handling.
            return Properties.Resources.ZoomIn;
        }
        public static Bitmap GetZoomOutImage()
        {
            return Properties.Resources.ZoomOut;
        }
        public static Bitmap GetZoomNoneImage()
        {
            return Properties.Resources.ZoomNone;
        }

        public static Bitmap GetBamImage()
        {
            // Returns the same BAM resource as GetSamImageUXSM, so both calls give the same
            // picture.
            return Properties.Resources.BAM;
        }

        public static Bitmap GetSamImageUXBM50_UXIM()
        {
            // Each SAM variant getter returns one fixed resource and leaves the choice of variant
            // to the caller.
            return Properties.Resources.UXBM50_UXIM;
        }

        public static Bitmap GetSamImageUXBM50_UXIM_UXCT()
        {
            return Properties.Resources.UXBM_UXCT_Icon;
        }

        public static Bitmap GetSamImageUXTM()
        {
            return Properties.Resources.UXTM;
        }

        public static Bitmap GetSamImageUXSM()
        {
            return Properties.Resources.BAM;
        }

        public static Bitmap GetLinkerImage()
        {
            return Properties.Resources.UXCM;
        }

        public static Bitmap GetConnectionLegendImage(ConnectionLegend state)
        {
            // USB, Ethernet and Modem map to the theme button over image, the theme button down
            // image and the X image; undefined values also get X.
            switch (state)
            {
                case ConnectionLegend.USB:
                    return Properties.Resources.ThemeButtonOver;
                case ConnectionLegend.Ethernet:
                    return Properties.Resources.ThemeButtonDown;
                case ConnectionLegend.Modem:
                    return Properties.Resources.X;
                default:
                    return Properties.Resources.X;
            }
        }

        public static Bitmap GetAppStartupSystemSetupImage(bool b_enabledImage)
        {
            // Returns BatteryMonitorConfig, the same resource GetHWStartup_HardwareConfig_Image
            // returns when enabled, whatever flag is passed.
            return  Properties.Resources.BatteryMonitorConfig;
        }

        public static Bitmap GetAppStartupConnectImage(bool b_enabledImage)
        {
            return Properties.Resources.BatteryMonitorConnect;
        }


        public static Bitmap GetSystemSetupNewImage(bool b_enabledImage)
        {
            // The New, Edit and Send setup getters each return one fixed resource regardless of
            // the flag passed.
            return Properties.Resources.BatteryNewFile;
        }

        public static Bitmap GetSystemSetupEditImage(bool b_enabledImage)
        {
            return Properties.Resources.BatteryEditFile;
        }

        public static Bitmap GetSystemSetupSendImage(bool b_enabledImage)
        {
            return Properties.Resources.BatterySendFile;
        }


        public static Bitmap GetHWStartup_InstallValidation_Image(bool b_enabledImage)
        {
            // Enabled selects the normal image and disabled the _Disabled variant; three other
            // hardware-startup getters that take a flag follow the same pattern.
            if (b_enabledImage)
            {
                return Properties.Resources.InstallationValidation;
            }
            else
            {
                return Properties.Resources.InstallationValidation_Disabled;
            }
        }
        public static Bitmap GetHWStartup_HardwareConfig_Image(bool b_enabledImage)
        {
            if (b_enabledImage)
            {
                // The enabled image is the same BatteryMonitorConfig resource that
                // GetAppStartupSystemSetupImage returns.
                return Properties.Resources.BatteryMonitorConfig;
            }
            else
            {
                return Properties.Resources.BatteryMonitorConfig_Disabled;
            }
        }


        public static Bitmap GetHWStartup_StringValidation_Image(bool b_enabledImage)
        {
            if (b_enabledImage)
            {
                return Properties.Resources.StringValidation;
            }
            else
            {
                return Properties.Resources.StringValidation_Disabled;
            }
        }
        public static Bitmap GetHWStartup_OperationalParameters_Image(bool b_enabledImage)
        {
            if (b_enabledImage)
            {
                return Properties.Resources.OperationalParameters;
            }
            else
            {
                return Properties.Resources.OperationalParameters_Disabled;
            }
        }
        public static Bitmap GetHWStartup_Logging_Image()
        {
            // The logging, floating-alarm and discharge-alarm steps take no flag and have no
            // disabled variant, so they always return the same image.
            return Properties.Resources.StringLogging;
        }
        public static Bitmap GetHWStartup_FloatAlarms_Image()
        {
            return Properties.Resources.StringFloatingAlarm;
        }
        public static Bitmap GetHWStartup_DischargeAlarms_Image()
        {
            return Properties.Resources.StringDischargeAlarm;
        }
    }
}
