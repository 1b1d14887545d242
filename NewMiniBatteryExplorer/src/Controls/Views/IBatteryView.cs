/*
 * Contract for a battery view that exposes its name and number of strings.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IBatteryView : IView
    {
        string BatteryName
        {
            get;
            set;
        }

        ushort NumberOfStrings
        {
            get;
            set;
        }

        
    }
}
