/*
 * Shows a status label and a ReportsParameterStatusDetail subreport for one string; the string ID
 * is fixed at construction and handed to the subreport each time the detail section formats, and
 * the layout is loaded from an embedded .rpx resource.
 */
using System;
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	public class ReportsStringParameters : ActiveReport
	{
        private int String_ID;
        private Detail Detail;
        private Label LabelStatus;
        private SubReport SRParameterStatusDetail;

        public ReportsStringParameters(int StrID)
        {
            String_ID = StrID;
            InitializeReport();

        }
        /// <summary>
        /// A fresh subreport object is created on every format of the detail, always with the same
        /// stored ID.
        /// </summary>
        private void Detail_Format(object sender, EventArgs eArgs)
        {
            SRParameterStatusDetail.Report = new ReportsParameterStatusDetail(String_ID);
        }

		#region ActiveReports Designer generated code

        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.ReportsStringParameters.rpx");
            this.Detail = ((Detail)(this.Sections["Detail"]));
            this.LabelStatus = ((Label)(this.Detail.Controls[0]));
            this.SRParameterStatusDetail = ((SubReport)(this.Detail.Controls[1]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }

		#endregion
	}
}
