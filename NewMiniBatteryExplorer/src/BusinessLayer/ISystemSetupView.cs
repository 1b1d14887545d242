/*
 * Contract for the system-setup view: four selection events for new, edit, send and close, plus
 * operations to show and close it and to read or set its visibility.
 */
using System;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    public interface ISystemSetupView
    {
        // events
        event EventHandler OnNewSelected;
        event EventHandler OnEditSelected;
        event EventHandler OnSendSelected;
        event EventHandler OnCloseSelected;

        // operations
        void ShowView();
        void CloseView();
        bool VisibleView { get; set; }

    }
}
