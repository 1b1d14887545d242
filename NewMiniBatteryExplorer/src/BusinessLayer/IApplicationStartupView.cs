/*
 * Contract for the welcome view: a don't-show-again flag, three selection events for setup,
 * connect and close, and operations to show, close and test or set visibility.
 */
using System;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    public interface IApplicationStartupView
    {
        bool DoNotShowWelcomeScreenAgain { get; set; }

        event EventHandler OnSystemSetupSelected;
        event EventHandler OnConnectSelected;
        event EventHandler OnCloseSelected;

        // operations
        void ShowView();
        void CloseView();
        bool VisibleView { get; set; }
    }
}
