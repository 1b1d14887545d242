/*
 * Row states for the discharge summary grid, and the contract of the view that shows that grid.
 */
using System;
using System.Collections.Generic;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// States run from 0 to 4 in order: unknown, ready, downloading, downloaded, then view.
    /// </summary>
    public enum Enum_DischargeSummaryRowState
    { 
        enUnknown      = 0,
        enReadyToDownload = 1,
        enDownloading  = 2,
        enDownloaded   = 3,
        enView         = 4
    }

    /// <summary>
    /// Per-row states travel in a list separate from the summary data table; the selected index and
    /// its change event let the presenter follow the row the user picks.
    /// </summary>
    public interface IDischargeSummary : IViewEx
    {
        event EventHandler OnGridButtonActionSelected;
        event EventHandler OnApplySettings;

        // IO
        CDischargeSettings Settings { get; set; }

        DataLayer.Entities.dsStringDischargeSummary.StringDischargeSummaryDataTable StringDischargeSummaryDataTable { get; set; }

        List<DischargeSummaryRowState> StringDischargeSummaryRecordsState { get; set; }

        int SelectedDischargeSummaryIndex { get;  set; }
 
        // methods

        void ResetSummaryGridButtonsState();

        event EventHandler OnSelectedDischargeSummaryIndexChanged;
    }
}
