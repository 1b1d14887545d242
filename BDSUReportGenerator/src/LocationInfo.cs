/*
 * Renders one customer's locations from the Reports_LocationInfo view: a group header of address
 * and contact fields for each location, and a battery subreport in each detail band. The
 * constructor loads the layout, points an OLE DB source at the shared report connection filtered
 * by the customer ID, then widens the page when the shared report orientation is landscape. As the
 * report runs, each detail band's Format event builds a fresh BatteryInfo report from the current
 * location ID and places it in the subreport control.
 */
#region Using directives

using System;
using System.ComponentModel;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;


#endregion

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for LocationInfo.
	/// </summary>
	public class LocationInfo : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// InitializeReport must run first because it creates the SRBatteryInfo field that the
		/// landscape branch below resizes.
		/// </summary>
		public LocationInfo(int Customer_ID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
			//
			// Create and connect the data source and assign it to the report.
			//	
			adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
			// The connection string comes from ReportForm, so this report reads the same database
			// as the others built on that call.
			adp.ConnectionString = ReportForm.ReportConnectString();
			DataSource = adp;
			//
			// Define a SQL statement...
			//	
			adp.SQL = "SELECT     Reports_LocationInfo.* FROM         Reports_LocationInfo Where Customer_ID = " + Customer_ID.ToString();

			// Only landscape changes the layout; for any other orientation the page sizes from the
			// .rpx layout stand.
			if (ReportForm.ReportPageOrientation == DataDynamics.ActiveReports.Document.PageOrientation.Landscape)
			{
				this.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
				// The 11.0 paper width less the 10.0 print width leaves 1.0 for the left and right
				// margins together, and the subreport is stretched to the full 10.0 so battery
				// rows span the wider page.
				this.PageSettings.PaperWidth = 11.0F;
				this.PrintWidth = 10.0F;
				this.SRBatteryInfo.Width = 10.00F;
			}

		}

		private void Detail_Format(object sender, System.EventArgs eArgs)
		{
			// This runs once per detail band, so each location gets its own BatteryInfo instance.
			// The unboxing cast needs TBLocationID.Value to hold a boxed Int16, and a value of any
			// other type, or null, throws.
			this.SRBatteryInfo.Report = new BatteryInfo((short)TBLocationID.Value);
		}

        #region ActiveReports Designer generated code
        /// <summary>
        /// These fields are set only in InitializeReport and are null until it runs.
        /// </summary>
        private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
        private DataDynamics.ActiveReports.GroupHeader GH_Location;
        private DataDynamics.ActiveReports.Label LabelLocation;
        private DataDynamics.ActiveReports.TextBox LocationName;
        private DataDynamics.ActiveReports.TextBox LocationAddress;
        private DataDynamics.ActiveReports.TextBox LocationCity;
        private DataDynamics.ActiveReports.TextBox LocationState;
        private DataDynamics.ActiveReports.TextBox LocationZip;
        private DataDynamics.ActiveReports.TextBox LocationContact;
        private DataDynamics.ActiveReports.TextBox LocationPhoneNumber;
        private DataDynamics.ActiveReports.TextBox LocationCellNumber;
        private DataDynamics.ActiveReports.TextBox LocationFaxNumber;
        private DataDynamics.ActiveReports.TextBox LocationEmail;
        private DataDynamics.ActiveReports.TextBox LocationPhoneExt;
        private DataDynamics.ActiveReports.Label LabelEXT;
        private DataDynamics.ActiveReports.Label Label3;
        private DataDynamics.ActiveReports.Label Label4;
        private DataDynamics.ActiveReports.Label Label5;
        private DataDynamics.ActiveReports.Label Label11;
        private DataDynamics.ActiveReports.Label Label9;
        private DataDynamics.ActiveReports.TextBox TBLocationID;
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.SubReport SRBatteryInfo;
        private DataDynamics.ActiveReports.GroupFooter GroupFooter1;
        public void InitializeReport()
		{
            // The layout is read from the embedded resource with this exact name, so the class and
            // the .rpx file must be renamed together.
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.LocationInfo.rpx");
            this.GH_Location = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GH_Location"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
            // Controls are picked by position in the loaded layout, indices 0 to 18 of the group
            // header, so adding or reordering a control in the designer shifts every later index
            // and breaks these casts.
            this.LabelLocation = ((DataDynamics.ActiveReports.Label)(this.GH_Location.Controls[0]));
            this.LocationName = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[1]));
            this.LocationAddress = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[2]));
            this.LocationCity = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[3]));
            this.LocationState = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[4]));
            this.LocationZip = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[5]));
            this.LocationContact = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[6]));
            this.LocationPhoneNumber = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[7]));
            this.LocationCellNumber = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[8]));
            this.LocationFaxNumber = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[9]));
            this.LocationEmail = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[10]));
            this.LocationPhoneExt = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[11]));
            this.LabelEXT = ((DataDynamics.ActiveReports.Label)(this.GH_Location.Controls[12]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.GH_Location.Controls[13]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.GH_Location.Controls[14]));
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.GH_Location.Controls[15]));
            this.Label11 = ((DataDynamics.ActiveReports.Label)(this.GH_Location.Controls[16]));
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.GH_Location.Controls[17]));
            this.TBLocationID = ((DataDynamics.ActiveReports.TextBox)(this.GH_Location.Controls[18]));
            this.SRBatteryInfo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
            // This hookup is the only thing that makes Detail_Format run.
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }

        #endregion
	}
}
