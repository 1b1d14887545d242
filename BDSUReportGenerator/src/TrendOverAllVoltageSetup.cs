/*
 * Setup form for the overall voltage trend report of one battery string, built on the shared
 * optional-parameters base form. The constructor stores the battery and string IDs and wires
 * context help only at run time, so the designer can open the form without them. Preview fills the
 * report tables and builds the trend table. If that table has rows, it opens a ReportForm for the
 * same IDs and minimizes this form.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

#endregion

namespace BDSUReportGenerator
{
		public class  TrendOverAllVoltageSetup  : TrendOptionalParmsBaseSetup
	{
		#region Designer Code
		private System.Windows.Forms.HelpProvider helpProvider1;//initialized within the constructor.

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only during explicit disposal, and the base form
			// then releases its own resources in every case.
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}
        // NOTE: The following procedure is required by the Designer
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructor/Destructor and Windows Form Designer Code
		public TrendOverAllVoltageSetup (int BattID, int StrID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// At design time the IDs stay unset and no help file is attached.
			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
		    {
				this.StringID = StrID;
				this.BatteryID = BattID;

				//associate the help file with the application and attach the help context to the various user-interface items.
				helpProvider1 = new HelpProvider();

				// The help file is looked for in the executable's startup folder.
				helpProvider1.HelpNamespace = Path.Combine(System.Windows.Forms.Application.StartupPath, "BatteryExplorer.chm");
				helpProvider1.SetHelpKeyword(this, "BEH_REP_OVERALL_VOLT_TREND.htm");
				helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
				this.SetFormTitle("OverAll Voltage Trend Setup" );
			}
		}
		#endregion
		#region Event Handlers
        public override void buttonPreview_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
            FillReportTables(BatteryID, this.StringID);
            // A result of zero or less skips the viewer, leaving only the cursor reset and repaint
            // below.
            if (BuildTrendTable(ReportForm.Report_Type.OverAllVoltageTrend) >0)
			{
				try
				{
                   ReportData.SetReportHeader("Overall Voltage Trend Report");

                   ReportForm rForm = new ReportForm(this.StringID, this.BatteryID,
                        ReportForm.Report_Type.OverAllVoltageTrend);

                   rForm.StartPosition = FormStartPosition.CenterScreen;
                   rForm.Text = "OverAll Voltage Trend";

				   rForm.ShowIcon = false;
				   // Clearing TopMost here and setting it on the viewer keeps the new report in
				   // front of the setup form.
				   this.TopMost = false;
				   rForm.TopMost = true;
				   rForm.Show();
                   rForm.WindowState = FormWindowState.Normal;
				   this.WindowState = FormWindowState.Minimized;
				}
				catch (Exception ex)
				{
					// Errors while opening the viewer are only written to the console.
					string Message = ex.Message;
                    Console.WriteLine(Message);
				}
			}
			this.Cursor = Cursors.Default;
			this.Invalidate(true);
		}


		#endregion
	} // end class
} // end namespace
