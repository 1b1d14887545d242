/*
 * Builds a report of the cell voltage violation rows stored with one exact timestamp. The
 * constructor first loads the layout and binds the section and control fields, then creates an OLE
 * DB data source from the shared report connection string and fixes its SQL, so the rows are read
 * when the report runs. The query joins each violation row to the threshold row with the same cell
 * number and String_ID, so a violation with no matching threshold row is left out. Seven header
 * labels and six detail text boxes are bound by their position in the layout.
 */
using System;
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for CellVoltageViolation.
	/// </summary>
	public class CellVoltageViolation : ActiveReport
	{
		/// <summary>
		/// Created in the constructor and set as this report's DataSource; its SQL is set once
		/// there, so each instance covers a single timestamp.
		/// </summary>
		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
		private GroupHeader GroupHeader1;
		private Label Label5;
		private Label Label6;
		private Label Label7;
		private Label Label8;
		private Label Label9;
		private Label Label10;
		private Label Label11;
		private Detail Detail;
		private TextBox TextBox;
		private TextBox TextBox1;
		private TextBox TextBox2;
		private TextBox TextBox3;
		private TextBox TextBox4;
		private TextBox TextBox5;
		private GroupFooter GroupFooter1;

		/// <summary>
		/// DetailNumber is a DateTime compared with RecordTime; only rows whose stored time renders
		/// to the same second-level text are returned.
		/// </summary>
		public CellVoltageViolation(DateTime DetailNumber)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
			// InitializeReport has already run, so the layout is loaded before the data source is
			// attached to the report.
			adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
			adp.ConnectionString = ReportForm.ReportConnectString();
			this.DataSource =  adp;
			// The timestamp is spliced into the query between # delimiters as month-first invariant
			// text, so the match depends on that text parsing back to the exact stored RecordTime;
			// any fractional seconds are dropped by ToString.
			adp.SQL = "SELECT Reports_CellThresholds.*,  Cell_Voltage_Violations.* FROM Reports_CellThresholds INNER JOIN Cell_Voltage_Violations ON ( Reports_CellThresholds.CellNumber = Cell_Voltage_Violations.CellNumber ) AND ( Reports_CellThresholds.String_ID = Cell_Voltage_Violations.String_ID ) WHERE ( Cell_Voltage_Violations.RecordTime = #" + DetailNumber.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "# );";
		}
		/// <summary>
		/// Attached to DataInitialize in InitializeReport; it has no body, so the query set in the
		/// constructor is what the data source runs.
		/// </summary>
		private void CellVoltageViolation_DataInitialize(object sender, System.EventArgs eArgs)
		{

			}

		#region ActiveReports Designer generated code



        public void InitializeReport()
        {
            // Reads the layout from the resource of this name; every cast below relies on the
            // sections and control order it defines, so reordering or retyping a control in the
            // layout makes construction throw.
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.CellVoltageViolation.rpx");
            this.GroupHeader1 = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GroupHeader1"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
            // GroupHeader1 controls 0 to 6 are taken as labels, in order Label5 to Label11.
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[0]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[1]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[2]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[3]));
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[4]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[5]));
            this.Label11 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[6]));
            // Detail controls 0 to 5 are taken as text boxes, in order TextBox to TextBox5.
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.TextBox3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.TextBox4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.TextBox5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.DataInitialize += new System.EventHandler(this.CellVoltageViolation_DataInitialize);
        }


		#endregion
	}
}
