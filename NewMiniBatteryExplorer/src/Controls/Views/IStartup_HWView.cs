/*
 * Describes a hardware map view that shows hardware nodes as rows, keeps the selected row and
 * hardware node, and raises events when either selection changes or a node is clicked. It extends
 * IView, so an implementer also supplies the shared change event, dirty flag, refresh, validation
 * and event-switch members.
 */
using System;
using System.Collections.Generic;

using CustomUIControls1;
using CustomUIControls1.utils;

using NewMiniBatteryExplorer.User_Interface;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_HWView : IView
    {
        #region PROPERTIES

        Enum_HWViewSelectionMode SelectionMode
        {
            get;
            set;
        }

        Enum_HWViewLayoutMode LayoutMode
        {
            get;
            set;
        }

        HWViewNode Root
        {
            get;
            set;
        }

        List <HWViewRow> Rows
        {
            get;
            set;
        }

        /// <summary>
        /// A WinForms control that implements this interface can satisfy Text and ContextMenuStrip
        /// with the public properties it inherits from Control.
        /// </summary>
        string Text
        {
            get;
            set;
        }

        int SelectedRowIndex
        {
            get;
            set;
        }

        ushort SelectedHardwareNodeID
        {
            get;
            set;
        }

        CDataAcquisitionTerminal.Enum_HardwareType SelectedHardwareType
        {
            get;
            set;
        }

        HWViewNode SelectedHardwareNode
        {
            get;
            set;
        }

        ContextMenuStrip ContextMenuStrip 
        {
            get;
            set;
        }

        #endregion PROPERTIES

        #region METHODS
        void SetPostAnimationCallback(CSceneMgr.fnPostAnimationFrame handler);
        #endregion METHODS

        #region EVENTS
        event EventHandler OnRowSelectedIndexChanged;
        event EventHandler OnSelectedHardwareNodeIDChanged;
        event EventHandler<HWViewNodeMouseClickEventArgs> HWViewNodeMouseClick;
        #endregion EVENTS
    }
}
