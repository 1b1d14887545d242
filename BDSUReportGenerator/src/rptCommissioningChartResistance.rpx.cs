using System;
using System.Drawing;


namespace BDSUReportGenerator
{
    /// <summary>
    /// Summary description for rptCommissioningChartResistance.
    /// </summary>
    public class rptCommissioningChartResistance : DataDynamics.ActiveReports.ActiveReport
    {
        public rptCommissioningChartResistance()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
        }

        /// <summary>
        /// Keeps the chart's aspect ratio by fixing the picture width and deriving its height, for
        /// example a 800 by 400 image in a 6 wide picture gets height 3.
        /// </summary>
        private void Detail_Format(object sender, EventArgs eArgs)
        {
            // With no image loaded the designed height is left unchanged, which also avoids
            // reading Width and Height of a null image.
            if (picChart.Image != null)
            {
                //finding chart aspect ratio (i.e its width/height ratio).
                float aRatio = (float)picChart.Image.Width / picChart.Image.Height;
                //to find the picture height useing already calculated aspect ratio.
                float picHeight = picChart.Width / aRatio;

                //change the picture height which eventually resize the chart.
                picChart.Height = picHeight;
            }
        }

        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Picture picChart;
        private DataDynamics.ActiveReports.Label lblTitle;

        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningChartResistance.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.picChart = ((DataDynamics.ActiveReports.Picture)(this.Detail.Controls[0]));
            this.lblTitle = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }

        #endregion

    }
}
