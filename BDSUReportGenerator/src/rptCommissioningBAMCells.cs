/*
 * Defines a report whose whole layout comes from an embedded rpx resource. The code only loads
 * that layout and binds the group header, detail and group footer sections and their controls to
 * fields. This class hooks no events and sets no data source. The constructor runs
 * InitializeReport, so every field is bound once construction finishes.
 */
using DataDynamics.ActiveReports;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptCommissioningBAMCells.
	/// </summary>
	public class rptCommissioningBAMCells : ActiveReport
	{
		/// <summary>
		/// Each field below is assigned only in InitializeReport, from the loaded layout.
		/// </summary>
		private DataDynamics.ActiveReports.GroupHeader GroupHeader1;
		private DataDynamics.ActiveReports.Shape Shape7;
		private DataDynamics.ActiveReports.Label Label13;
		private DataDynamics.ActiveReports.Label Label17;
		private DataDynamics.ActiveReports.Label Label18;
		private DataDynamics.ActiveReports.Label Label19;
		private DataDynamics.ActiveReports.TextBox TextBox8;
		private DataDynamics.ActiveReports.Line Line6;
		private DataDynamics.ActiveReports.Line Line8;
		private DataDynamics.ActiveReports.Line Line9;
		private DataDynamics.ActiveReports.Line Line10;
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.Shape Shape6;
		private DataDynamics.ActiveReports.TextBox TextBox14;
		private DataDynamics.ActiveReports.TextBox TextBox15;
		private DataDynamics.ActiveReports.TextBox TextBox16;
		private DataDynamics.ActiveReports.TextBox TextBox17;
		private DataDynamics.ActiveReports.TextBox TextBox18;
		private DataDynamics.ActiveReports.Line Line11;
		private DataDynamics.ActiveReports.Line Line12;
		private DataDynamics.ActiveReports.Line Line13;
		private DataDynamics.ActiveReports.Line Line14;
		/// <summary>
		/// GroupFooter1 is bound as a section, but none of its controls is taken into a field.
		/// </summary>
		private DataDynamics.ActiveReports.GroupFooter GroupFooter1;

		public rptCommissioningBAMCells()
		{
			InitializeReport();
		}

		/// <summary>
		/// LoadLayout must run first, because the section and control lookups below read the
		/// collections it fills.
		/// </summary>
		public void InitializeReport()
		{
            //
            //Loads the Generated RPX file contents
            //
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningBAMCells.rpx");
            // Sections are found by name, so these names must match the section names stored in
            // the rpx.
            this.GroupHeader1 = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GroupHeader1"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
            // Controls are fetched by position within their section. Indices 0 to 9 of
            // GroupHeader1 must be, in order, a shape, four labels, a text box and four lines, or
            // the casts fail.
            this.Shape7 = ((DataDynamics.ActiveReports.Shape)(this.GroupHeader1.Controls[0]));
            this.Label13 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[1]));
            this.Label17 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[2]));
            this.Label18 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[3]));
            this.Label19 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[4]));
            this.TextBox8 = ((DataDynamics.ActiveReports.TextBox)(this.GroupHeader1.Controls[5]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[6]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[7]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[8]));
            this.Line10 = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[9]));
            // Detail has its own Controls collection, so its indices restart at 0. It expects a
            // shape, then five text boxes, then four lines.
            this.Shape6 = ((DataDynamics.ActiveReports.Shape)(this.Detail.Controls[0]));
            this.TextBox14 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.TextBox15 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.TextBox16 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.TextBox17 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.TextBox18 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.Line11 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
            this.Line13 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
            this.Line14 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
		}
		
	}
}
