/*
 * Builds a report whose layout is loaded from an embedded .rpx resource and keeps typed references
 * to its Detail section and to the one subreport control inside it. No code in this class assigns
 * a report to that subreport control.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Summary description for DischargeSummaryInfo.
    /// </summary>
    public class DischargeSummaryInfo : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// The constructor loads the layout straight away, so both fields are set once construction
        /// returns.
        /// </summary>
        public DischargeSummaryInfo()
        {
            InitializeReport();
        }

        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.SubReport SRDischargeSummaryDetail;

        public void InitializeReport()
        {
            // The resource name must match the name of the embedded .rpx file.
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.DischargeSummaryInfo.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            // The cast by position assumes the subreport is the first control in Detail.
            // Reordering controls in the .rpx breaks this cast.
            this.SRDischargeSummaryDetail = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
        }

        #endregion

    }
}
