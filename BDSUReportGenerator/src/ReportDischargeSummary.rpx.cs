/*
 * Lays out a discharge summary block: six labels and a line placed by the .rpx layout, plus one
 * subreport that shows ReportDischargeSummaryDetail. The constructor loads the layout and wires
 * Detail_Format. Each time Detail formats, that handler creates a new detail report and attaches
 * it to the subreport. ReportDischarge uses this class as one of its own subreports.
 */
using System;

namespace BDSUReportGenerator
{    
    /// <summary>
    /// Summary description for ReportDischargeSummary.
    /// </summary>
    public class ReportDischargeSummary : DataDynamics.ActiveReports.ActiveReport        {
        /// <summary>
        /// Child report reference, reassigned on each Detail format.
        /// </summary>
        ReportDischargeSummaryDetail DischargeSummaryDetailReport = null;

        public ReportDischargeSummary()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
        }
        /// <summary>
        /// A new child is created on every format pass, so each rendered Detail gets its own report
        /// instance.
        /// </summary>
        private void Detail_Format(object sender, EventArgs eArgs)
        {
            DischargeSummaryDetailReport = new ReportDischargeSummaryDetail();
            SRDischargesummaryDetail.Report = DischargeSummaryDetailReport;
        }

        #region ActiveReports Designer generated code    
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.Label Label6;
        private DataDynamics.ActiveReports.Label Label7;
        private DataDynamics.ActiveReports.Label Label10;
        private DataDynamics.ActiveReports.Label Label11;
        private DataDynamics.ActiveReports.Label Label22;
        private DataDynamics.ActiveReports.Label Label25;
        /// <summary>
        /// The labels and this line are only positioned by the layout. No code here reads or
        /// changes them.
        /// </summary>
        private DataDynamics.ActiveReports.Line ThresholdLine;
        private DataDynamics.ActiveReports.SubReport SRDischargesummaryDetail;

        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.ReportDischargeSummary.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.Label11 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.Label22 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.Label25 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.ThresholdLine = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
            // The subreport is expected at index 7, after the six labels and the line. Adding or
            // removing a control before it in the .rpx shifts this index.
            this.SRDischargesummaryDetail = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[7]));
            // The wiring happens inside InitializeReport, so every instance built by the
            // constructor already has the handler.
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }

        #endregion        
    }
}
