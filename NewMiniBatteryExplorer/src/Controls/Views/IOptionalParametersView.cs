/*
 * Optional measurement parameters, and the view that edits them.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// The ten members match the view's ten properties one for one and in the same order, and name
    /// the field that SetFieldEnabled acts on; a new property needs a matching member here.
    /// </summary>
    public enum Enum_OptionalParametersField
    {
        StringCurrentSelected,
        StringCurrentTransRatio,
        FloatCurrentSelected,
        FloatCurrentTransRatio,
        RippleCurrentSelected,
        RippleCurrentTransRatio,
        AmbientTemperatureSelected,
        AmbientTemperatureCount,
        IndividualCellTemperatureSelected,
        IntercellResistanceSelected
    }

    public interface IOptionalParametersView : IView
    {
        // IO
        bool StringCurrentSelected { get; set; }
        /// <summary>
        /// Ratios are ushort, so each is limited to 0 through 65535, while the ambient sensor count
        /// is an int.
        /// </summary>
        ushort StringCurrentTransRatio { get; set; }
        bool FloatCurrentSelected { get; set; }
        ushort FloatCurrentTransRatio { get; set; }
        bool RippleCurrentSelected { get; set; }
        ushort RippleCurrentTransRatio { get; set; }
        bool AmbientTemperatureSelected { get; set; }
        int AmbientTemperatureCount { get; set; }
        bool IndividualCellTemperatureSelected { get; set; }
        bool IntercellResistanceSelected { get; set; }

        void SetFieldEnabled(Enum_OptionalParametersField field, bool isEnabled);
    }
}
