using DataDynamics.ActiveReports;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Layout-only sub-report of the commissioning and preventative maintenance reports:
	/// the location's address and contact. The caller supplies the XML data.
	/// </summary>
	public class rptCommissioningLocationInfo : ActiveReport
	{
		public rptCommissioningLocationInfo()
		{
			InitializeReport();
		}

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningLocationInfo.rpx");
		}
	}
}
