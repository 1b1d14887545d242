/*
 * A view that lists selectable strings and exposes the selected one's position through
 * SelectedStringIdx.
 */
using System.Collections.Generic;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_SelectStringView : IView
    {
        #region PROPERTIES
        List<CSelectStringData> Strings
        {
            get;
            set;
        }
        
        int SelectedStringIdx
        {
            get;
            set;
        }
 
        #endregion 
    }
}
