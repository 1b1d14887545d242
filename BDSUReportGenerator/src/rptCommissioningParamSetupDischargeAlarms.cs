/*
 * Defines a tabular discharge-alarm report. Its layout comes from an embedded .rpx resource: a
 * group header with column labels and rule lines, a detail row of text boxes and lines, and a
 * group footer. The constructor calls InitializeReport, which loads that layout and binds each
 * section and the header and detail controls to fields. Nothing here sets values or data sources.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	public class rptCommissioningParamSetupDischargeAlarms : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Fields are bound by position, not by name, so their numeric suffixes need not match a
		/// control index; Label5 is header control 5, while TextBox is detail control 7.
		/// </summary>
		private DataDynamics.ActiveReports.GroupHeader GroupHeader1;
		private DataDynamics.ActiveReports.Shape Shape;
		private DataDynamics.ActiveReports.Label Label;
		private DataDynamics.ActiveReports.Label Label1;
		private DataDynamics.ActiveReports.Label Label2;
		private DataDynamics.ActiveReports.Label Label3;
		private DataDynamics.ActiveReports.Label Label5;
		private DataDynamics.ActiveReports.Label Label6;
		private DataDynamics.ActiveReports.Label Label7;
		private DataDynamics.ActiveReports.Line Line;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line3;
		private DataDynamics.ActiveReports.Line Line4;
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.Shape Shape1;
		private DataDynamics.ActiveReports.TextBox TextBox6;
		private DataDynamics.ActiveReports.Line Line6;
		private DataDynamics.ActiveReports.Line Line7;
		private DataDynamics.ActiveReports.Line Line8;
		private DataDynamics.ActiveReports.Line Line9;
		private DataDynamics.ActiveReports.Line Line10;
		private DataDynamics.ActiveReports.TextBox TextBox;
		private DataDynamics.ActiveReports.TextBox TextBox1;
		private DataDynamics.ActiveReports.TextBox TextBox2;
		private DataDynamics.ActiveReports.TextBox TextBox4;
		private DataDynamics.ActiveReports.TextBox TextBox5;
		private DataDynamics.ActiveReports.GroupFooter GroupFooter1;

		public rptCommissioningParamSetupDischargeAlarms()
		{
			InitializeReport();
		}

		public void InitializeReport()
		{
			// The resource name must match the embedded .rpx exactly, and every lookup below
			// relies on that layout's section names and control order.
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningParamSetupDischargeAlarms.rpx");
			this.GroupHeader1 = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GroupHeader1"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			// The group footer section is fetched, but none of its controls are bound to fields.
			this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
			// GroupHeader1 must hold, in order, one shape, seven labels and five lines (indices 0
			// to 12). Inserting or reordering a control in the layout shifts each later index and
			// breaks these casts.
			this.Shape = ((DataDynamics.ActiveReports.Shape)(this.GroupHeader1.Controls[0]));
			this.Label = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[1]));
			this.Label1 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[2]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[3]));
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[4]));
			this.Label5 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[5]));
			this.Label6 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[6]));
			this.Label7 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[7]));
			this.Line = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[8]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[9]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[10]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[11]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[12]));
			// Detail must hold, in order, a shape, a text box, five lines and then five text boxes
			// (indices 0 to 11). A mismatch makes a cast fail or binds a field to the wrong
			// control.
			this.Shape1 = ((DataDynamics.ActiveReports.Shape)(this.Detail.Controls[0]));
			this.TextBox6 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[5]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
			this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this.TextBox4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this.TextBox5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
		}

	}
}
