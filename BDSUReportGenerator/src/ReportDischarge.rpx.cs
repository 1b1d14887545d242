/*
 * Builds a discharge report from two subreports in its Detail section. InitializeReport loads the
 * .rpx layout, binds the section and both subreport controls by position, and hooks Detail_Format.
 * Each time Detail formats, fresh ReportDischargeSummary and DischargeGeneralSummary instances are
 * created and attached to those two controls.
 */
using System;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Summary description for ReportDischarge.
    /// </summary>
    public class ReportDischarge : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// These hold the most recently attached child reports. They are replaced on every Detail
        /// format rather than reused.
        /// </summary>
        ReportDischargeSummary DischargeSummaryReport = null;
        DischargeGeneralSummary DischargeGeneralSummaryReport = null;

        public ReportDischarge()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
        }
        /// <summary>
        /// Runs when Detail is formatted, before it is rendered, so each subreport gets its report
        /// object just in time.
        /// </summary>
        private void Detail_Format(object sender, EventArgs eArgs)
        {
            
            DischargeSummaryReport = new ReportDischargeSummary();
            SRDischargeSummary.Report = DischargeSummaryReport;

            DischargeGeneralSummaryReport = new DischargeGeneralSummary ();
            SRGeneral.Report = DischargeGeneralSummaryReport;


        }

        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.SubReport SRDischargeSummary;
        private DataDynamics.ActiveReports.SubReport SRGeneral;

        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.ReportDischarge.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.SRDischargeSummary = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
            // Index 1 must be the general-summary subreport in the layout. Swapping the control
            // order in the .rpx would attach the reports to the wrong slots.
            this.SRGeneral = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[1]));
            // Without this subscription, Detail_Format never runs and neither subreport has a
            // report assigned.
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }

        #endregion

    }
}
