/*
 * Defines the base view contract and IViewEx, which adds load and unload events, the underlying
 * WinForms control and a settable dirty flag.
 */
using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IView
    {
        event EventHandler DataChangedEvent;
        bool IsDirty { get; }
        void UpdateView();
        void UpdateData();
        ViewValidationResult ValidateUserInput();
        void EnableEvents(bool b_enabled);
    }

    public interface IViewEx : IView
    {
        event EventHandler LoadEvent;
        event EventHandler UnloadEvent;

        System.Windows.Forms.Control ViewControl
        {
            get;
        }

        /// <summary>
        /// This IsDirty hides the get-only IView.IsDirty. A single public property with both get
        /// and set satisfies both.
        /// </summary>
        bool IsDirty
        {
            get;
            set;
        }
    }
}
