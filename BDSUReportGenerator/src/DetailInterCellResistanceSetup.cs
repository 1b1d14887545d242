/*
 * A setup form for the intercell resistance detail report. At runtime its constructor stores the
 * battery and string IDs, fills the date check list from one query, sets the title and attaches a
 * help topic. Clicking preview fills the report tables and builds the detail table. If that yields
 * rows, it opens a ReportForm for the same string and battery and minimizes itself; otherwise it
 * shows a prompt to select data sets.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace BDSUReportGenerator
{
    public class DetailInterCellResistanceSetup : BDSUReportGenerator.DetailBaseSetup
    {
        /// <summary>
        /// Assigned only in the constructor's runtime branch, so it stays null when the form is
        /// opened in the designer.
        /// </summary>
        private System.Windows.Forms.HelpProvider helpProvider1;

        /// <summary>
        /// The designer container is released only on an explicit dispose; finalizer calls go
        /// straight to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adjusts the threshold spinners: whole numbers stepping by 1, with MaxThreshold capped at
        /// 99999. The BeginInit/EndInit pairs defer value validation until every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.MaxThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxScaling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinScaling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // MaxThreshold
            // 
            this.MaxThreshold.DecimalPlaces = 0;
            this.MaxThreshold.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.MaxThreshold.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.MaxThreshold.Size = new System.Drawing.Size(68, 19);
            // 
            // MinThreshold
            // 
            this.MinThreshold.DecimalPlaces = 0;
            this.MinThreshold.ForeColor = System.Drawing.Color.Black;
            this.MinThreshold.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.MinThreshold.Location = new System.Drawing.Point(92, 76);
            this.MinThreshold.Size = new System.Drawing.Size(68, 19);
            // 
            // DetailInterCellResistanceSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(554, 366);
            this.Name = "DetailInterCellResistanceSetup";
            ((System.ComponentModel.ISupportInitialize)(this.MaxThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxScaling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinScaling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinThreshold)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Query setup and help wiring run only at runtime, so the designer can open the form
        /// without touching the database.
        /// </summary>
        public DetailInterCellResistanceSetup(int BattID, int StrID)
        {
            InitializeComponent();
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime)
            {
                // StringID must be set before the query below, since the query text is built from
                // it.
                StringID = StrID;
                BatteryID = BattID;
                // Only rows with CellIndex 0 are listed, one per recorded set, ordered by record
                // time.
                string strQuery = "SELECT StringHistoryCellRes.*  FROM StringHistoryCellRes Where StringID = " + StringID.ToString() + " AND CellIndex = 0 order by RecordTime ";
                FillDateDetailCheckList(strQuery);
                SetFormTitle("Intercell Resistance Detail Setup");

                helpProvider1 = new System.Windows.Forms.HelpProvider();
                // The help file is looked up in the folder of the running executable.
                helpProvider1.HelpNamespace = Path.Combine(System.Windows.Forms.Application.StartupPath, "BatteryExplorer.chm");
                helpProvider1.SetHelpKeyword(this, "BEH_REP_INTERCELL_DETAIL_SETUP.htm");
                helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            }
        }
        /// <summary>
        /// Report tables are rebuilt on every preview, so each preview reflects the current check
        /// list selection.
        /// </summary>
        public override void buttonPreview_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            FillReportTables(BatteryID, StringID);
            int recordCount = BuildDetailTable(ReportForm.Report_Type.InterCellresistanceDetail);
            // A count of zero means no data set was selected, so the message is shown instead of
            // an empty report.
            if (recordCount > 0)
            {
                try
                {
                    ReportData.SetReportHeader("Intercell Resistance Detail Report");

                    ReportForm rf = new ReportForm(StringID, BatteryID, ReportForm.Report_Type.InterCellresistanceDetail);
                    rf.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

                    rf.Text = "Battery Explorer Intercell Resistance Detail";
                    rf.ShowIcon = false;


                    // This form drops TopMost and is minimized so the report window stays in
                    // front.
                    TopMost = false;
                    rf.TopMost = true;
                    rf.Show();

                    rf.WindowState = FormWindowState.Normal;

                    this.WindowState = FormWindowState.Minimized;
                }
                catch (Exception ex)
                {
                    // Errors while opening the report are only written to the console; the cursor
                    // is still reset below.
                    Console.WriteLine(ex.Message);
                }
            }
            else
            {
                // The box offers OK and Cancel, but the result of ShowDialog is not read, so
                // either button just closes it.
                CustomUIControls1.Form_ThemeMessageBox messageBox = new CustomUIControls1.Form_ThemeMessageBox();
                messageBox.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                messageBox.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.CANCEL_OK;
                messageBox.ICON = CustomUIControls1.Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                messageBox.StatusText = "Select data set(s) to generate report.";
                messageBox.ShowDialog();
            }
            this.Cursor = Cursors.Default;
            // Passing true repaints the child controls as well as the form.
            this.Invalidate(true);
        }

    }
}
