/*
 * Lets the user pick stored data sets for the cell resistance detail report and then opens that
 * report. The constructor keeps the battery and string IDs and fills the inherited date checklist
 * from this string's resistance history. It also attaches the help topic. The preview handler
 * fills the report tables and builds the detail table from the selection. It opens a `ReportForm`
 * only when that build returns a positive count; otherwise it asks the user to select data sets.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Setup form for the Cell resistance detail report.
	/// </summary>
	public class DetailCellResistanceSetup : DetailBaseSetup

	{
		/// <summary>
		/// Created in the constructor rather than in `InitializeComponent`, so it exists only when
		/// the form runs outside the designer.
		/// </summary>
		private System.Windows.Forms.HelpProvider helpProvider1;

		/// Required designer variable.
		private System.ComponentModel.IContainer components = null;

		public DetailCellResistanceSetup(int BattID, int StrID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // When the designer hosts the form, `UsageMode` is not `Runtime`, so this return skips
            // the database query and help setup.
            if (LicenseManager.UsageMode != LicenseUsageMode.Runtime) { return; }
			
			StringID = StrID;
		    BatteryID = BattID;

			// Only rows with `CellIndex` 0 are read, ordered by `RecordTime`, so the checklist is
			// filled from that single index's records in time order.
			string FillSQl = "SELECT StringHistoryCellRes.*  FROM StringHistoryCellRes Where StringID = " + StringID.ToString()  + " AND CellIndex = 0 order by RecordTime ";
			FillDateDetailCheckList(FillSQl);
			SetFormTitle("Cell Resistance Detail Setup");

			this.helpProvider1 = new HelpProvider();
			// The help file is looked for in the application's startup folder, not the current
			// directory.
			this.helpProvider1.HelpNamespace = System.IO.Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
			this.helpProvider1.SetHelpKeyword(this, "BEH_REP_RESIST_DETAIL_SETUP.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		}

        /// <summary>
        /// `FillReportTables` must run before `BuildDetailTable`, which turns the checked data sets
        /// into detail rows and returns how many it produced.
        /// </summary>
        public override void buttonPreview_Click(System.Object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            FillReportTables(BatteryID, StringID);
            // A result of 0 or less sends control to the message box below, and no report window
            // is created.
            if (BuildDetailTable(ReportForm.Report_Type.CellResistanceDetail) > 0)
            {
                try
                {
		            ReportData.SetReportHeader("Cell Resistance Detail Report");
                    ReportForm f1 = new ReportForm(this.StringID, this.BatteryID, ReportForm.Report_Type.CellResistanceDetail);
                    f1.StartPosition = FormStartPosition.CenterScreen;
                    f1.Text = "Battery Explorer Cell Voltage Detail";
                    f1.ShowIcon = false;
                    // Dropping `TopMost` here and setting it on the report form lets the new
                    // report window show above this one before this form is minimized.
                    this.TopMost = false;

                    f1.TopMost = true;
                    f1.Show();
                    f1.WindowState = FormWindowState.Normal;
                    this.WindowState = FormWindowState.Minimized;
                }
                catch (System.Exception Exc)
                {
                    // Failures while creating or showing the report are only written to the
                    // console; the cursor is still reset afterwards.
                    Console.WriteLine(Exc.Message);
                }
            }
            else
            {
                CustomUIControls1.Form_ThemeMessageBox mb = new CustomUIControls1.Form_ThemeMessageBox();
                mb.StartPosition = FormStartPosition.CenterParent;
                mb.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.OK;
                mb.ICON = CustomUIControls1.Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                mb.StatusText = "Select data set(s) to generate report.";
                mb.ShowDialog();
            }
            // Runs on both branches, so the wait cursor never stays on after the handler returns.
            this.Cursor = Cursors.Default;
            this.Invalidate(true);
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// `components` is disposed only when `disposing` is true, that is, when `Dispose` is
			// called explicitly rather than from a finalizer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.MaxThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MinThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaxScaling)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MinScaling)).BeginInit();
			this.SuspendLayout();
			// 
			// MaxThreshold
			// 
			this.MaxThreshold.DecimalPlaces = 0;
			this.MaxThreshold.Increment = new System.Decimal(new int[] {
																		   1,
																		   0,
																		   0,
																		   0});
			this.MaxThreshold.Maximum = new System.Decimal(new int[] {
																		 99999,
																		 0,
																		 0,
																		 0});
			this.MaxThreshold.Size = new System.Drawing.Size(68, 19);
			// 
			// MinThreshold
			// 
			this.MinThreshold.DecimalPlaces = 0;
			this.MinThreshold.Maximum = new System.Decimal(new int[] {
																		 99999,
																		 0,
																		 0,
																		 0});
			this.MinThreshold.Size = new System.Drawing.Size(68, 19);
			// 
			// DetailCellResistanceSetup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(554, 366);
			this.Name = "DetailCellResistanceSetup";
			this.TransparencyKey = System.Drawing.Color.Empty;
			((System.ComponentModel.ISupportInitialize)(this.MaxThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MinThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaxScaling)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MinScaling)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion
		
	}
}
