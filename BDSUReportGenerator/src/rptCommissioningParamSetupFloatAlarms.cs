using DataDynamics.ActiveReports;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Layout-only sub-report of the commissioning and preventative maintenance reports:
	/// one row per string float alarm: threshold, enables, contacts and latching. The caller supplies the XML data.
	/// </summary>
	public class rptCommissioningParamSetupFloatAlarms : ActiveReport
	{
		public rptCommissioningParamSetupFloatAlarms()
		{
			InitializeReport();
		}

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningParamSetupFloatAlarms.rpx");
		}
	}
}
