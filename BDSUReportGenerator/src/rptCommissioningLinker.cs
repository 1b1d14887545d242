using DataDynamics.ActiveReports;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Layout-only sub-report of the commissioning and preventative maintenance reports:
	/// the monitor (Linker): serial and model numbers, tag ID, firmware and board versions. The caller supplies the XML data.
	/// </summary>
	public class rptCommissioningLinker : ActiveReport
	{
		public rptCommissioningLinker()
		{
			InitializeReport();
		}

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningLinker.rpx");
		}
	}
}
