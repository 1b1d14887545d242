using DataDynamics.ActiveReports;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Layout-only sub-report of the commissioning and preventative maintenance reports:
	/// one row per cell alarm: threshold, enables, contacts and latching. The caller supplies the XML data.
	/// </summary>
	public class rptCommissioningParamSetupCellAlarms : ActiveReport
	{
		public rptCommissioningParamSetupCellAlarms()
		{
			InitializeReport();
		}

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningParamSetupCellAlarms.rpx");
		}
	}
}
