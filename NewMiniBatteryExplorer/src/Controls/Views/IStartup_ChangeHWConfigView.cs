/*
 * Contract for changing a hardware node's configuration: the selected node, pending config-index
 * changes, and events to apply, rediscover, and change a node's config index or charger frequency.
 */
using System;
using CustomUIControls1.utils;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_ChangeHWConfigView : IView
    {
        //IO
        HWViewNode SelectedNode { get; set; }
        Startup_Wizard_Controls.NodeConfigChanges NodeConfigIndexChanges { get; set; }

        event EventHandler OnApplyConfigChanges;
        event EventHandler OnRediscoverUXCT;
        event EventHandler OnChangeConfigIndexOfNode;
        event EventHandler OnChangeChargerFrequencyOfNode;
    }
}
