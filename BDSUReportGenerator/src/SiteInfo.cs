/*
 * Report that wraps a customer information subreport in its detail section. After the layout loads
 * from an embedded resource, the shared ReportForm.ReportPageOrientation setting decides whether
 * the page and subreport are widened for landscape.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for SiteInfo.
	/// </summary>
	public class SiteInfo : ActiveReport
	{
		public SiteInfo()
		{
			InitializeReport();
            // Landscape sets the paper width to 11, the print width to 10 and the subreport to
            // match, leaving one unit for margins. Portrait keeps the layout's sizes. This must
            // follow InitializeReport, which sets SRCustomerInfo.
            if (ReportForm.ReportPageOrientation == DataDynamics.ActiveReports.Document.PageOrientation.Landscape)
            {
                base.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
                base.PageSettings.PaperWidth = 11;
                base.PrintWidth = 10;
                SRCustomerInfo.Width = 10; 

            }
		}

        /// <summary>
        /// A new CustomerInfo instance is assigned each time the detail section formats, so every
        /// pass renders a fresh subreport.
        /// </summary>
        private void Detail_Format(object sender, EventArgs eArgs)
        {
            this.SRCustomerInfo.Report = new CustomerInfo();
        }

        private void SiteInfo_ReportStart(object sender, EventArgs eArgs)
        {
        }

		#region ActiveReports Designer generated code
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.SubReport SRCustomerInfo = null;

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.SiteInfo.rpx");
			this.Detail = (DataDynamics.ActiveReports.Detail)this.Sections["Detail"];
			// Controls are taken by position, so the subreport must stay the first control in the
			// layout's Detail section.
			this.SRCustomerInfo = (DataDynamics.ActiveReports.SubReport)this.Detail.Controls[0];
			this.Detail.Format += new System.EventHandler(this.Detail_Format);
			this.ReportStart += new System.EventHandler(this.SiteInfo_ReportStart);
		}
		#endregion
	}
}
