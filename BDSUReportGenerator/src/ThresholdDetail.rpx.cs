/*
 * Shows a block of labels and a line from its layout, with a ThresholdInfo subreport below them,
 * for the string ID and report type given to the constructor. The constructor stores both values
 * and then loads the layout. Each time Detail formats, Detail_Format builds a new ThresholdInfo
 * for the stored type, attaches it to the subreport, and sets its query by string ID. The child's
 * rows are therefore chosen only at format time.
 */
using System;
using BLayer;
using SystemControllerLibrary;
using System.Windows.Forms;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Summary description for ThresholdDetail.
    /// </summary>
    public class ThresholdDetail : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// These are fixed at construction. Every ThresholdInfo made in Detail_Format uses the same
        /// values.
        /// </summary>
        int StringID;
        ThresholdInfo ThresholdInfoReport;
        ReportForm.Report_Type ReportType;

        public ThresholdDetail(int StrID,ReportForm.Report_Type Report_Type)
        {
            //
            // Required for Windows Form Designer support
            //
            StringID = StrID;
            ReportType = Report_Type;
            // Loading the layout also wires Detail_Format, and that handler reads StringID and
            // ReportType.
            InitializeReport();
        }
        /// <summary>
        /// Runs before Detail is rendered. The rows ThresholdInfo shows come from the SQL set on
        /// its source here.
        /// </summary>
        private void Detail_Format(object sender, EventArgs eArgs)
        {
            ThresholdInfoReport = new ThresholdInfo(ReportType);
            SRThresholdInfo.Report = ThresholdInfoReport;
            // Data_Initialize only sets the SQL text on the child's data source. The child reads
            // its rows later, when the subreport renders.
            ThresholdInfoReport.Data_Initialize(StringID);

        }
        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.Label Label6;
        private DataDynamics.ActiveReports.Label Label7;
        private DataDynamics.ActiveReports.Label Label8;
        private DataDynamics.ActiveReports.Label Label10;
        private DataDynamics.ActiveReports.Label Label11;
        private DataDynamics.ActiveReports.Label Label12;
        private DataDynamics.ActiveReports.Label Label14;
        private DataDynamics.ActiveReports.Label Label15;
        private DataDynamics.ActiveReports.Label Label16;
        private DataDynamics.ActiveReports.Label Label18;
        private DataDynamics.ActiveReports.Label Label19;
        private DataDynamics.ActiveReports.Label Label20;
        private DataDynamics.ActiveReports.Label Label22;
        private DataDynamics.ActiveReports.Label Label23;
        private DataDynamics.ActiveReports.Label Label24;
        private DataDynamics.ActiveReports.Label Label25;
        /// <summary>
        /// The labels and line come from the layout only. No code here reads or changes them.
        /// </summary>
        private DataDynamics.ActiveReports.Line ThresholdLine;
        private DataDynamics.ActiveReports.SubReport SRThresholdInfo;

        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.ThresholdDetail.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.Label11 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.Label12 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.Label14 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.Label15 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.Label16 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.Label18 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.Label19 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.Label20 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
            this.Label22 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
            this.Label23 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[13]));
            this.Label24 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[14]));
            this.Label25 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[15]));
            this.ThresholdLine = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[16]));
            // Index 17 follows the sixteen labels at indices 0 to 15 and the line at index 16. The
            // .rpx control order must keep the subreport in this position.
            this.SRThresholdInfo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[17]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }

        #endregion

    }
}
