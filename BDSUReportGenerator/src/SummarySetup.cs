/*
 * Dialog that collects the summary report options and opens the report window. The constructor
 * loads the stored discharge time intervals into the grid and then disables the check box pairs
 * for parameters the selected string does not monitor. Clicking the preview picture box writes
 * each grid row's tick back to the database when discharge is included, fills the report tables,
 * passes the parameter choices on and shows a ReportForm. The ReportData object and the connection
 * on SelectCommand are shared by the load and the save, so the intervals must be loaded before any
 * save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using JetOleDb;
using System.IO;
using System.Diagnostics;

using DataLayer;
using BLayer.VOW.Entities;
using BLayer;
using CustomUIControls1;
using SystemControllerLibrary;
using WinGDI32;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Borderless dialog that builds the summary report from the chosen check boxes and the
    /// discharge intervals stored in the report database.
    /// </summary>
    public class SummarySetup : Form
    {
        /// <summary>
        /// Data access object for this dialog; it supplies the string info, the report database
        /// connection, the report tables and the report header.
        /// </summary>
        private ReportsData ReportData;
        
        /// <summary>
        /// The adapter, its select command and the table it fills hold the discharge interval rows;
        /// only SelectCommand's connection is used again after loading.
        /// </summary>
        OleDbDataAdapter adp;
        OleDbCommand SelectCommand;
        DataTable ds;
        /// <summary>
        /// Set once by the constructor and passed unchanged to every report call.
        /// </summary>
        private int StringID, BatteryID;

        /// <summary>
        /// Themes the btnPreview picture box as a button; its Click is still handled by
        /// buttonPreview_Click.
        /// </summary>
        ThemeButton PreviewButtonTheme;

        private HelpProvider helpProvider1;
        private Panel panel1;
        private Label labelFormTitle;
        private GroupBox GBThresholdDeviation;
        private CheckBox checkBox1;
        private CheckBox CkBIncludeCustomer;
        private CheckBox CKBIncludeDeviation;
        private GroupBox GBIncludeParameterStatus;
        private CheckBox CBOverallVoltage;
        private RadioButton radioButton1;
        private RadioButton RBShowValue;
        private CheckBox CBIntertierResistance;
        private CheckBox CBCellResistance;
        private CheckBox CBCellVoltage;
        private CheckBox CBInterCellResistance;
        private CheckBox CBRippleCurrent;
        private CheckBox CBFloatCurrent;
        private CheckBox CBAmbientTemperature;
        private GroupBox groupBox1;
        private CheckBox CBInterCellResistanceDetail;
        private CheckBox CBRippleCurrentDetail;
        private CheckBox CBFloatCurrentDetail;
        private CheckBox CBAmbientTemperatureDetail;
        private CheckBox CBIntertierResistanceDetail;
        private CheckBox CBCellResistanceDetail;
        private CheckBox CBCellVoltageDetail;
        private CheckBox CBOverallVoltageDetail;
        private CheckBox CBDischarge;
        private DataGridView DGVDischargeTime;
        private Label label6;
        private CheckBox CBCellTemperatureDetail;
        private CheckBox CBCellTemperature;
        private PictureBox btnPreview;
        private Button DeleteSelectedRangesButton;
        private Button AddRangeButton;
        private DataGridViewCheckBoxColumn CheckBoxColumn;
        private DataGridViewTextBoxColumn LowerBound;
        private DataGridViewTextBoxColumn UpperBound;
        private DataGridViewTextBoxColumn Index;
        private CheckBox CBStringCurrentDetail;
        private CheckBox CBStringCurrent;

        /// <summary>
        /// InitializeComponent never assigns this, so Dispose skips it while it is null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SummarySetup(int BattID, int StrID)
        {
            // This must come first, because every later step in the constructor reads or changes
            // controls it creates.
            InitializeComponent();

            // In the designer, stop after InitializeComponent so that no database or string lookup
            // runs at design time.
            if (LicenseManager.UsageMode != LicenseUsageMode.Runtime)
            {
                return;
            }

            // F1 on this dialog opens the named topic in the help file kept next to the
            // executable.
            helpProvider1 = new HelpProvider();
            helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            helpProvider1.SetHelpKeyword(this, "BEH_REP_CELL_SUMMARY_DETAIL_SETUP.htm");
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

            StringID = StrID;
            BatteryID = BattID;

            ReportData = new ReportsData();
            ds = new DataTable();
            adp = new OleDbDataAdapter();
            SelectCommand = new OleDbCommand();
            // This needs ReportData, ds, adp and SelectCommand created above.
            FillDischargeIntervalsControl();

            string PreviewButtonKey = "View Report";
            PreviewButtonTheme = new ThemeButton(btnPreview, PreviewButtonKey);
            PreviewButtonTheme.TextAlignment = ThemeButton.ButtonTextAlignment.Centered;
            // This runs last so that every check box already exists before some are disabled.
            UpdateParameterOptions(BattID, StrID);

        }

        /// <summary>
        /// Disables the summary and detail check box pair for each parameter the string does not
        /// monitor. Cell voltage, cell temperature, cell resistance and overall voltage are always
        /// left enabled.
        /// </summary>
        private void UpdateParameterOptions(int BatteryID, int StringID)
        {
            // A null result (no string info) is handled below.
            StringBO VOW = ReportData.GetStringInfo(BatteryID, StringID);
            // With no string info, every option stays enabled.
            if (null == VOW)
            {
                Debug.WriteLine("UpdateParameterOptions: VOW is null");
                return;
            }

            // Each check only ever disables a pair and nothing re-enables one, so the result
            // depends only on the string's flags. A disabled check box keeps its Checked value and
            // buttonPreview_Click still reads it; the designer leaves these boxes unchecked, so a
            // disabled pair passes false.
            if (VOW.Data.Enable_IntercellResistanceMonitoring != EnumMonitorEnable.Enabled)
            {
                CBInterCellResistance.Enabled = false;
                CBInterCellResistanceDetail.Enabled = false;
            }

            if (!StringHasAssignedIntertiers(VOW))
            {
                CBIntertierResistance.Enabled = false;
                CBIntertierResistanceDetail.Enabled = false;
            }

            if (VOW.Data.Enable_AmbientTempMonitoring != EnumMonitorEnable.Enabled)
            {
                CBAmbientTemperature.Enabled = false;
                CBAmbientTemperatureDetail.Enabled = false;
            }

            if (VOW.Data.Enable_FloatCurrentMonitoring != EnumMonitorEnable.Enabled)
            {
                CBFloatCurrent.Enabled = false;
                CBFloatCurrentDetail.Enabled = false;
            }
            if (VOW.Data.Enable_RippleCurrentMonitoring != EnumMonitorEnable.Enabled)
            {
                CBRippleCurrent.Enabled = false;
                CBRippleCurrentDetail.Enabled = false;
            }
            if (VOW.Data.Enable_StringCurrentMonitoring != EnumMonitorEnable.Enabled)
            {
                CBStringCurrent.Enabled = false;
                CBStringCurrentDetail.Enabled = false;
            }
        }

        /// <summary>
        /// Returns true on the first cell with a real intertier ID. Example: cells with
        /// IntertierIDs 0, 65535 and 7 give false, false, then true on the third cell, and the loop
        /// stops there.
        /// </summary>
        private bool StringHasAssignedIntertiers(StringBO selectedString)
        {
            // An empty cell list returns false, which disables both intertier check boxes.
            List<CellBO> list = selectedString.VOWMgr.FindCells(selectedString.Data.BatteryID, selectedString.Data.ID);
            foreach (CellBO cell in list)
            {
                // Both 0 and 65535 count as no intertier assigned; any other ID on any one cell is
                // enough to return true.
                if (cell.Data.IntertierID != 0 && cell.Data.IntertierID != 65535)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The "X" label works as the close button because the form has no border.
        /// </summary>
        private void label6_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs the whole report build under a wait cursor; any exception is caught below, so the
        /// cursor reset at the end runs on success and on failure.
        /// </summary>
        private void buttonPreview_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // This is a static flag on ReportBaseFull, so it stays in effect for every report
                // after this one.
                ReportBaseFull.checkDetailCount = false;

                if (CBDischarge.Checked == true)
                {
                    // The intervals are saved before FillReportTables so that the report reads the
                    // user's current ticks. When discharge is unchecked the stored flags are left
                    // as they were.
                    UpdateIntervalTableWithActiveStatus();
                }
                // The discharge intervals are already saved by this point; this fills the report
                // tables for the battery and string this dialog was opened with.
                ReportData.FillReportTables(BatteryID, StringID);

                // All twenty arguments are bools matched by position: nine summary flags (overall
                // voltage, ambient temperature, float current, ripple current, cell voltage, cell
                // temperature, cell resistance, intertier, intercell), then the nine detail flags
                // in the same order, then the string current pair. Reordering them still compiles.
                ReportData.BuildSummaryParameterStatus(BatteryID, StringID,
                    CBOverallVoltage.Checked, CBAmbientTemperature.Checked, CBFloatCurrent.Checked,
                    CBRippleCurrent.Checked, CBCellVoltage.Checked, CBCellTemperature.Checked,
                    CBCellResistance.Checked, CBIntertierResistance.Checked, CBInterCellResistance.Checked,
                    CBOverallVoltageDetail.Checked, CBAmbientTemperatureDetail.Checked, CBFloatCurrentDetail.Checked,
                    CBRippleCurrentDetail.Checked, CBCellVoltageDetail.Checked, CBCellTemperatureDetail.Checked,
                    CBCellResistanceDetail.Checked, CBIntertierResistanceDetail.Checked, CBInterCellResistanceDetail.Checked,
                    CBStringCurrent.Checked, CBStringCurrentDetail.Checked);

                // Create and assign report header
                ReportData.SetReportHeader("Summary Report");

                // This is a static setting and must be set before the ReportForm below is
                // constructed.
                ReportForm.IncludeDischargeSummary = CBDischarge.Checked;

                // ReportForm takes the string ID first, while this dialog's constructor takes the
                // battery ID first.
                ReportForm reportForm = new ReportForm(StringID, BatteryID,
                    ReportForm.Report_Type.SummaryDetail);
                reportForm.StartPosition = FormStartPosition.CenterScreen;
                reportForm.Text = "Battery Explorer Summary Report";
                reportForm.ShowIcon = false;
                this.TopMost = false;
                // This form drops TopMost and minimizes so the report window stays in front of it.
                reportForm.TopMost = true;
                reportForm.Show();
                reportForm.WindowState = FormWindowState.Normal;
                // This dialog is minimized rather than closed, so it stays open with its choices
                // while the report is shown.
                this.WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
                // A failure here is only written to the console and debug output; the user sees no
                // message and no report window.
                System.Console.WriteLine(ex.Message);
                Debug.WriteLine(ex.Message);
            }
            this.Cursor = Cursors.Default;
            this.Invalidate(true);
        }

        private void FillDischargeIntervalsControl()
        {
            // Loads every interval row, ordered by DetailID, into the grid once at construction.
            adp.SelectCommand = SelectCommand;
            SelectCommand.Connection = ReportData.GetReportConnection();
            SelectCommand.Connection.Open();
            SelectCommand.CommandText = "SELECT Report_SummaryDischargeTime.DetailID, Report_SummaryDischargeTime.DischargeTimeIntervalLower, Report_SummaryDischargeTime.DischargeTimeIntervalUpper, Report_SummaryDischargeTime.Active FROM Report_SummaryDischargeTime order by DetailID";
            // Fill appends to ds, so running this method a second time on the same instance would
            // duplicate the grid rows.
            adp.Fill(ds);
            Debug.WriteLine(ds.Rows.Count);
            // Connection.Close runs only when the state is not Open, so right after Fill the
            // connection stays open and is reused by UpdateIntervalTableWithActiveStatus.
            if (SelectCommand.Connection.State != ConnectionState.Open)
            {
                SelectCommand.Connection.Close();
            }
            // With no rows in the table the grid stays empty, and a later save writes nothing.
            foreach (DataRow dr in ds.Rows)
            {
                // Column 3 of the query is Active; the cast throws if the column holds DBNull,
                // since only a real Boolean unboxes.
                Boolean b = (Boolean)dr.ItemArray[3];
                // Grid column order is check box, lower, upper, hidden Index, so the query's
                // DetailID (item 0) goes last and is read back from Cells[3] when saving.
                this.DGVDischargeTime.Rows.Add(b, dr.ItemArray[1], dr.ItemArray[2], dr.ItemArray[0]);
            }
        }

        private void UpdateIntervalTableWithActiveStatus()
        {
            // A new command is built on each save and bound to the connection ReportData returns.
            OleDbCommand updCmd = new OleDbCommand();
            updCmd.Connection = ReportData.GetReportConnection();

            // Before we update anything, check to see if the connection to
            // the database is open.
            if (SelectCommand.Connection.State != ConnectionState.Open)
            {
                SelectCommand.Connection.Open();
            }

            // An UPDATE whose DetailID matches no row affects zero rows and raises no error, so a
            // mismatched Index value is silently skipped.
            foreach (DataGridViewRow row in DGVDischargeTime.Rows)
            {
                // Cells[0].Value must hold something that Convert.ToBoolean accepts; the column's
                // TrueValue and FalseValue are the strings "true" and "false", and rows loaded
                // from the database start with a Boolean.
                string Status = row.Cells[0].Value.ToString();

                // One UPDATE per grid row writes every row's Active flag, ticked or not. OLE DB
                // binds the ? markers by position, so Active must be added before DetailID.
                updCmd.CommandText = "UPDATE Report_SummaryDischargeTime SET Active=? WHERE DetailID = ?";
                updCmd.Parameters.Clear();
                updCmd.Parameters.AddWithValue("@Active", Convert.ToBoolean(Status));
                updCmd.Parameters.AddWithValue("@DetailID", row.Cells[3].Value);
                int ir = updCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Lets the user drag the borderless dialog with the mouse.
        /// </summary>
        /// <param name="sender">Object that fired this event</param>
        /// <param name="e">Associated mouse button args</param>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Attempt to move the window to another location.
            WinGDI32Class.MoveBorderlessDialog(this.Handle, e.Button);

        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only called by the framework; disposing is true when the form is closed or disposed
            // explicitly.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummarySetup));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPreview = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.DeleteSelectedRangesButton = new System.Windows.Forms.Button();
            this.AddRangeButton = new System.Windows.Forms.Button();
            this.DGVDischargeTime = new System.Windows.Forms.DataGridView();
            this.CheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.LowerBound = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpperBound = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CBDischarge = new System.Windows.Forms.CheckBox();
            this.GBThresholdDeviation = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.RBShowValue = new System.Windows.Forms.RadioButton();
            this.CKBIncludeDeviation = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.CkBIncludeCustomer = new System.Windows.Forms.CheckBox();
            this.labelFormTitle = new System.Windows.Forms.Label();
            this.GBIncludeParameterStatus = new System.Windows.Forms.GroupBox();
            this.CBCellTemperatureDetail = new System.Windows.Forms.CheckBox();
            this.CBCellTemperature = new System.Windows.Forms.CheckBox();
            this.CBInterCellResistanceDetail = new System.Windows.Forms.CheckBox();
            this.CBRippleCurrentDetail = new System.Windows.Forms.CheckBox();
            this.CBFloatCurrentDetail = new System.Windows.Forms.CheckBox();
            this.CBAmbientTemperatureDetail = new System.Windows.Forms.CheckBox();
            this.CBIntertierResistanceDetail = new System.Windows.Forms.CheckBox();
            this.CBCellVoltageDetail = new System.Windows.Forms.CheckBox();
            this.CBOverallVoltageDetail = new System.Windows.Forms.CheckBox();
            this.CBInterCellResistance = new System.Windows.Forms.CheckBox();
            this.CBRippleCurrent = new System.Windows.Forms.CheckBox();
            this.CBFloatCurrent = new System.Windows.Forms.CheckBox();
            this.CBAmbientTemperature = new System.Windows.Forms.CheckBox();
            this.CBCellVoltage = new System.Windows.Forms.CheckBox();
            this.CBCellResistanceDetail = new System.Windows.Forms.CheckBox();
            this.CBIntertierResistance = new System.Windows.Forms.CheckBox();
            this.CBCellResistance = new System.Windows.Forms.CheckBox();
            this.CBOverallVoltage = new System.Windows.Forms.CheckBox();
            this.CBStringCurrent = new System.Windows.Forms.CheckBox();
            this.CBStringCurrentDetail = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnPreview)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVDischargeTime)).BeginInit();
            this.GBThresholdDeviation.SuspendLayout();
            this.GBIncludeParameterStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.btnPreview);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.GBThresholdDeviation);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.CkBIncludeCustomer);
            this.panel1.Controls.Add(this.labelFormTitle);
            this.panel1.Controls.Add(this.GBIncludeParameterStatus);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.ForeColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(571, 417);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPreview.Location = new System.Drawing.Point(467, 43);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(80, 26);
            this.btnPreview.TabIndex = 59;
            this.btnPreview.TabStop = false;
            this.btnPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(546, 9);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 13);
            this.label6.TabIndex = 26;
            this.label6.Text = "X";
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.DeleteSelectedRangesButton);
            this.groupBox1.Controls.Add(this.AddRangeButton);
            this.groupBox1.Controls.Add(this.DGVDischargeTime);
            this.groupBox1.Controls.Add(this.CBDischarge);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(366, 80);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(181, 326);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Discharge Setup";
            // 
            // DeleteSelectedRangesButton
            // 
            this.DeleteSelectedRangesButton.Enabled = false;
            this.DeleteSelectedRangesButton.Location = new System.Drawing.Point(5, 298);
            this.DeleteSelectedRangesButton.Name = "DeleteSelectedRangesButton";
            this.DeleteSelectedRangesButton.Size = new System.Drawing.Size(138, 23);
            this.DeleteSelectedRangesButton.TabIndex = 24;
            this.DeleteSelectedRangesButton.Text = "Delete Selected Range(s)";
            this.DeleteSelectedRangesButton.UseVisualStyleBackColor = true;
            // 
            // AddRangeButton
            // 
            this.AddRangeButton.Enabled = false;
            this.AddRangeButton.Location = new System.Drawing.Point(5, 267);
            this.AddRangeButton.Name = "AddRangeButton";
            this.AddRangeButton.Size = new System.Drawing.Size(103, 23);
            this.AddRangeButton.TabIndex = 24;
            this.AddRangeButton.Text = "Add New Range";
            this.AddRangeButton.UseVisualStyleBackColor = true;
            // 
            // DGVDischargeTime
            // 
            this.DGVDischargeTime.AllowUserToAddRows = false;
            this.DGVDischargeTime.AllowUserToDeleteRows = false;
            this.DGVDischargeTime.AllowUserToResizeColumns = false;
            this.DGVDischargeTime.AllowUserToResizeRows = false;
            this.DGVDischargeTime.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DGVDischargeTime.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.DarkGray;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DGVDischargeTime.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DGVDischargeTime.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGVDischargeTime.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CheckBoxColumn,
            this.LowerBound,
            this.UpperBound,
            this.Index});
            this.DGVDischargeTime.GridColor = System.Drawing.Color.DimGray;
            this.DGVDischargeTime.Location = new System.Drawing.Point(4, 52);
            this.DGVDischargeTime.Margin = new System.Windows.Forms.Padding(2);
            this.DGVDischargeTime.MultiSelect = false;
            this.DGVDischargeTime.Name = "DGVDischargeTime";
            this.DGVDischargeTime.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Format = "HH:mm:ss";
            dataGridViewCellStyle2.NullValue = null;
            this.DGVDischargeTime.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.DGVDischargeTime.RowTemplate.DefaultCellStyle.Format = "HH:mm:ss";
            this.DGVDischargeTime.RowTemplate.Height = 24;
            this.DGVDischargeTime.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DGVDischargeTime.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.DGVDischargeTime.Size = new System.Drawing.Size(156, 212);
            this.DGVDischargeTime.TabIndex = 23;
            // 
            // CheckBoxColumn
            // 
            this.CheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.CheckBoxColumn.DataPropertyName = "CheckValue";
            this.CheckBoxColumn.FalseValue = "false";
            this.CheckBoxColumn.HeaderText = "";
            this.CheckBoxColumn.Name = "CheckBoxColumn";
            this.CheckBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.CheckBoxColumn.TrueValue = "true";
            this.CheckBoxColumn.Width = 7;
            // 
            // LowerBound
            // 
            this.LowerBound.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.LowerBound.DataPropertyName = "Lower";
            this.LowerBound.HeaderText = "Lower";
            this.LowerBound.Name = "LowerBound";
            this.LowerBound.ReadOnly = true;
            this.LowerBound.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // UpperBound
            // 
            this.UpperBound.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.UpperBound.DataPropertyName = "Upper";
            this.UpperBound.HeaderText = "Upper";
            this.UpperBound.Name = "UpperBound";
            this.UpperBound.ReadOnly = true;
            this.UpperBound.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Index
            // 
            this.Index.DataPropertyName = "Index";
            this.Index.HeaderText = "Index";
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            this.Index.Visible = false;
            // 
            // CBDischarge
            // 
            this.CBDischarge.AutoSize = true;
            this.CBDischarge.Checked = true;
            this.CBDischarge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CBDischarge.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBDischarge.Location = new System.Drawing.Point(4, 21);
            this.CBDischarge.Margin = new System.Windows.Forms.Padding(2);
            this.CBDischarge.Name = "CBDischarge";
            this.CBDischarge.Size = new System.Drawing.Size(147, 17);
            this.CBDischarge.TabIndex = 22;
            this.CBDischarge.Text = "Include Discharge Report";
            this.CBDischarge.UseVisualStyleBackColor = true;
            // 
            // GBThresholdDeviation
            // 
            this.GBThresholdDeviation.Controls.Add(this.radioButton1);
            this.GBThresholdDeviation.Controls.Add(this.RBShowValue);
            this.GBThresholdDeviation.Controls.Add(this.CKBIncludeDeviation);
            this.GBThresholdDeviation.ForeColor = System.Drawing.Color.White;
            this.GBThresholdDeviation.Location = new System.Drawing.Point(22, 80);
            this.GBThresholdDeviation.Margin = new System.Windows.Forms.Padding(2);
            this.GBThresholdDeviation.Name = "GBThresholdDeviation";
            this.GBThresholdDeviation.Padding = new System.Windows.Forms.Padding(2);
            this.GBThresholdDeviation.Size = new System.Drawing.Size(327, 52);
            this.GBThresholdDeviation.TabIndex = 23;
            this.GBThresholdDeviation.TabStop = false;
            this.GBThresholdDeviation.Text = "Threshold Deviation";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(210, 20);
            this.radioButton1.Margin = new System.Windows.Forms.Padding(2);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(92, 17);
            this.radioButton1.TabIndex = 26;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Show Percent";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // RBShowValue
            // 
            this.RBShowValue.AutoSize = true;
            this.RBShowValue.Location = new System.Drawing.Point(110, 20);
            this.RBShowValue.Margin = new System.Windows.Forms.Padding(2);
            this.RBShowValue.Name = "RBShowValue";
            this.RBShowValue.Size = new System.Drawing.Size(82, 17);
            this.RBShowValue.TabIndex = 25;
            this.RBShowValue.TabStop = true;
            this.RBShowValue.Text = "Show Value";
            this.RBShowValue.UseVisualStyleBackColor = true;
            // 
            // CKBIncludeDeviation
            // 
            this.CKBIncludeDeviation.AutoSize = true;
            this.CKBIncludeDeviation.Checked = true;
            this.CKBIncludeDeviation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CKBIncludeDeviation.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CKBIncludeDeviation.Location = new System.Drawing.Point(6, 20);
            this.CKBIncludeDeviation.Margin = new System.Windows.Forms.Padding(2);
            this.CKBIncludeDeviation.Name = "CKBIncludeDeviation";
            this.CKBIncludeDeviation.Size = new System.Drawing.Size(64, 17);
            this.CKBIncludeDeviation.TabIndex = 24;
            this.CKBIncludeDeviation.Text = "Include ";
            this.CKBIncludeDeviation.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox1.Location = new System.Drawing.Point(158, 52);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(2);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(126, 17);
            this.checkBox1.TabIndex = 22;
            this.checkBox1.Text = "Include Location Info";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // CkBIncludeCustomer
            // 
            this.CkBIncludeCustomer.AutoSize = true;
            this.CkBIncludeCustomer.Checked = true;
            this.CkBIncludeCustomer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CkBIncludeCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CkBIncludeCustomer.Location = new System.Drawing.Point(22, 52);
            this.CkBIncludeCustomer.Margin = new System.Windows.Forms.Padding(2);
            this.CkBIncludeCustomer.Name = "CkBIncludeCustomer";
            this.CkBIncludeCustomer.Size = new System.Drawing.Size(129, 17);
            this.CkBIncludeCustomer.TabIndex = 21;
            this.CkBIncludeCustomer.Text = "Include Customer Info";
            this.CkBIncludeCustomer.UseVisualStyleBackColor = true;
            // 
            // labelFormTitle
            // 
            this.labelFormTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFormTitle.AutoSize = true;
            this.labelFormTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFormTitle.Location = new System.Drawing.Point(217, 9);
            this.labelFormTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelFormTitle.Name = "labelFormTitle";
            this.labelFormTitle.Size = new System.Drawing.Size(144, 24);
            this.labelFormTitle.TabIndex = 20;
            this.labelFormTitle.Text = "Summary Setup";
            // 
            // GBIncludeParameterStatus
            // 
            this.GBIncludeParameterStatus.Controls.Add(this.CBCellTemperatureDetail);
            this.GBIncludeParameterStatus.Controls.Add(this.CBCellTemperature);
            this.GBIncludeParameterStatus.Controls.Add(this.CBInterCellResistanceDetail);
            this.GBIncludeParameterStatus.Controls.Add(this.CBStringCurrentDetail);
            this.GBIncludeParameterStatus.Controls.Add(this.CBRippleCurrentDetail);
            this.GBIncludeParameterStatus.Controls.Add(this.CBFloatCurrentDetail);
            this.GBIncludeParameterStatus.Controls.Add(this.CBAmbientTemperatureDetail);
            this.GBIncludeParameterStatus.Controls.Add(this.CBIntertierResistanceDetail);
            this.GBIncludeParameterStatus.Controls.Add(this.CBCellVoltageDetail);
            this.GBIncludeParameterStatus.Controls.Add(this.CBOverallVoltageDetail);
            this.GBIncludeParameterStatus.Controls.Add(this.CBStringCurrent);
            this.GBIncludeParameterStatus.Controls.Add(this.CBInterCellResistance);
            this.GBIncludeParameterStatus.Controls.Add(this.CBRippleCurrent);
            this.GBIncludeParameterStatus.Controls.Add(this.CBFloatCurrent);
            this.GBIncludeParameterStatus.Controls.Add(this.CBAmbientTemperature);
            this.GBIncludeParameterStatus.Controls.Add(this.CBCellVoltage);
            this.GBIncludeParameterStatus.Controls.Add(this.CBCellResistanceDetail);
            this.GBIncludeParameterStatus.Controls.Add(this.CBIntertierResistance);
            this.GBIncludeParameterStatus.Controls.Add(this.CBCellResistance);
            this.GBIncludeParameterStatus.Controls.Add(this.CBOverallVoltage);
            this.GBIncludeParameterStatus.ForeColor = System.Drawing.Color.White;
            this.GBIncludeParameterStatus.Location = new System.Drawing.Point(22, 148);
            this.GBIncludeParameterStatus.Margin = new System.Windows.Forms.Padding(2);
            this.GBIncludeParameterStatus.Name = "GBIncludeParameterStatus";
            this.GBIncludeParameterStatus.Padding = new System.Windows.Forms.Padding(2);
            this.GBIncludeParameterStatus.Size = new System.Drawing.Size(327, 258);
            this.GBIncludeParameterStatus.TabIndex = 24;
            this.GBIncludeParameterStatus.TabStop = false;
            this.GBIncludeParameterStatus.Text = "Parameter Status";
            // 
            // CBCellTemperatureDetail
            // 
            this.CBCellTemperatureDetail.AutoSize = true;
            this.CBCellTemperatureDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBCellTemperatureDetail.Location = new System.Drawing.Point(132, 70);
            this.CBCellTemperatureDetail.Margin = new System.Windows.Forms.Padding(2);
            this.CBCellTemperatureDetail.Name = "CBCellTemperatureDetail";
            this.CBCellTemperatureDetail.Size = new System.Drawing.Size(144, 17);
            this.CBCellTemperatureDetail.TabIndex = 39;
            this.CBCellTemperatureDetail.Text = "Include Cell Temperature";
            this.CBCellTemperatureDetail.UseVisualStyleBackColor = true;
            // 
            // CBCellTemperature
            // 
            this.CBCellTemperature.AutoSize = true;
            this.CBCellTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBCellTemperature.Location = new System.Drawing.Point(8, 68);
            this.CBCellTemperature.Margin = new System.Windows.Forms.Padding(2);
            this.CBCellTemperature.Name = "CBCellTemperature";
            this.CBCellTemperature.Size = new System.Drawing.Size(106, 17);
            this.CBCellTemperature.TabIndex = 38;
            this.CBCellTemperature.Text = "Cell Temperature";
            this.CBCellTemperature.UseVisualStyleBackColor = true;
            // 
            // CBInterCellResistanceDetail
            // 
            this.CBInterCellResistanceDetail.AutoSize = true;
            this.CBInterCellResistanceDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBInterCellResistanceDetail.Location = new System.Drawing.Point(132, 115);
            this.CBInterCellResistanceDetail.Margin = new System.Windows.Forms.Padding(2);
            this.CBInterCellResistanceDetail.Name = "CBInterCellResistanceDetail";
            this.CBInterCellResistanceDetail.Size = new System.Drawing.Size(187, 17);
            this.CBInterCellResistanceDetail.TabIndex = 37;
            this.CBInterCellResistanceDetail.Text = "Include Detail Intercell Resistance";
            this.CBInterCellResistanceDetail.UseVisualStyleBackColor = true;
            // 
            // CBRippleCurrentDetail
            // 
            this.CBRippleCurrentDetail.AutoSize = true;
            this.CBRippleCurrentDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBRippleCurrentDetail.Location = new System.Drawing.Point(132, 206);
            this.CBRippleCurrentDetail.Margin = new System.Windows.Forms.Padding(2);
            this.CBRippleCurrentDetail.Name = "CBRippleCurrentDetail";
            this.CBRippleCurrentDetail.Size = new System.Drawing.Size(161, 17);
            this.CBRippleCurrentDetail.TabIndex = 36;
            this.CBRippleCurrentDetail.Text = "Include Detail Ripple Current";
            this.CBRippleCurrentDetail.UseVisualStyleBackColor = true;
            // 
            // CBFloatCurrentDetail
            // 
            this.CBFloatCurrentDetail.AutoSize = true;
            this.CBFloatCurrentDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBFloatCurrentDetail.Location = new System.Drawing.Point(132, 184);
            this.CBFloatCurrentDetail.Margin = new System.Windows.Forms.Padding(2);
            this.CBFloatCurrentDetail.Name = "CBFloatCurrentDetail";
            this.CBFloatCurrentDetail.Size = new System.Drawing.Size(154, 17);
            this.CBFloatCurrentDetail.TabIndex = 35;
            this.CBFloatCurrentDetail.Text = "Include Detail Float Current";
            this.CBFloatCurrentDetail.UseVisualStyleBackColor = true;
            // 
            // CBAmbientTemperatureDetail
            // 
            this.CBAmbientTemperatureDetail.AutoSize = true;
            this.CBAmbientTemperatureDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBAmbientTemperatureDetail.Location = new System.Drawing.Point(132, 161);
            this.CBAmbientTemperatureDetail.Margin = new System.Windows.Forms.Padding(2);
            this.CBAmbientTemperatureDetail.Name = "CBAmbientTemperatureDetail";
            this.CBAmbientTemperatureDetail.Size = new System.Drawing.Size(195, 17);
            this.CBAmbientTemperatureDetail.TabIndex = 34;
            this.CBAmbientTemperatureDetail.Text = "Include Detail Ambient Temperature";
            this.CBAmbientTemperatureDetail.UseVisualStyleBackColor = true;
            // 
            // CBIntertierResistanceDetail
            // 
            this.CBIntertierResistanceDetail.AutoSize = true;
            this.CBIntertierResistanceDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBIntertierResistanceDetail.Location = new System.Drawing.Point(132, 138);
            this.CBIntertierResistanceDetail.Margin = new System.Windows.Forms.Padding(2);
            this.CBIntertierResistanceDetail.Name = "CBIntertierResistanceDetail";
            this.CBIntertierResistanceDetail.Size = new System.Drawing.Size(185, 17);
            this.CBIntertierResistanceDetail.TabIndex = 33;
            this.CBIntertierResistanceDetail.Text = "Include Detail Intertier Resistance";
            this.CBIntertierResistanceDetail.UseVisualStyleBackColor = true;
            // 
            // CBCellVoltageDetail
            // 
            this.CBCellVoltageDetail.AutoSize = true;
            this.CBCellVoltageDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBCellVoltageDetail.Location = new System.Drawing.Point(132, 47);
            this.CBCellVoltageDetail.Margin = new System.Windows.Forms.Padding(2);
            this.CBCellVoltageDetail.Name = "CBCellVoltageDetail";
            this.CBCellVoltageDetail.Size = new System.Drawing.Size(150, 17);
            this.CBCellVoltageDetail.TabIndex = 31;
            this.CBCellVoltageDetail.Text = "Include Detail Cell Voltage";
            this.CBCellVoltageDetail.UseVisualStyleBackColor = true;
            // 
            // CBOverallVoltageDetail
            // 
            this.CBOverallVoltageDetail.AutoSize = true;
            this.CBOverallVoltageDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBOverallVoltageDetail.Location = new System.Drawing.Point(132, 24);
            this.CBOverallVoltageDetail.Margin = new System.Windows.Forms.Padding(2);
            this.CBOverallVoltageDetail.Name = "CBOverallVoltageDetail";
            this.CBOverallVoltageDetail.Size = new System.Drawing.Size(166, 17);
            this.CBOverallVoltageDetail.TabIndex = 30;
            this.CBOverallVoltageDetail.Text = "Include Detail Overall Voltage";
            this.CBOverallVoltageDetail.UseVisualStyleBackColor = true;
            // 
            // CBInterCellResistance
            // 
            this.CBInterCellResistance.AutoSize = true;
            this.CBInterCellResistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBInterCellResistance.Location = new System.Drawing.Point(8, 114);
            this.CBInterCellResistance.Margin = new System.Windows.Forms.Padding(2);
            this.CBInterCellResistance.Name = "CBInterCellResistance";
            this.CBInterCellResistance.Size = new System.Drawing.Size(119, 17);
            this.CBInterCellResistance.TabIndex = 29;
            this.CBInterCellResistance.Text = "Intercell Resistance";
            this.CBInterCellResistance.UseVisualStyleBackColor = true;
            // 
            // CBRippleCurrent
            // 
            this.CBRippleCurrent.AutoSize = true;
            this.CBRippleCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBRippleCurrent.Location = new System.Drawing.Point(8, 205);
            this.CBRippleCurrent.Margin = new System.Windows.Forms.Padding(2);
            this.CBRippleCurrent.Name = "CBRippleCurrent";
            this.CBRippleCurrent.Size = new System.Drawing.Size(93, 17);
            this.CBRippleCurrent.TabIndex = 28;
            this.CBRippleCurrent.Text = "Ripple Current";
            this.CBRippleCurrent.UseVisualStyleBackColor = true;
            // 
            // CBFloatCurrent
            // 
            this.CBFloatCurrent.AutoSize = true;
            this.CBFloatCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBFloatCurrent.Location = new System.Drawing.Point(8, 182);
            this.CBFloatCurrent.Margin = new System.Windows.Forms.Padding(2);
            this.CBFloatCurrent.Name = "CBFloatCurrent";
            this.CBFloatCurrent.Size = new System.Drawing.Size(86, 17);
            this.CBFloatCurrent.TabIndex = 27;
            this.CBFloatCurrent.Text = "Float Current";
            this.CBFloatCurrent.UseVisualStyleBackColor = true;
            // 
            // CBAmbientTemperature
            // 
            this.CBAmbientTemperature.AutoSize = true;
            this.CBAmbientTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBAmbientTemperature.Location = new System.Drawing.Point(8, 159);
            this.CBAmbientTemperature.Margin = new System.Windows.Forms.Padding(2);
            this.CBAmbientTemperature.Name = "CBAmbientTemperature";
            this.CBAmbientTemperature.Size = new System.Drawing.Size(127, 17);
            this.CBAmbientTemperature.TabIndex = 26;
            this.CBAmbientTemperature.Text = "Ambient Temperature";
            this.CBAmbientTemperature.UseVisualStyleBackColor = true;
            // 
            // CBCellVoltage
            // 
            this.CBCellVoltage.AutoSize = true;
            this.CBCellVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBCellVoltage.Location = new System.Drawing.Point(8, 46);
            this.CBCellVoltage.Margin = new System.Windows.Forms.Padding(2);
            this.CBCellVoltage.Name = "CBCellVoltage";
            this.CBCellVoltage.Size = new System.Drawing.Size(82, 17);
            this.CBCellVoltage.TabIndex = 23;
            this.CBCellVoltage.Text = "Cell Voltage";
            this.CBCellVoltage.UseVisualStyleBackColor = true;
            // 
            // CBCellResistanceDetail
            // 
            this.CBCellResistanceDetail.AutoSize = true;
            this.CBCellResistanceDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBCellResistanceDetail.Location = new System.Drawing.Point(132, 93);
            this.CBCellResistanceDetail.Margin = new System.Windows.Forms.Padding(2);
            this.CBCellResistanceDetail.Name = "CBCellResistanceDetail";
            this.CBCellResistanceDetail.Size = new System.Drawing.Size(167, 17);
            this.CBCellResistanceDetail.TabIndex = 32;
            this.CBCellResistanceDetail.Text = "Include Detail Cell Resistance";
            this.CBCellResistanceDetail.UseVisualStyleBackColor = true;
            // 
            // CBIntertierResistance
            // 
            this.CBIntertierResistance.AutoSize = true;
            this.CBIntertierResistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBIntertierResistance.Location = new System.Drawing.Point(8, 136);
            this.CBIntertierResistance.Margin = new System.Windows.Forms.Padding(2);
            this.CBIntertierResistance.Name = "CBIntertierResistance";
            this.CBIntertierResistance.Size = new System.Drawing.Size(117, 17);
            this.CBIntertierResistance.TabIndex = 25;
            this.CBIntertierResistance.Text = "Intertier Resistance";
            this.CBIntertierResistance.UseVisualStyleBackColor = true;
            // 
            // CBCellResistance
            // 
            this.CBCellResistance.AutoSize = true;
            this.CBCellResistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBCellResistance.Location = new System.Drawing.Point(8, 91);
            this.CBCellResistance.Margin = new System.Windows.Forms.Padding(2);
            this.CBCellResistance.Name = "CBCellResistance";
            this.CBCellResistance.Size = new System.Drawing.Size(99, 17);
            this.CBCellResistance.TabIndex = 24;
            this.CBCellResistance.Text = "Cell Resistance";
            this.CBCellResistance.UseVisualStyleBackColor = true;
            // 
            // CBOverallVoltage
            // 
            this.CBOverallVoltage.AutoSize = true;
            this.CBOverallVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBOverallVoltage.Location = new System.Drawing.Point(8, 23);
            this.CBOverallVoltage.Margin = new System.Windows.Forms.Padding(2);
            this.CBOverallVoltage.Name = "CBOverallVoltage";
            this.CBOverallVoltage.Size = new System.Drawing.Size(98, 17);
            this.CBOverallVoltage.TabIndex = 22;
            this.CBOverallVoltage.Text = "Overall Voltage";
            this.CBOverallVoltage.UseVisualStyleBackColor = true;
            // 
            // CBStringCurrent
            // 
            this.CBStringCurrent.AutoSize = true;
            this.CBStringCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBStringCurrent.Location = new System.Drawing.Point(8, 229);
            this.CBStringCurrent.Margin = new System.Windows.Forms.Padding(2);
            this.CBStringCurrent.Name = "CBStringCurrent";
            this.CBStringCurrent.Size = new System.Drawing.Size(90, 17);
            this.CBStringCurrent.TabIndex = 28;
            this.CBStringCurrent.Text = "String Current";
            this.CBStringCurrent.UseVisualStyleBackColor = true;
            // 
            // CBStringCurrentDetail
            // 
            this.CBStringCurrentDetail.AutoSize = true;
            this.CBStringCurrentDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBStringCurrentDetail.Location = new System.Drawing.Point(132, 230);
            this.CBStringCurrentDetail.Margin = new System.Windows.Forms.Padding(2);
            this.CBStringCurrentDetail.Name = "CBStringCurrentDetail";
            this.CBStringCurrentDetail.Size = new System.Drawing.Size(158, 17);
            this.CBStringCurrentDetail.TabIndex = 36;
            this.CBStringCurrentDetail.Text = "Include Detail String Current";
            this.CBStringCurrentDetail.UseVisualStyleBackColor = true;
            // 
            // SummarySetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(571, 417);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SummarySetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SummarySetup";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnPreview)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVDischargeTime)).EndInit();
            this.GBThresholdDeviation.ResumeLayout(false);
            this.GBThresholdDeviation.PerformLayout();
            this.GBIncludeParameterStatus.ResumeLayout(false);
            this.GBIncludeParameterStatus.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
