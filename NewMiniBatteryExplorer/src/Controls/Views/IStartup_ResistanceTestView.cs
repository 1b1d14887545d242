/*
 * Defines the image-list callback delegate used by the resistance test and validation views, and a
 * view that holds hardware status and resistance test data.
 */
using System.Collections.Generic;
using System.Windows.Forms;
namespace NewMiniBatteryExplorer.Controls.Views
{
	/// <summary>
	/// The ImageList is passed by ref, so the callback can replace the caller's list as well as
	/// fill it.
	/// </summary>
	public delegate void fnPopulateImageListCallback(ref ImageList imgList);
	public interface IStartup_ResistanceTestView : IView
	{
		#region METHODS
		void InitializeView();
		void CleanupView();
		void SetPopulateImageListCallback(fnPopulateImageListCallback callback);
		#endregion

		#region PROPERTIES
		List<CHardwareStatusItem> HardwareStatus
		{
			get;
			set;
		}
		List<CBAMResistanceTestData> ResistanceTestData
		{
			get;
			set;
		}
		#endregion
	}
}
