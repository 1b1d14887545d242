/*
 * Sets out the BAM validation page. The caller fills in identity text, hardware status, resistance
 * test data and four lists of cell readings. The view hands back the user's check flags, cell
 * counts, voltage and selected reading numbers. Each of the four reading lists is paired with a
 * selected-number property and an apply event named after it.
 */
using System;
using System.Collections.Generic;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_ValidateBAMView : IView
    {

        #region METHODS
        void InitializeView();
        void CleanupView();
        void SetPopulateImageListCallback(fnPopulateImageListCallback callback);

        #endregion METHODS

        #region PROPERTIES
        /// <summary>
        /// Overloads the parameterless IView.UpdateView, so an implementer supplies both forms: one
        /// with the flag and one without.
        /// </summary>
        void UpdateView(bool includeUserInputFields);

        bool IsVirtualNode
        {
            get;
            set;
        }

        string ModelNumber
        {
            get;
            set;
        }

        string SerialNumber
        {
            get;
            set;
        }

        string BootFirmwareVersion
        {
            get;
            set;
        }

        string FlashFirmwareVersion
        {
            get;
            set;
        }
        string AddressID
        {
            get;
            set;
        }

        string HardwareRevision
        {
            get;
            set;
        }

        string TagID
        {
            get;
            set;
        }

        List<CHardwareStatusItem> HardwareStatus
        {
            get;
            set;
        }

        List<CBAMResistanceTestData> ResistanceTestData
        {
            get;
            set;
        }

        /// <summary>
        /// Each check flag sits beside the values it covers: monitored cells with the From/To pair,
        /// total cell count with TotalCellCount, and detected voltage with DetectedCellVoltage. The
        /// last resistance test check goes with ResistanceTestData.
        /// </summary>
        bool ActualCellsMonitoredCheck
        {
            get;
            set;
        }

        bool TotalCellCountCheck
        {
            get;
            set;
        }

        bool LastResistanceTestResultsCheck
        {
            get;
            set;
        }

        bool DetectedCellVoltageCheck
        {
            get;
            set;
        }

        int ActualCellsMonitoredFrom
        {
            get;
            set;
        }

        int ActualCellsMonitoredTo
        {
            get;
            set;
        }

        int TotalCellCount
        {
            get;
            set;
        }

        float DetectedCellVoltage
        {
            get;
            set;
        }

        List<CBAMCellReadingDetail> VoltageReadings
        {
            get;
            set;
        }

        List<CBAMCellReadingDetail> TemeratureReadings
        {
            get;
            set;
        }

        List<CBAMCellReadingDetail> ITVoltageReadings
        {
            get;
            set;
        }

        List<CBAMCellReadingDetail> ICVoltageReadings
        {
            get;
            set;
        }

        /// <summary>
        /// These four selectors follow the order of the reading lists above: cell voltage, cell
        /// temperature, IT voltage and IC voltage.
        /// </summary>
        int SelectedCellNumVoltageReading
        {
            get;
            set;
        }

        int SelectedCellNumTemperatureReading
        {
            get;
            set;
        }

        int SelectedITNumVoltageReading
        {
            get;
            set;
        }

        int SelectedICNumVoltageReading
        {
            get;
            set;
        }

        #endregion PROPERTIES
        #region EVENTS

        event EventHandler OnCellVoltageUserApply;
        event EventHandler OnCellTemperatureUserApply;
        event EventHandler OnITCellVoltageUserApply;
        event EventHandler OnICCellVoltageUserApply;
        #endregion EVENTS
    }
}
