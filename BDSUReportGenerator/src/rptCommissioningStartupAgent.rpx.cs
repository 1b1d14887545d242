/*
 * Defines a report section of fixed labels and text boxes whose layout comes entirely from an
 * embedded .rpx resource. The constructor only loads that layout and binds each control to a field
 * by its position in the Detail section. No event handler or data source is set in this class, so
 * what the text boxes show depends on what the layout itself defines.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Summary description for rptCommissioningStartupAgent.
    /// </summary>
    public class rptCommissioningStartupAgent : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// All controls are bound once construction returns. Nothing here reloads them.
        /// </summary>
        public rptCommissioningStartupAgent()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
        }

        #region ActiveReports Designer generated code
        /// <summary>
        /// The numbers in these field names have gaps. They are names taken from the layout, not
        /// positions; each control's position is the index used in InitializeReport.
        /// </summary>
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.Label Label46;
        private DataDynamics.ActiveReports.Label Label47;
        private DataDynamics.ActiveReports.Label Label48;
        private DataDynamics.ActiveReports.Label Label49;
        private DataDynamics.ActiveReports.Label Label50;
        private DataDynamics.ActiveReports.Label Label51;
        private DataDynamics.ActiveReports.Label Label52;
        private DataDynamics.ActiveReports.Label Label53;
        private DataDynamics.ActiveReports.Label Label57;
        private DataDynamics.ActiveReports.TextBox TextBox41;
        private DataDynamics.ActiveReports.TextBox TextBox42;
        private DataDynamics.ActiveReports.TextBox TextBox43;
        private DataDynamics.ActiveReports.TextBox TextBox44;
        private DataDynamics.ActiveReports.TextBox TextBox45;
        private DataDynamics.ActiveReports.TextBox TextBox46;
        private DataDynamics.ActiveReports.TextBox TextBox47;
        private DataDynamics.ActiveReports.TextBox TextBox51;
        private DataDynamics.ActiveReports.Label Label58;
        private DataDynamics.ActiveReports.TextBox txtagentNotes;

        /// <summary>
        /// Each cast depends on the .rpx keeping this exact control order: nine labels at indices 0
        /// to 8, eight text boxes at 9 to 16, a label at 17 and the notes box at 18. Inserting a
        /// control earlier in the layout shifts every later index and can make a cast throw.
        /// </summary>
        public void InitializeReport()
        {
            // Unlike ReportDischarge, ReportDischargeSummary and ThresholdDetail, this class
            // attaches no Format handler, so no control is changed at render time.
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningStartupAgent.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.Label46 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.Label47 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Label48 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.Label49 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.Label50 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.Label51 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.Label52 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.Label53 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.Label57 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.TextBox41 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.TextBox42 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
            this.TextBox43 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.TextBox44 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this.TextBox45 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.TextBox46 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
            this.TextBox47 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this.TextBox51 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
            this.Label58 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[17]));
            // The notes box is the last control in Detail, at index 18.
            this.txtagentNotes = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
        }

        #endregion

    }
}
