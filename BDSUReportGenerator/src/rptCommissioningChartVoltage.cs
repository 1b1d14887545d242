/*
 * Shows a chart image in a report and resizes the picture control on each detail format so the
 * image keeps its aspect ratio at the control's width; the layout comes from an embedded .rpx
 * resource.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptCommissioningChartVoltage.
	/// </summary>
	public class rptCommissioningChartVoltage : DataDynamics.ActiveReports.ActiveReport
	{
		public rptCommissioningChartVoltage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

		private void Detail_Format(object sender, EventArgs eArgs)
		{
			if (this.picChart.Image != null)
			{
				// Height is width divided by the image's width-to-height ratio: an 800 by 400
				// image gives ratio 2, so a width of 6 yields a height of 3.
				float fRatio = (float)this.picChart.Image.Width / this.picChart.Image.Height;
				float fHeight = this.picChart.Width / fRatio;
				this.picChart.Height = fHeight;
			}
		}

		#region ActiveReports Designer generated code
        private Detail Detail;
        internal Picture picChart;
        private DataDynamics.ActiveReports.Label lblTitle;
        public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningChartVoltage.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.picChart = ((DataDynamics.ActiveReports.Picture)(this.Detail.Controls[0]));
            this.lblTitle = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }
        #endregion
    }
}
