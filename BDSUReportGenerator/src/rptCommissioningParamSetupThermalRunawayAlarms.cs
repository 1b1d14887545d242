/*
 * Defines a fixed commissioning layout for thermal runaway alarm settings, made of labels, shapes,
 * lines and text boxes. The constructor loads the layout and binds 15 group header controls and 19
 * detail controls to fields by position; the group footer section is fetched but none of its
 * controls are. No data source or event handler is set here. Because every field is bound by
 * index, adding, removing or reordering a control in the layout shifts every binding after it and
 * makes the casts throw or pick the wrong control.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.DataSources;
using DataDynamics.ActiveReports.ExportFormats;
 using DataDynamics.ActiveReports.ExportFormats.Excel;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptCommissioningParamSetupThermalRunawayAlarms.
	/// </summary>
	public class rptCommissioningParamSetupThermalRunawayAlarms : ActiveReport
	{
		/// <summary>
		/// Header section; its controls are bound from index 0 to 14.
		/// </summary>
		private GroupHeader GroupHeader1;
		private Label Label4;
		private Shape Shape1;
		private Label Label8;
		private Label Label9;
		private Label Label10;
		private Label Label11;
		private Label Label12;
		private Label Label13;
		private Line Line6;
		private Line Line7;
		private Line Line8;
		private Line Line9;
		private Line Line10;
		private Label Label;
		private Line Line;
		/// <summary>
		/// Detail section; its controls are bound from index 0 to 18.
		/// </summary>
		private Detail Detail;
		private Line Line5;
		private Line Line11;
		private Line Line12;
		private Line Line13;
		private Line Line14;
		private Shape Shape3;
		private TextBox TextBox3;
		private Line Line15;
		private Line Line16;
		private Line Line17;
		private Line Line18;
		private Line Line19;
		private TextBox TextBox7;
		private TextBox TextBox8;
		private TextBox TextBox9;
		private TextBox TextBox10;
		private TextBox TextBox11;
		private TextBox TextBox1;
		private Line Line1;
		/// <summary>
		/// Footer section is bound, but none of its controls are.
		/// </summary>
		private GroupFooter GroupFooter1;
	
		/// <summary>
		/// The constructor only loads the layout; no handler or data source is attached.
		/// </summary>
		public rptCommissioningParamSetupThermalRunawayAlarms()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}


		#region ActiveReports Designer generated code



        public void InitializeReport()
        {
            // Reads the layout from the resource of this name; the casts below expect exactly this
            // section and control order.
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningParamSetupThermalRunawayAlarms.rpx");
            this.GroupHeader1 = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GroupHeader1"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
            // Header order: index 0 label, 1 shape, 2 to 7 labels Label8 to Label13.
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[0]));
            this.Shape1 = ((DataDynamics.ActiveReports.Shape)(this.GroupHeader1.Controls[1]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[2]));
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[3]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[4]));
            this.Label11 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[5]));
            this.Label12 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[6]));
            this.Label13 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[7]));
            // Indexes 8 to 12 are the lines Line6 to Line10.
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[8]));
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[9]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[10]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[11]));
            this.Line10 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[12]));
            // Indexes 13 and 14 are Label and Line, placed after the numbered controls in index
            // order.
            this.Label = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[13]));
            this.Line = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[14]));
            // Detail order: indexes 0 to 4 are the lines Line5 and Line11 to Line14.
            this.Line5 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[0]));
            this.Line11 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[1]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[2]));
            this.Line13 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
            this.Line14 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
            // Index 5 is a shape and index 6 a text box, between the two runs of lines.
            this.Shape3 = ((DataDynamics.ActiveReports.Shape)(this.Detail.Controls[5]));
            this.TextBox3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            // Indexes 7 to 11 are the lines Line15 to Line19.
            this.Line15 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
            this.Line16 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
            this.Line17 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
            this.Line18 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
            this.Line19 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
            // Indexes 12 to 16 are TextBox7 to TextBox11, followed by TextBox1 at 17.
            this.TextBox7 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this.TextBox8 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.TextBox9 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
            this.TextBox10 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this.TextBox11 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
            // Index 18, the last detail control, is Line1; a layout with fewer controls throws
            // here.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[18]));
        }


		#endregion
	}
}
