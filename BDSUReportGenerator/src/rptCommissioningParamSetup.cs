/*
 * Splits one caller-supplied XML document across a report and six subreports. The constructor
 * calls InitializeReport, which loads the layout, picks up the sections and controls, and hooks
 * the event handlers. The caller must then set DataSource to an XMLDataSource before running the
 * report. When the report starts, the handler reads that source, binds the main report to its
 * "logging" nodes, and gives each subreport control a new report instance fed from its own XPath
 * into the same document.
 */
using System;
using System.Data;
using System.Security.Policy;

using DataLayer;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.DataSources;
using BLayer.Misc;
using SystemControllerLibrary;

using System.Xml;
using System.Xml.XPath;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Commissioning setup report. It expects an XMLDataSource to be assigned before it runs and
    /// splits that XML into its own data and six subreports.
    /// </summary>
    public class rptCommissioningParamSetup : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// Only the layout is set up here; no data source is created, so the caller's assignment is
        /// the only input the report gets.
        /// </summary>
        public rptCommissioningParamSetup()
        {
            // This must run first, because the ReportStart handler writes to the SubReport fields
            // that this call fills in.
            InitializeReport();
        }

        #region Private methods

        /// <summary>
        /// The data source assigned by the caller is read first and then replaced, so every XPath
        /// below is evaluated against the caller's document rather than against the "logging" node
        /// list.
        /// </summary>
        private void rptCommissioningParamSetup_ReportStart(object sender, EventArgs eArgs)
        {
            // The direct cast throws InvalidCastException if the caller assigned any other data
            // source type. A null DataSource casts to null, and the next Field call then throws
            // NullReferenceException.
            XMLDataSource loggingData = (XMLDataSource)this.DataSource;

            // One variable is reused for all seven sources, but each one is a new instance, so no
            // two reports share a data source object.
            XMLDataSource tempDataSource;

            tempDataSource = new XMLDataSource();
            // The main report binds only to the "logging" nodes; the alarm sections are rendered
            // by subreports.
            tempDataSource.NodeList = (XmlNodeList)loggingData.Field("logging", true);

            // From here on the main report's rows come only from the logging nodes; loggingData
            // keeps the caller's source for the subreport lookups below.
            this.DataSource = tempDataSource;

            // Each subreport gets a new report instance and its own node list. A missing XPath
            // gives an empty list, so that section prints no rows.
            this.subFloatAlarms.Report = new rptCommissioningParamSetupFloatAlarms();
            tempDataSource = new XMLDataSource();
            // The true argument returns the matches as a node list, which the XmlNodeList cast
            // relies on; each path is relative to the caller's document.
            tempDataSource.NodeList = (XmlNodeList)loggingData.Field("floatAlarms/alarm", true);
            this.subFloatAlarms.Report.DataSource = tempDataSource;

            // Cell alarms follow the same section/alarm pattern as float alarms, giving one
            // subreport row per alarm element.
            this.subCellAlarms.Report = new rptCommissioningParamSetupCellAlarms();
            tempDataSource = new XMLDataSource();
            tempDataSource.NodeList = (XmlNodeList)loggingData.Field("cellAlarms/alarm", true);
            this.subCellAlarms.Report.DataSource = tempDataSource;

            // Thresholds are listed per cell element rather than per alarm, so this subreport
            // prints one row for each individualAlarmsThresholds/cell node.
            this.subIndividualAlarmThresholds.Report = new rptCommissioningParamSetupIndividualAlarmThresholds();
            tempDataSource = new XMLDataSource();
            tempDataSource.NodeList = (XmlNodeList)loggingData.Field("individualAlarmsThresholds/cell", true);
            this.subIndividualAlarmThresholds.Report.DataSource = tempDataSource;

            this.subThermalRunawayAlarms.Report = new rptCommissioningParamSetupThermalRunawayAlarms();
            tempDataSource = new XMLDataSource();
            tempDataSource.NodeList = (XmlNodeList)loggingData.Field("thermalRunawayAlarms/alarm", true);
            this.subThermalRunawayAlarms.Report.DataSource = tempDataSource;

            this.subDischargeAlarms.Report = new rptCommissioningParamSetupDischargeAlarms();
            tempDataSource = new XMLDataSource();
            // Discharge alarms sit one level deeper (dischargeAlarms/alarms/alarm), while the
            // detection-method subreport binds to the dischargeAlarms node itself.
            tempDataSource.NodeList = (XmlNodeList)loggingData.Field("dischargeAlarms/alarms/alarm", true);
            this.subDischargeAlarms.Report.DataSource = tempDataSource;

            this.subDischargeAlarmsDetectionMethod.Report = new rptCommissioningParamSetupDischargeAlarmsDetectionMethod();
            tempDataSource = new XMLDataSource();
            // With no child step in the path, each dischargeAlarms element becomes a single row.
            tempDataSource.NodeList = (XmlNodeList)loggingData.Field("dischargeAlarms", true);
            this.subDischargeAlarmsDetectionMethod.Report.DataSource = tempDataSource;
        }


        #endregion

        /// <summary>
        /// Hooked to the Detail section's Format event in InitializeReport; it changes nothing, so
        /// detail rows print exactly as the layout defines them.
        /// </summary>
        private void Detail_Format(object sender, EventArgs eArgs)
        {

        }

        #region ActiveReports Designer generated code
        /// <summary>
        /// Every designer field stays null until InitializeReport assigns it from the loaded
        /// layout.
        /// </summary>
        private DataDynamics.ActiveReports.GroupHeader GroupHeader1 = null;
        private DataDynamics.ActiveReports.Label Label = null;
        private DataDynamics.ActiveReports.Label Label1 = null;
        private DataDynamics.ActiveReports.Label Label2 = null;
        private DataDynamics.ActiveReports.TextBox TextBox = null;
        private DataDynamics.ActiveReports.Label Label3 = null;
        private DataDynamics.ActiveReports.TextBox TextBox1 = null;
        private DataDynamics.ActiveReports.TextBox TextBox2 = null;
        private DataDynamics.ActiveReports.TextBox TextBox3 = null;
        private DataDynamics.ActiveReports.Detail Detail = null;
        /// <summary>
        /// The declaration order here differs from the control order in the layout; only the
        /// indices used in InitializeReport decide which control each field holds.
        /// </summary>
        private DataDynamics.ActiveReports.SubReport subFloatAlarms = null;
        private DataDynamics.ActiveReports.SubReport subIndividualAlarmThresholds = null;
        private DataDynamics.ActiveReports.SubReport subDischargeAlarms = null;
        private DataDynamics.ActiveReports.SubReport subDischargeAlarmsDetectionMethod = null;
        private DataDynamics.ActiveReports.SubReport subCellAlarms = null;
        private DataDynamics.ActiveReports.SubReport subThermalRunawayAlarms = null;
        private DataDynamics.ActiveReports.PageBreak PageBreak = null;
        private DataDynamics.ActiveReports.PageBreak PageBreak1 = null;
        private DataDynamics.ActiveReports.GroupFooter GroupFooter1 = null;

        /// <summary>
        /// Controls are fetched by index within each section, so their order in the .rpx file must
        /// not change.
        /// </summary>
        public void InitializeReport()
        {
            // The string must match the embedded resource name of the layout file, so renaming or
            // moving the .rpx means changing it here as well.
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningParamSetup.rpx");
            // Sections are looked up by the names given in the .rpx, so renaming a section in the
            // designer breaks these lookups.
            this.GroupHeader1 = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GroupHeader1"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[0]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[1]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[2]));
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.GroupHeader1.Controls[3]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[4]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.GroupHeader1.Controls[5]));
            this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.GroupHeader1.Controls[6]));
            this.TextBox3 = ((DataDynamics.ActiveReports.TextBox)(this.GroupHeader1.Controls[7]));
            // Detail holds the six subreports at indices 0 to 5 and two page breaks after them. If
            // a different control sits at one of these indices, the cast throws
            // InvalidCastException.
            this.subFloatAlarms = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
            this.subIndividualAlarmThresholds = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[1]));
            this.subDischargeAlarms = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[2]));
            this.subDischargeAlarmsDetectionMethod = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[3]));
            this.subCellAlarms = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[4]));
            this.subThermalRunawayAlarms = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[5]));
            this.PageBreak = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[6]));
            this.PageBreak1 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[7]));
            // Handlers are attached once for each instance; calling InitializeReport a second time
            // would attach them again, and each handler would then run twice.
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
            this.ReportStart += new System.EventHandler(this.rptCommissioningParamSetup_ReportStart);
        }
        #endregion
    }
}
