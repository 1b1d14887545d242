/*
 * Contract for the intertier assignment page: the assignment rows and a flag that enables
 * assignment.
 */
using System.Collections.Generic;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_AssignIntertier : IViewEx
    {
        // IO
        List<AssignIntertierViewData> IntertierAssignments { get; set; }
        bool EnableInterTierAssignment { get; set; }
    }
}
