/*
 * Setup form for the ambient temperature 1 trend report, built on TrendOptionalParmsBaseSetup. The
 * constructor stores the battery and string IDs in base-class fields, attaches a help topic from
 * the application's help file and sets the title. Preview refills the report tables for those IDs
 * and builds the trend table; only when that returns a positive count does it open a ReportForm
 * for this report and minimise this form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for TrendAmbientTemperature1Setup.
	/// </summary>
	public class TrendAmbientTemperature1Setup : TrendOptionalParmsBaseSetup
	{
        private HelpProvider helpProvider1;

		private System.ComponentModel.Container components = null;

		public TrendAmbientTemperature1Setup(int BattID, int StrID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// In a designer the constructor stops here, so the IDs, help and title are set only at
			// runtime.
			if (LicenseManager.UsageMode != LicenseUsageMode.Runtime)
				return;

			StringID = StrID;
			BatteryID = BattID;

            helpProvider1 = new HelpProvider();
            // The help file path is resolved relative to the executable's folder.
            helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            helpProvider1.SetHelpKeyword(this, "BEH_REP_AMBEINT_TEMP1_TREND.htm");
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

			SetFormTitle("Ambient Temperature 1 Trend Setup");

		}

		#region Button Click Events

		public override void buttonPreview_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			// Tables are refilled on every preview, before the trend table is built from them.
			FillReportTables(BatteryID, StringID);	
			// A result of zero or less opens no report; the cursor is still reset below.
			if(BuildTrendTable(ReportForm.Report_Type.AmbientTemperature1Trend) > 0)
			{
				try
				{
						ReportData.SetReportHeader("Ambient Temperature 1 Trend Report");
						ReportForm frm = new ReportForm(StringID, BatteryID, ReportForm.Report_Type.AmbientTemperature1Trend);
						frm.StartPosition = FormStartPosition.CenterScreen;
						frm.Text = "Ambient Temperature 1 Trend";
						frm.ShowIcon = false;
						// This form drops TopMost and the report takes it, so the report shows in
						// front while this form is minimised.
						this.TopMost = false;
						frm.TopMost= true;
						frm.Show();
						frm.WindowState = FormWindowState.Normal; 
						this.WindowState = FormWindowState.Minimized;
				}
				catch(Exception ex)
				{
					// Errors from opening the report are only written to the console; the method
					// carries on and resets the cursor.
					Console.WriteLine(ex.Message);
				}
			}
			
			this.Cursor = Cursors.Default;
			this.Invalidate(true);
		}
		#endregion

		#region Clean up code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components is created in InitializeComponent, so it is null only if disposal
				// happens before that.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Windows Form Designer generated code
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
