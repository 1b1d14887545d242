/*
 * Report with one titled chart picture. Each time the detail section formats, the picture's height
 * is adjusted to keep the image's proportions at the width the layout gives it. Callers assign the
 * image through the public picChart field.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator {
    /// <summary>
    /// Summary description for rptCommissioningChartICITResistance.
    /// </summary>
    public class rptCommissioningChartICITResistance : ActiveReport {
        public rptCommissioningChartICITResistance( ) {
            InitializeReport();
        }

        /// <summary>
        /// With no image, the height from the layout stays.
        /// </summary>
        private void Detail_Format( object sender, EventArgs eArgs ) {
            if( this.picChart.Image != null )
            {
                // The cast to float keeps the ratio from being truncated; integer division of 800
                // by 600 would give 1 instead of about 1.33.
                float imageAspectRatio = (float)this.picChart.Image.Width / this.picChart.Image.Height;
                // Height is width divided by the width-to-height ratio. For example, an 800 by 400
                // image has ratio 2.0, so a picture 6 wide becomes 3 high.
                float newHeight = this.picChart.Width / imageAspectRatio;

                this.picChart.Height = newHeight;
            }
        }

        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.Detail Detail = null;
        /// <summary>
        /// Public so callers can set the Image before the report runs.
        /// </summary>
        public DataDynamics.ActiveReports.Picture picChart = null;
        private DataDynamics.ActiveReports.Label lblTitle = null;

        public void InitializeReport( ) {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningChartICITResistance.rpx");
            this.Detail = (DataDynamics.ActiveReports.Detail)this.Sections["Detail"];
            this.picChart = (DataDynamics.ActiveReports.Picture)this.Detail.Controls[0];
            this.lblTitle = (DataDynamics.ActiveReports.Label)this.Detail.Controls[1];
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }
        #endregion
    }
}
