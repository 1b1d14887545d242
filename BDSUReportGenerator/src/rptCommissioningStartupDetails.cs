using DataDynamics.ActiveReports;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Layout-only sub-report of the commissioning and preventative maintenance reports:
	/// the startup details of a string: commissioning status, battery and string names, startup date, site ID, reference number and program version. The caller supplies the XML data.
	/// </summary>
	public class rptCommissioningStartupDetails : ActiveReport
	{
		public rptCommissioningStartupDetails()
		{
			InitializeReport();
		}

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningStartupDetails.rpx");
		}
	}
}
