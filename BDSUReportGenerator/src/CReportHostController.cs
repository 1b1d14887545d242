using System.Diagnostics;

namespace BEReports
{
	/// <summary>
	/// Hands out the report runner. The reports run in the program's own process, so no host
	/// process is started and the process handed back is null.
	/// </summary>
	public static class CReportHostController
	{
		public static CRunner CreateReportHostInstance(out Process process)
		{
			process = null;
			return new CRunner();
		}

		/// <summary>Ends a report host process, if there is one.</summary>
		public static void DestroyReportHostInstance(Process process)
		{
			if (process != null && !process.HasExited)
				process.Kill();
		}
	}
}
