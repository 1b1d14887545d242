/*
 * Base report: a title page with logos and header text, a page header, a detail section holding a
 * `SiteInfo` subreport, and a page footer with battery, string, install date and page number. Data
 * comes from `Reports_Headers` filtered by `TypeID`; the query is built in `DataInitialize`, so
 * `TypeID` can be changed after construction. The static `detailRecordCount` and
 * `checkDetailCount` are shared by all instances. The count is reset at construction and at
 * `ReportStart`; at `ReportEnd` a "no historical data" message appears if checking is on and the
 * count is still zero. The header images are then disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using System.Diagnostics;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Base report with title page, site information and page footer.
	/// </summary>
	
	public class ReportBaseFull : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Set to 1 by the constructor and read only when `DataInitialize` builds the query, so any
		/// change must come before the report runs.
		/// </summary>
		public int TypeID;

		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Picture picLogo;
		private DataDynamics.ActiveReports.TextBox TextBox;
		private DataDynamics.ActiveReports.TextBox TextBox1;
		private DataDynamics.ActiveReports.TextBox TextBox2;
		private DataDynamics.ActiveReports.TextBox TextBox3;
		private DataDynamics.ActiveReports.TextBox TextBox4;
		private DataDynamics.ActiveReports.PageBreak PageBreak4;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Picture PicRHLogo;
		private DataDynamics.ActiveReports.Label ReportTitle;
		private DataDynamics.ActiveReports.Line LinePageHeader;
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.SubReport SRSiteInfo;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.TextBox TBBatteryName;
		private DataDynamics.ActiveReports.TextBox TBStringName;
		private DataDynamics.ActiveReports.TextBox TBInstallDate;
		private DataDynamics.ActiveReports.TextBox TBPageNumber;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		/// <summary>
		/// Static, so one value is shared by every instance. It is reset to 0 in the constructor
		/// and at `ReportStart`, and compared with 1 at `ReportEnd`.
		/// </summary>
		public static ulong detailRecordCount = 0;
		/// <summary>
		/// Static and never reset by this class; while false, `ReportEnd` shows no message whatever
		/// the count.
		/// </summary>
		public static Boolean checkDetailCount = false;

		/// <summary>
		/// Per-instance page counter that the page footer prints and then increments, so page N
		/// shows "page N" when footers are formatted once per page in order.
		/// </summary>
		private int pagenumber = 1;


        public ReportBaseFull()
		{
            InitializeReport();
			this.ReportEnd += new EventHandler(ReportBaseFull_ReportEnd);

            TypeID = 1;
            detailRecordCount = 0;

            adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
			adp.ConnectionString = ReportForm.ReportConnectString();
			this.DataSource = this.adp;
			// Both image files are opened by relative path, so they are resolved against the
			// current working directory; a missing file makes the `Bitmap` constructor throw here.
			picLogo.Image = new System.Drawing.Bitmap("ReportTitleImage.png");
			PicRHLogo.Image = new System.Drawing.Bitmap("ReportHeaderImage.bmp");

            // Landscape gives a 10-inch print width, so header text, logos, the header line and
            // the site subreport are moved or widened to match.
            if (ReportForm.ReportPageOrientation == DataDynamics.ActiveReports.Document.PageOrientation.Landscape)
			{
				this.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
				this.PageSettings.PaperWidth = 11;
				this.PrintWidth = 10;
				this.picLogo.Left =  1.725F;
				this.TextBox.Left = 3.5F;
				this.TextBox1.Left = 3.5F;
				this.TextBox2.Left = 3.5F;
				this.TextBox3.Left = 3.5F;
				this.TextBox4.Left = 3.5F;
				this.LinePageHeader.Width = 10F;
				this.PicRHLogo.Left = 8.8F;
				this.SRSiteInfo.Width = 10F;
			}

		}



        private void ReportBaseFull_ReportEnd(object sender, EventArgs e)
        {
            Debug.WriteLine("ReportBaseFull_ReportEnd()");

            // For example, with `checkDetailCount` true and nothing having raised the count above
            // 0, the informational box is shown once at the end of the run.
            if ((checkDetailCount) && (detailRecordCount < 1))
            {
                CustomUIControls1.Form_ThemeMessageBox mb = new CustomUIControls1.Form_ThemeMessageBox();
                mb.StartPosition = FormStartPosition.CenterParent;
                mb.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.OK;
                mb.ICON = CustomUIControls1.Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                mb.StatusText = "No historical data was found to generate this report.";
                mb.ShowDialog();
            }
            // After disposal both picture fields are set to null, so the image controls of this
            // instance cannot be used again once the report has ended.
            picLogo.Image.Dispose();
            picLogo.Image = null;
            picLogo = null;

            PicRHLogo.Image.Dispose();
            PicRHLogo.Image = null;
            PicRHLogo = null;
        }

		/// <summary>
		/// Runs at the start of each report run: it clears the shared count and assigns a new
		/// `SiteInfo` instance to the detail subreport.
		/// </summary>
		private void ARCellVoltageDetail_ReportStart(object sender, System.EventArgs eArgs)
		{
            detailRecordCount = 0;

            this.SRSiteInfo.Report = new BDSUReportGenerator.SiteInfo();

		}


		/// <summary>
		/// The query is built here rather than in the constructor, so it uses whatever `TypeID`
		/// holds when the data is initialized.
		/// </summary>
		private void ARCellVoltageDetail_DataInitialize(object sender, System.EventArgs eArgs)
		{
            adp.SQL = "SELECT   Reports_Headers.*  FROM Reports_Headers WHERE      Reports_Headers.CustomType = " + this.TypeID.ToString(); 
		}

		private void PageHeader_Format(object sender, System.EventArgs eArgs)
		{
			
		}

		/// <summary>
		/// Footer values are read from static `ReportForm` properties each time a footer is
		/// formatted, and the page text comes from `pagenumber`.
		/// </summary>
		private void PageFooter_Format(object sender, System.EventArgs eArgs)
		{
			TBBatteryName.Text = ReportForm.BatteryName;
			TBStringName.Text = ReportForm.StringName;
			TBInstallDate.Text = ReportForm.Installdate.ToString();
			TBPageNumber.Text = "page " + this.pagenumber.ToString();
			this.pagenumber++;
		}
		/// <summary>
		/// Loads the embedded layout and takes each section and control by name or index; the
		/// indices must match the `.rpx` control order. It also attaches the start, data and format
		/// handlers; `ReportEnd` is attached in the constructor.
		/// </summary>
		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.ReportBaseFull.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.picLogo = ((DataDynamics.ActiveReports.Picture)(this.ReportHeader.Controls[0]));
			this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.ReportHeader.Controls[1]));
			this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.ReportHeader.Controls[2]));
			this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.ReportHeader.Controls[3]));
			this.TextBox3 = ((DataDynamics.ActiveReports.TextBox)(this.ReportHeader.Controls[4]));
			this.TextBox4 = ((DataDynamics.ActiveReports.TextBox)(this.ReportHeader.Controls[5]));
			this.PageBreak4 = ((DataDynamics.ActiveReports.PageBreak)(this.ReportHeader.Controls[6]));
			this.PicRHLogo = ((DataDynamics.ActiveReports.Picture)(this.PageHeader.Controls[0]));
			this.ReportTitle = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.LinePageHeader = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.SRSiteInfo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
			this.TBBatteryName = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[0]));
			this.TBStringName = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[1]));
			this.TBInstallDate = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[2]));
			this.TBPageNumber = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[3]));
            this.ReportStart += new System.EventHandler(this.ARCellVoltageDetail_ReportStart);
            this.DataInitialize +=new EventHandler(ARCellVoltageDetail_DataInitialize);
            this.PageHeader.Format +=new EventHandler(PageHeader_Format);
            this.PageFooter.Format +=new EventHandler(PageFooter_Format);
		}
  }
}
