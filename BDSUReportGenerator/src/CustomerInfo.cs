/*
 * Builds a customer listing report that reads every row of Reports_CustomerInfo in Customer_ID
 * order through an OLE DB source, using the connection string and page orientation taken from
 * ReportForm. The layout comes from an embedded .rpx resource, and InitializeReport binds its
 * controls to fields by index and hooks the three event handlers. For each detail section, the
 * customer ID held in the group header is passed to a new LocationInfo subreport, and the zip box
 * is moved to sit just past the state box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	public class CustomerInfo : ActiveReport
	{
		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
        private GroupHeader GH_Customer;
        private TextBox CustomerName;
        private Label LabelCustomer;
        private TextBox CustomerAddress;
        private TextBox CustomerCity;
        private TextBox CustomerState;
        private TextBox CustomerZip;
        private TextBox CustomerContact;
        private TextBox CustomerPhoneNumber;
        private TextBox CustomerCellNumber;
        private TextBox CustomerFaxNumber;
        private TextBox CustomerEmail;
        private TextBox CustomerPhoneExt;
        private Label Label1;
        private Label Label;
        private Label Label2;
        private Label Label6;
        private Label Label10;
        private Label Label8;
        private TextBox TBCustomerID;
        private Detail Detail;
        private SubReport SRLocationInfo;
        private GroupFooter GroupFooter1;

		/// <summary>
		/// InitializeReport must run first, since it fills SRLocationInfo and the other control
		/// fields that the landscape branch below touches.
		/// </summary>
		public CustomerInfo()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeReport();

            adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
            adp.ConnectionString = ReportForm.ReportConnectString();
			this.DataSource = adp;

            // Landscape sets the paper width to 11 and the print width to 10, leaving 1 for both
            // side margins together; the location subreport is stretched to 10 so it spans the
            // full width.
            if (ReportForm.ReportPageOrientation == PageOrientation.Landscape)
            {
                this.PageSettings.Orientation = PageOrientation.Landscape;
                this.PageSettings.PaperWidth = 11f;
                this.PrintWidth = 10f;
                SRLocationInfo.Width = 10f;
            }
		}
		
        /// <summary>
        /// Runs on DataInitialize, before rows are fetched, so the query is already in place when
        /// the report reads from adp.
        /// </summary>
        private void CustomerInfo_DataInitialize(object sender, System.EventArgs eArgs)
        {
            adp.SQL = "SELECT     Reports_CustomerInfo.* FROM         Reports_CustomerInfo ORDER BY Customer_ID";

        }
        /// <summary>
        /// The zip box's left edge becomes the state box's width plus 0.05, measured from the
        /// section's left edge and not from the state box's position; a state width of 0.5 puts the
        /// zip at 0.55.
        /// </summary>
        private void Detail_BeforePrint(object sender, EventArgs eArgs)
        {
            CustomerZip.Left = CustomerState.Size.Width  + 0.05f;
        }
        /// <summary>
        /// A new LocationInfo is built on every detail format, so each customer's locations are
        /// queried with that customer's ID; the value is unboxed as Int16, so the bound column must
        /// supply a short, and a null ID skips the assignment.
        /// </summary>
        private void Detail_Format(object sender, EventArgs eArgs)
        {
            if (null != (object)TBCustomerID.Value)
                SRLocationInfo.Report = new LocationInfo((Int16)TBCustomerID.Value);
        }

		#region ActiveReports Designer generated code

        /// <summary>
        /// Controls are taken by position in each section's collection, so the indices must match
        /// the control order in the .rpx resource, or a cast fails or a field binds to the wrong
        /// box.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.CustomerInfo.rpx");
            this.GH_Customer = ((GroupHeader)(this.Sections["GH_Customer"]));
            this.Detail = ((Detail)(this.Sections["Detail"]));
            this.GroupFooter1 = ((GroupFooter)(this.Sections["GroupFooter1"]));
            this.CustomerName = ((TextBox)(this.GH_Customer.Controls[0]));
            this.LabelCustomer = ((Label)(this.GH_Customer.Controls[1]));
            this.CustomerAddress = ((TextBox)(this.GH_Customer.Controls[2]));
            this.CustomerCity = ((TextBox)(this.GH_Customer.Controls[3]));
            this.CustomerState = ((TextBox)(this.GH_Customer.Controls[4]));
            this.CustomerZip = ((TextBox)(this.GH_Customer.Controls[5]));
            this.CustomerContact = ((TextBox)(this.GH_Customer.Controls[6]));
            this.CustomerPhoneNumber = ((TextBox)(this.GH_Customer.Controls[7]));
            this.CustomerCellNumber = ((TextBox)(this.GH_Customer.Controls[8]));
            this.CustomerFaxNumber = ((TextBox)(this.GH_Customer.Controls[9]));
            this.CustomerEmail = ((TextBox)(this.GH_Customer.Controls[10]));
            this.CustomerPhoneExt = ((TextBox)(this.GH_Customer.Controls[11]));
            this.Label1 = ((Label)(this.GH_Customer.Controls[12]));
            this.Label = ((Label)(this.GH_Customer.Controls[13]));
            this.Label2 = ((Label)(this.GH_Customer.Controls[14]));
            this.Label6 = ((Label)(this.GH_Customer.Controls[15]));
            this.Label10 = ((Label)(this.GH_Customer.Controls[16]));
            this.Label8 = ((Label)(this.GH_Customer.Controls[17]));
            this.TBCustomerID = ((TextBox)(this.GH_Customer.Controls[18]));
            this.SRLocationInfo = ((SubReport)(this.Detail.Controls[0]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
            this.Detail.BeforePrint += new System.EventHandler(this.Detail_BeforePrint);
            this.DataInitialize += new System.EventHandler(this.CustomerInfo_DataInitialize);
        }

		#endregion
	}
}
