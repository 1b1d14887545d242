/*
 * Contract for moving strings between available and assigned lists. Each list has a selected index
 * and a selection event, and assign and unassign events are raised as well.
 */
using System;
using System.Collections.Generic;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_AssignStringView : IView
    {
        // IO
        List<Startup_BatteryStringData> StringsAvailable { get; set; }
        List<Startup_BatteryStringData> StringsAssigned { get; set; }
        int StringsAvailableSelectedIdx { get; set; }
        int StringsAssignedSelectedIdx { get; set; }

        // events
        event EventHandler OnAssignSelected;
        event EventHandler OnUnassignSelected;
        event EventHandler OnStringsAvailableSelected;
        event EventHandler OnStringsAssignedSelected;
    }
}
