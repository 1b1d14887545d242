/*
 * Setup form for the intercell resistance trend report, built on TrendBaseSetup. At run time the
 * constructor stores the battery and string IDs, fills the cell check list and links context help
 * to a topic in the application's help file. The preview handler fills the report tables and
 * builds the trend table. It opens a ReportForm only when that build returns a positive count,
 * then minimizes the setup form.
 */
using System; 
using System.IO; 
using BDSUReportGenerator;
using System.ComponentModel; 
using System.Drawing.Printing; 
using System.Windows.Forms; 
using System.Security.Principal;
using System.Security.Permissions;
using System.Data.SqlClient; 

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;


namespace BDSUReportGenerator
{
    public class TrendInterCellResistanceSetup : BDSUReportGenerator.TrendBaseSetup
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.HelpProvider helpProvider1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor. 
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container ();

        }
        #endregion

        public TrendInterCellResistanceSetup(int BattID, int StrID)
        {
            InitializeComponent();
            // UsageMode is Runtime only outside the designer, so the IDs, check list and help
            // provider are set up only when the form actually runs.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                // The IDs are assigned before FillCellCheckList is called, so they are already set
                // when it runs.
                StringID = StrID;
                BatteryID = BattID;
                FillCellCheckList();
                helpProvider1 = new System.Windows.Forms.HelpProvider();
                helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
                helpProvider1.SetHelpKeyword(this, "BEH_REP_INTER_CELL_RESIST_TREND.htm");
                helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
                SetFormTitle("Intercell Resistance Trend Setup");
            }
        }

        public override void buttonPreview_Click(object sender, System.EventArgs e)
        {
            
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            FillReportTables(BatteryID, StringID);
            
            // A count of zero or less skips the report window entirely; the cursor is still reset
            // below.
            if (BuildTrendTable(ReportForm.Report_Type.InterCellresistanceTrend) > 0)
            {
                try
                {
                    // The header must be set before the ReportForm is built.
                    ReportData.SetReportHeader("Intercell Resistance Trend Report");
                    ReportForm report = new ReportForm(StringID, BatteryID, ReportForm.Report_Type.InterCellresistanceTrend);
                    report.StartPosition = FormStartPosition.CenterScreen;
                    report.Text = "Battery Explorer Cell Resistance Trend";
                    report.ShowIcon = false;
                    // Clearing this form's TopMost and setting the report's TopMost keep the new
                    // report window in front while the setup form is minimized.
                    this.TopMost = false;
                    report.TopMost = true;
                    report.Show();
                    report.WindowState = FormWindowState.Normal;
                    this.WindowState = FormWindowState.Minimized;
                }
                catch (Exception ex)
                {
                    // A failure is only written to the console, so no message reaches the user;
                    // the cursor reset below still runs.
                    Console.WriteLine(ex.Message);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Invalidate(true);
        } 
    }
}
