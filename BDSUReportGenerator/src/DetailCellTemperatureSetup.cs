/*
 * Dialog that lets the user pick data sets for one battery string and opens a cell temperature
 * detail report from them. The constructor lays out the threshold controls it inherits. Then, at
 * run time only, it stores the battery and string IDs, loads that string's history records in time
 * order into the base class's date checklist, and attaches a help topic. Preview uses the same two
 * IDs to fill the base report tables and build the detail table. A positive result opens a
 * ReportForm and minimises this dialog; otherwise an information box asks the user to select data
 * sets.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;
using NordeTra;
using DataLayer;
using System.IO;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for DetailCellTemperatureSetup.
	/// </summary>
	public class DetailCellTemperatureSetup : DetailBaseSetup
    {
        /// <summary>
        /// Assigned only after the run-time check in the constructor, so it stays null when the
        /// form is opened in a designer.
        /// </summary>
        private HelpProvider helpProvider1;
		/// <summary>
		/// Container for designer-added components; InitializeComponent adds none, so it stays null
		/// and Dispose checks for that.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// BattID and StrID go into the inherited BatteryID and StringID members, which
		/// buttonPreview_Click reuses, so they must identify the string whose history the checklist
		/// shows.
		/// </summary>
		public DetailCellTemperatureSetup(int BattID, int StrID)
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // A designer also runs this constructor; returning here keeps it from querying the
            // database or setting up help, and it leaves the IDs unset.
            if (LicenseManager.UsageMode != LicenseUsageMode.Runtime)
                return;

            StringID = StrID;
            BatteryID = BattID;
            // Selects every column of the string's history rows, oldest first, so the checklist
            // shows data sets in time order; StringID is an int, so its text is digits only.
            String SqlString = "SELECT StringHistoryRecords.* " +
                                    " FROM StringHistoryRecords Where StringID = " + StringID.ToString() +
                                    " order by RecordTime ";
            this.FillDateDetailCheckList(SqlString);
            
            // F1 on this form opens one topic in the compiled help file beside the executable;
            // HelpNavigator.Topic makes the keyword open that page directly.
            helpProvider1 = new HelpProvider();
            helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath,
                "BatteryExplorer.chm");
            helpProvider1.SetHelpKeyword(this,
                "BEH_REP_TEMP_DETAIL_SETUP.htm");
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

            this.SetFormTitle("Cell Temperature Detail Setup");
		}

        /// <summary>
        /// Overrides the base preview handler. FillReportTables runs first with the IDs the
        /// constructor stored. BuildDetailTable's return then picks the branch: above zero opens
        /// the report, while zero or less shows the prompt to select data sets.
        /// </summary>
        public override void buttonPreview_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            FillReportTables(BatteryID, StringID);

            if (BuildDetailTable(ReportForm.Report_Type.CellTemperatureDetail) > 0)
            {
                try
                {
                    ReportData.SetReportHeader("Cell Temperature Detail Report");
                    ReportForm newForm = new ReportForm(StringID, BatteryID, ReportForm.Report_Type.CellTemperatureDetail);
                    newForm.StartPosition = FormStartPosition.CenterScreen;
                    newForm.Text = "Battery Explorer Cell Temperature Detail";
                    newForm.ShowIcon = false;
                    // TopMost moves from this dialog to the new report window so the report opens
                    // in front; the dialog is minimised rather than closed, so the user can return
                    // to change the selection.
                    this.TopMost = false;
                    newForm.TopMost = true;
                    newForm.Show();
                    newForm.WindowState = FormWindowState.Normal;
                    this.WindowState = FormWindowState.Minimized;
                }
                catch (Exception error)
                {
                    // A failure while building or showing the report form is only written to the
                    // console; no message reaches the user and the dialog stays as it was.
                    Console.WriteLine(error.Message);
                }
            }
            else
            {
                Form_ThemeMessageBox boxMessage = new Form_ThemeMessageBox();
                boxMessage.StartPosition = FormStartPosition.CenterParent;
                boxMessage.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                boxMessage.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                boxMessage.StatusText = "Select data set(s) to generate report.";
                boxMessage.ShowDialog();
            }
            // Reached on both branches so the wait cursor is cleared; Invalidate(true) repaints
            // this form and all its child controls.
            this.Cursor = Cursors.Default;
            Invalidate(true);

        }


		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not from the finalizer; the
			// base call runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion // Dispose
		
		#region Auto Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			((System.ComponentModel.ISupportInitialize)(this.MaxThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MinThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaxScaling)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MinScaling)).BeginInit();
			this.SuspendLayout();
			// 
			// MaxThreshold
			// 
			this.MaxThreshold.DecimalPlaces = 1;
			this.MaxThreshold.Maximum = new System.Decimal(new int[] {
																		 99999,
																		 0,
																		 0,
																		 0});
			this.MaxThreshold.Size = new System.Drawing.Size(74, 19);
			this.MaxThreshold.ValueChanged += new System.EventHandler(this.MaxThreshold_ValueChanged);
			// 
			// MinThreshold
			// 
			this.MinThreshold.DecimalPlaces = 1;
			this.MinThreshold.Maximum = new System.Decimal(new int[] {
																		 99999,
																		 0,
																		 0,
																		 0});
			this.MinThreshold.Size = new System.Drawing.Size(74, 19);
			// 
			// DetailCellTemperatureSetup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(554, 366);
			this.Name = "DetailCellTemperatureSetup";
			this.TransparencyKey = System.Drawing.Color.Empty;
			((System.ComponentModel.ISupportInitialize)(this.MaxThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MinThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaxScaling)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MinScaling)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        #region Events
        private void MaxThreshold_ValueChanged(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
