using DataDynamics.ActiveReports;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Layout-only sub-report of the commissioning and preventative maintenance reports:
	/// the discharge detection method, trigger level, Peukert number and deviation storage thresholds. The caller supplies the XML data.
	/// </summary>
	public class rptCommissioningParamSetupDischargeAlarmsDetectionMethod : ActiveReport
	{
		public rptCommissioningParamSetupDischargeAlarmsDetectionMethod()
		{
			InitializeReport();
		}

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningParamSetupDischargeAlarmsDetectionMethod.rpx");
		}
	}
}
