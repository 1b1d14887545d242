/*
 * Defines a fixed layout of customer details for a commissioning report: twelve labels and eleven
 * text boxes in one detail section. The class sets no data source and handles no events; its
 * constructor only loads the layout and binds the controls to fields by their position. Any change
 * to the number, type or order of controls in the layout must be matched in the casts.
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
	/// Summary description for rptCommissioningCustomerInfo.
	/// </summary>
	public class rptCommissioningCustomerInfo : ActiveReport
	{
		private Detail Detail;
		private Label Label;
		private Label Label6;
		private Label Label7;
		private Label Label8;
		private Label Label9;
		private Label Label10;
		private Label Label11;
		private Label Label12;
		private Label Label13;
		private Label Label14;
		private Label Label15;
		private Label Label16;
		private TextBox TextBox5;
		private TextBox TextBox6;
		private TextBox TextBox7;
		private TextBox TextBox8;
		private TextBox TextBox9;
		private TextBox TextBox10;
		private TextBox TextBox11;
		private TextBox TextBox12;
		private TextBox TextBox13;
		private TextBox TextBox14;
		private TextBox TextBox15;

		/// <summary>
		/// Layout loading happens at construction, so a missing or mismatched layout resource fails
		/// here rather than when the report runs.
		/// </summary>
		public rptCommissioningCustomerInfo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}


		#region ActiveReports Designer generated code



        public void InitializeReport()
        {
            // Reads the layout from the resource of this name; the casts below expect the detail
            // section to hold 23 controls in this order.
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningCustomerInfo.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            // Detail controls 0 to 11 are labels, Label then Label6 to Label16.
            this.Label = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.Label11 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.Label12 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.Label13 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.Label14 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.Label15 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.Label16 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
            // Controls 12 to 22 are text boxes; the names do not follow the index, for example
            // index 12 is TextBox5 and 22 is TextBox15.
            this.TextBox5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this.TextBox6 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.TextBox7 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
            this.TextBox8 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this.TextBox9 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
            this.TextBox10 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
            this.TextBox11 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
            this.TextBox12 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[19]));
            this.TextBox13 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[20]));
            this.TextBox14 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[21]));
            this.TextBox15 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[22]));
        }


		#endregion
	}
}
