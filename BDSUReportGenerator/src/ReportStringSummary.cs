/*
 * Loads a report layout from an embedded rpx resource, binds its detail band and controls to
 * fields by position, and fills three sub-report slots when the detail band formats. Each
 * constructor stores the string ID and the discharge-summary flag before InitializeReport runs.
 * Detail_Format later reads both to build ReportsStringParameters, ReportsSummaryDischarge when
 * the flag allows, and ReportSummaryParmDetail for that ID.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.DataSources;
using SystemControllerLibrary;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for StringSummary.
	/// </summary>
	public class ReportStringSummary : ActiveReport
	{
		int String_ID = -1;

		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.Label LabelBattery;
		private DataDynamics.ActiveReports.SubReport SRStringParameters;
		private DataDynamics.ActiveReports.SubReport SRDischargeSummary;
		private DataDynamics.ActiveReports.SubReport SRParamDetail;
		private bool m_includeDischargeSummary = true;

		
		/// <summary>
		/// Same as the two-argument constructor with includeDischargeSummary set to true.
		/// </summary>
		public ReportStringSummary(int StrID)
		{
			String_ID = StrID;
			m_includeDischargeSummary = true;
			InitializeReport();
		}
       
		public ReportStringSummary(int StrID, bool includeDischargeSummary)
        {
            String_ID = StrID;
            m_includeDischargeSummary = includeDischargeSummary;
            InitializeReport();
        }
			

        #region Event Handlers
		
		/// <summary>
		/// Runs each time the detail band formats and creates new sub-report instances on every
		/// call, so all of them are built for the current String_ID.
		/// </summary>
		private void Detail_Format(object sender, EventArgs eArgs)
		{
			//Attach any pre loaded sub reports that will describe the details 
			//of the string being reported on.

			//1.  String Detail

			SRStringParameters.Report = new ReportsStringParameters(String_ID);

			//2.  String Discharge Summary
			
            if (m_includeDischargeSummary)
            {
                // When the flag is false, this code assigns no report to SRDischargeSummary.
                SRDischargeSummary.Report = new ReportsSummaryDischarge(String_ID);
            }

			//3.  Parameter Detail

			SRParamDetail.Report = new ReportSummaryParmDetail(String_ID);
		}

     

        #endregion Event Handlers

		public void InitializeReport()
		{
			//
			//Loads the Generated RPX file contents
			//
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.ReportStringSummary.rpx");
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			// Controls are taken by index, so the rpx must keep this order: the label first, then
			// the three sub-reports. If they are reordered, the casts fail or the wrong control is
			// bound.
			this.LabelBattery = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.SRStringParameters = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[1]));
			this.SRDischargeSummary = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[2]));
			this.SRParamDetail = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[3]));
			this.Detail.Format += new System.EventHandler(this.Detail_Format);
		}

	}
}
