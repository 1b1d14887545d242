/*
 * Lays out the discharge detail rows that belong to one `DetailID`. The constructor loads the
 * section layout from an embedded `.rpx` resource. It binds an OLE DB source querying
 * `Reports_DischargeDetail` for that ID and adjusts page width and columns for landscape.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for DischargeGeneralDetail.
	/// </summary>
	public class DischargeGeneralDetail : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.Detail DetailText;
		private DataDynamics.ActiveReports.TextBox TBDetailValue; 
		private DataDynamics.ActiveReports.TextBox TBDetailCellNumber;
		private DataDynamics.ActiveReports.Label Label;

		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp = null;

		public DischargeGeneralDetail(int DEtailID)
		{
		    // Must run first, because it assigns `DetailText`, which the landscape branch below
		    // changes.
		    InitializeReport();
		    this.adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
            this.adp.ConnectionString = ReportForm.ReportConnectString();
		    this.adp.SQL = "SELECT     Reports_DischargeDetail.* FROM         Reports_DischargeDetail WHERE DetailID =  " + DEtailID.ToString();
		    this.DataSource = this.adp;

			if (ReportForm.ReportPageOrientation == DataDynamics.ActiveReports.Document.PageOrientation.Landscape)
			{
				this.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
				this.PageSettings.PaperWidth = 11;
				this.PrintWidth = 9.9F;
				// With 11-inch paper and a 9.9-inch print width, the detail section is split into
				// nine columns.
				this.DetailText.ColumnCount = 9;
			}
		}
		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.DischargeGeneralDetaill.rpx");
			this.DetailText = ((DataDynamics.ActiveReports.Detail)(this.Sections["DetailText"]));
			// Controls are taken by position, so this order must match the control order in the
			// `.rpx` layout.
			this.TBDetailValue = ((DataDynamics.ActiveReports.TextBox)(this.DetailText.Controls[0]));
			this.TBDetailCellNumber = ((DataDynamics.ActiveReports.TextBox)(this.DetailText.Controls[1]));
			this.Label = ((DataDynamics.ActiveReports.Label)(this.DetailText.Controls[2]));
		}
	}
}
