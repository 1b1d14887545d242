using SystemController;
namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for CReportsConfiguration.
	/// </summary>
	public static   class  CReportsConfiguration
	{
		/// <summary>
		/// Set Vow File Name
		/// </summary>
		/// <param name="vowFilePath">full path name of the Vow File</param>		 
		public static void  SetVOW(string  vowFilePath)
		{
			// Opens the given file on the shared SystemController instance, so every report that
			// reads the configuration through that instance sees this file.
			SystemControllerClass.Instance.VOW.Open(vowFilePath); 
		}
	}
}
