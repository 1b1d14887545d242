/*
 * Contract for a hardware view that exposes its IP address, subnet mask and gateway as strings.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IHardwareView : IView
    {
        string IPAddress
        {
            get;
            set;
        }

        string SubnetMask
        {
            get;
            set;
        }

        string Gateway
        {
            get;
            set;
        }
    }
}
