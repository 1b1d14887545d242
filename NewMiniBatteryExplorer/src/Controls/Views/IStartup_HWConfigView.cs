/*
 * Selection and layout modes, and the contract for the hardware node view.
 */
using System;
using System.Collections.Generic;
using CustomUIControls1.utils;
using System.Windows.Forms;
using NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_HWViewSelectionMode
    {
        SelectRow,
        SelectSingleNode
    }

    public enum Enum_HWViewLayoutMode
    {
        Stretch,
        Flow
    }

    /// <summary>
    /// Exposes the node tree through Root, and its rows as a separate list. Selection works by row
    /// index or by single node, and two lists hold the IDs of nodes whose hardware node or
    /// frequency changed. SetPostAnimationCallback registers a CSceneMgr post-animation-frame
    /// handler, and HWViewNodeMouseClick passes its own event-args type.
    /// </summary>
    public interface IStartup_HWConfigView : IView
    {
        Enum_HWViewSelectionMode SelectionMode { get; set; }
        Enum_HWViewLayoutMode LayoutMode { get; set; }

        HWViewNode Root { get; set; }
        List<HWViewRow> Rows { get; set; }
        string Text { get; set; }
        int SelectedRowIndex { get; set; }
        HWViewNode SelectedHardwareNode { get; set; }
        List<ushort> ChangedNodeHWNodeIDList { get; set; }
        List<ushort> ChangedFrequencyNodeIDList { get; set; }
        ContextMenuStrip ContextMenuStrip { get; set; }

        void SetPostAnimationCallback(CSceneMgr.fnPostAnimationFrame handler);

        event EventHandler OnRowSelectedIndexChanged;
        event EventHandler OnSelectedHardwareNodeIDChanged;
        event EventHandler<HWViewNodeMouseClickEventArgs> HWViewNodeMouseClick;
        event EventHandler OnNodeConfigIndexChangedByUser;
    }
}
