/*
 * Orders EventIdentifier views by ascending EventID, giving -1, 0 or 1.
 */
#region [ Using Directives ]
using System.Collections.Generic;
using NordeTra;
#endregion End of Using

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    class CompareByEventIdentifier : IComparer<NewMiniBatteryExplorer.Controls.Views.EventIdentifier>{

        public int Compare(Controls.Views.EventIdentifier x, Controls.Views.EventIdentifier y)
        {
            int result = 0;
            // Equal IDs give 0, so an unstable sort may reorder them; e.g. EventID 3 against 7
            // yields -1.
            if (x.EventID < y.EventID) result = -1;
            else if (x.EventID > y.EventID) result = 1;
            else  result = 0;

            return result;
        }
    }
}
