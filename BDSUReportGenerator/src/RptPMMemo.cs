/*
 * Defines a fixed-layout memo report whose sections and controls come from the embedded
 * rptPMMemo.rpx resource. The constructor loads that layout and binds the page header, detail,
 * footer and three detail controls to fields.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	public class rptPMMemo : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.Shape Shape;
		private DataDynamics.ActiveReports.RichTextBox rtbPMMemoText;
		private DataDynamics.ActiveReports.Label Label;
		private DataDynamics.ActiveReports.PageFooter PageFooter;

		public rptPMMemo()
		{
			InitializeReport();
		}

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptPMMemo.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Controls are taken by index, so Detail must hold the shape, the rich text box and
			// the label in exactly this order, or these casts fail.
			this.Shape = ((DataDynamics.ActiveReports.Shape)(this.Detail.Controls[0]));
			this.rtbPMMemoText = ((DataDynamics.ActiveReports.RichTextBox)(this.Detail.Controls[1]));
			this.Label = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
		}
	}
}
