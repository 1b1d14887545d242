/*
 * Setup form for a battery and string trend report: the constructor stores the IDs and, only at
 * run time, attaches the help topic and title. On Preview it fills the report tables, builds the
 * trend table, and opens a report window only when that table has rows, then minimizes itself
 * behind the report.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Setup form for the Ambient Temperature 2 trend report of the given battery and string.
    /// </summary>
    public class TrendAmbientTemperature2Setup : BDSUReportGenerator.TrendOptionalParmsBaseSetup
    {
        private System.Windows.Forms.HelpProvider helpProvider1;

        private System.ComponentModel.IContainer components = null;

        public TrendAmbientTemperature2Setup( int BattID, int StrID )
        {
            InitializeComponent();

            // Prevent the report from appearing in the designer
            if( LicenseManager.UsageMode == LicenseUsageMode.Runtime ) 
            {
                this.StringID = StrID;
                this.BatteryID = BattID;

                //
                // Add help provider
                //
                this.helpProvider1 = new HelpProvider();
                // The help file is expected in the folder the running executable started from.
                this.helpProvider1.HelpNamespace = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,"BatteryExplorer.chm");

                helpProvider1.SetHelpKeyword(this,"BEH_REP_AMBEINT_TEMP2_TREND.htm");
                helpProvider1.SetHelpNavigator(this,HelpNavigator.Topic);
                SetFormTitle( "Ambient Temperature 2 Trend Setup" );
            }
        }
  
        public override void buttonPreview_Click( Object sender, System.EventArgs e) 
        {
            this.Cursor = Cursors.WaitCursor;
            FillReportTables( this.BatteryID, this.StringID );

            // A count of zero or less skips the report window entirely and falls through to
            // restoring the cursor.
            if (BuildTrendTable( ReportForm.Report_Type.AmbientTemperature2Trend) > 0)
            {
                try 
                {
                    this.ReportData.SetReportHeader( "Ambient Temperature 2 Trend Report" );

                    // The report form takes the string ID before the battery ID, the reverse of
                    // this form's constructor.
                    ReportForm reportForm1 = new ReportForm( this.StringID, this.BatteryID, ReportForm.Report_Type.AmbientTemperature2Trend );
                    reportForm1.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    reportForm1.Text = "Ambient Temperature 2 Trend";
                    reportForm1.ShowIcon = false;

                    // Clearing TopMost here and setting it on the report keeps the new report
                    // window above this setup form.
                    this.TopMost = false;
                    reportForm1.TopMost = true;
                    reportForm1.Show();

                    reportForm1.WindowState = System.Windows.Forms.FormWindowState.Normal;

                    this.WindowState = FormWindowState.Minimized;

                } 
                catch (Exception err) 
                {
                    // Failures are only written to the console and not rethrown, so the cursor
                    // reset below still runs.
                    System.Console.WriteLine( err.Message );
                }
            }
            // Reached on every path, including when no rows were built or the report failed to
            // open.
            this.Cursor = Cursors.Default;
            this.Invalidate(true);
        }
	
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container is created in InitializeComponent, so it is only null if construction
            // failed first.
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
