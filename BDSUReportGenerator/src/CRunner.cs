using System.IO;
using BDSUReportGenerator;

namespace BEReports
{
	/// <summary>
	/// Runs reports for the program, here in the program's own process: the commissioning e-mail
	/// turns each string validation XML file into a PDF through it.
	/// </summary>
	public class CRunner
	{
		/// <summary>
		/// Runs the commissioning report over the XML file that CStartup_StringValidationReportMod
		/// wrote and exports it to pdfPath. The report form is never shown.
		/// </summary>
		public void ExportToPDF_StringValidation(string xmlPath, string pdfPath)
		{
			using (ReportForm form = new ReportForm(ReportForm.Report_Type.Commissioning, xmlPath, Path.GetFileNameWithoutExtension(xmlPath)))
				form.ExportAsPdf(pdfPath);
		}
	}
}
