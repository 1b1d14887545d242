/*
 * Single-band report that shows one chart picture under a title. Each time the band is formatted,
 * it resizes the picture to match the image's proportions. The picture field is public so the
 * parent report can assign the image before the band renders.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;

using DataDynamics.ActiveReports;

#endregion

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptCommissioningChartTemperature.
	/// </summary>
	public class rptCommissioningChartTemperature : DataDynamics.ActiveReports.ActiveReport
	{
		public rptCommissioningChartTemperature()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

		#region Event Handlers


		private void Detail_Format(object sender, System.EventArgs eArgs)
		{
			if (picChart.Image != null)
			{
				// The width is kept and the height derived: an 800 by 400 image gives a ratio of
				// 2.0, so a picture 6.5 wide becomes 3.25 tall. With no image, the layout height
				// stands.
				float	fCharAspectRatio = (float)picChart.Image.Width/(float)picChart.Image.Height;
				float	fHeight = (float)picChart.Width / fCharAspectRatio;
				picChart.Height = fHeight;
			}
		}
		#endregion
        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Picture picChart;
        private DataDynamics.ActiveReports.Label lblTitle;
        public void InitializeReport()
		{
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningChartTemperature.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.picChart = ((DataDynamics.ActiveReports.Picture)(this.Detail.Controls[0]));
            this.lblTitle = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }

        #endregion
	}
}
