/*
 * Produces a commissioning report from an XML string: LoadReportData loads the XML as the report's
 * data source, treating each batteryString element as one record, and then CreateReport gives each
 * subreport control a new report instance. Most subreports are fed the node list of one named
 * child element taken from the main source; the BAM subreport instead gets its own copy of the
 * whole document. On ReportStart the logos and contact text are set, and battery name, string name
 * and startup date are cached in fields that PageFooter_Format writes onto every page footer. On
 * ReportEnd each subreport's document and report are disposed. LoadReportData has to run before
 * the report does, since it is the call here that sets DataSource and the subreports.
 */
namespace BDSUReportGenerator
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
	using System.Diagnostics;
	
	/// <summary>
	/// Summary description for rptCommissioning.
	/// </summary>
	public class rptCommissioning : DataDynamics.ActiveReports.ActiveReport
	{
		private ReportHeader ReportHeader;
		private Label Label2;
		private Picture picLogo;
		private PageBreak PageBreak4;
		private Label lblCompanyInfo;
		private PageHeader PageHeader;
		private Label Label7;
		private Picture picLogoPageHeader;
		private Detail Detail;
		private SubReport subStringInfo;
		private SubReport subStartupDetails;
		private SubReport subCustomerInfo;
		private SubReport subLocationInfo;
		private SubReport subOptionalParameters;
		private SubReport subStartupAgent;
		private SubReport subInstallationValidation;
		private Label Label;
		private SubReport subLinkerSummary;
		private SubReport subSAMSummary;
		private SubReport subBAMSummary;
		private PageBreak PageBreak2;
		private PageBreak PageBreak3;
		private SubReport subParamSetup;
		private SubReport subCharts;
        private Line Line;
        private Line Line2;
        private Line Line4;
        private PageBreak PageBreak5;
        private Line Line1;
        private PageFooter PageFooter;
        private Label Label5;
        private Line Line7;
        private Line Line8;
        private TextBox txtPageNumFrom;
        private TextBox txtPageNumTo;
        private Label Label6;
        private Label Label8;
        private Label Label1;
        private Label Label3;
        private Label Label4;
        private TextBox txtBatteryName;
        private TextBox txtStringName;
        private TextBox txtStartupDate;
        private ReportFooter ReportFooter;
        /// <summary>
        /// Footer values cached by SaveStartupDetailsFooter; each stays empty if its field is not
        /// found in the XML.
        /// </summary>
        private String m_batteryName = String.Empty;
        private String m_stringName = String.Empty;
        private String m_startupDate = String.Empty;

		public rptCommissioning()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

		/// <summary>
		/// Returns false only when loading or parsing the XML throws; the message goes to Trace
		/// rather than being rethrown. Errors inside CreateReport are caught there, so they still
		/// leave this returning true.
		/// </summary>
		public bool LoadReportData(String xmlData)
		{
			bool bSuccessful = true;

			try
			{
				DataDynamics.ActiveReports.DataSources.XMLDataSource ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
				ds.LoadXML(xmlData);
				
				// The pattern "//batteryString" makes every batteryString element anywhere in the
				// document a record of the main report.
				ds.RecordsetPattern = "//batteryString";
				this.DataSource = ds;
				
				// Must follow the DataSource assignment, because CreateReport reads the data
				// source back from this.DataSource.
				CreateReport();
			}
			catch (Exception ex)
			{
				bSuccessful = false;
				Trace.WriteLine("Can't load report xml data");
				Trace.WriteLine(ex.Message);
			}

			return bSuccessful;
		}

		private void CreateReport()
		{
			try
			{
				// The as-cast yields null for any other data source type, and the method then
				// returns with no subreports assigned.
				DataDynamics.ActiveReports.DataSources.XMLDataSource foundationDS = this.DataSource as DataDynamics.ActiveReports.DataSources.XMLDataSource;
				if(null == foundationDS)
					return;

				subStartupDetails.Report = new rptCommissioningStartupDetails();
				DataDynamics.ActiveReports.DataSources.XMLDataSource ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
				// Field with true is cast to an XmlNodeList, and those nodes become the
				// subreport's records; the same pattern repeats below for each child element name.
				ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("startupDetails", true);
                subStartupDetails.Report.DataSource = ds;

				subCustomerInfo.Report = new rptCommissioningCustomerInfo();
				ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
                ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("customerInfo", true);
				subCustomerInfo.Report.DataSource = ds;

				subLocationInfo.Report = new rptCommissioningLocationInfo();
				ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
                ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("locationInfo", true);
				subLocationInfo.Report.DataSource = ds;

				subStringInfo.Report = new rptCommissioningStringInfo();
				ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
                ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("stringInfo", true);
				subStringInfo.Report.DataSource = ds;

				subOptionalParameters.Report = new rptCommissioningOptionalParameters();
				ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
                ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("optionalMeasuredParameters", true);
				subOptionalParameters.Report.DataSource = ds;

				subStartupAgent.Report = new rptCommissioningStartupAgent();
				ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
                ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("startupAgent", true);
				subStartupAgent.Report.DataSource = ds;


				subInstallationValidation.Report = new rptCommissioningInstallationValidation();
				ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
				ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("installationValidation", true);
				subInstallationValidation.Report.DataSource = ds;
				
				subLinkerSummary.Report = new rptCommissioningLinker();
				ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
                ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("linker", true);
				subLinkerSummary.Report.DataSource = ds;

				// The SAM subreport has its own try block, so a failure there is only written to
				// Debug and the BAM, chart and parameter setup subreports are still set up
				// afterwards.
				System.Diagnostics.Debug.WriteLine("BDSUReportGenerator: before rptCommissioningSAM");
				try
				{
					subSAMSummary.Report = new rptCommissioningSAM();
					ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
                    ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("sam", true);
					subSAMSummary.Report.DataSource = ds;
				}
				catch (System.Exception sam_exception)
				{
					System.Diagnostics.Debug.WriteLine("BDSUReportGenerator: ERROR! rptCommissioningSAM threw Exception " + sam_exception.Message);
					// The inner exception's message is logged as well when one is present.
					if (null != sam_exception.InnerException)
					{
						System.Diagnostics.Debug.WriteLine("BDSUReportGenerator: inner Exception = " + sam_exception.InnerException.Message);
					}
				}
				System.Diagnostics.Debug.WriteLine("BDSUReportGenerator: after rptCommissioningSAM");

				// Unlike the others, the BAM subreport gets a fresh source loaded from the full
				// document XML with the pattern "//bam", so every bam element in the whole
				// document becomes a record, not just nodes picked from the main source.
				ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
				ds.LoadXML(foundationDS.Document.InnerXml);
                ds.RecordsetPattern = "//bam";
				subBAMSummary.Report = new rptCommissioningBAM();
				subBAMSummary.Report.DataSource = ds;

				subCharts.Report = new rptCommissioningCharts();
				ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
                ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("bams", true);
				subCharts.Report.DataSource = ds;

				subParamSetup.Report = new rptCommissioningParamSetup();
				ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
                ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("parameterSetup", true);
				subParamSetup.Report.DataSource = ds;

			}
			catch (Exception ex)
			{
				// Any exception outside the SAM block stops the remaining subreports from being
				// assigned; it is only traced and not rethrown.
				Trace.WriteLine("Error initializing report detail");
				Trace.WriteLine(ex.ToString());
			}
		}

		private void rptCommissioning_ReportStart(object sender, EventArgs eArgs)
		{
			try
			{
				// Both images are taken from the project's resources: one for the report header
				// and a smaller one for the page header.
				picLogo.Image = BDSUReportGenerator.Properties.Resources.companyLogo;
				picLogoPageHeader.Image = BDSUReportGenerator.Properties.Resources.companyLogoAlteRiaSmallTransparentBlack;
				
				lblCompanyInfo.Text = "100 Example Street" + System.Environment.NewLine +
						"Sample City, ST 00000" + System.Environment.NewLine + 
						"Main line: 555-555-0100" + System.Environment.NewLine + 
						"Fax line: 555-555-0101" + System.Environment.NewLine +
						"Please visit www.company.example " ;

				// The footer cache is filled only when a data source exists; the startupDetails
				// node list is wrapped in its own source so SaveStartupDetailsFooter can read
				// single fields from it.
				if(null != this.DataSource)
				{
					DataDynamics.ActiveReports.DataSources.XMLDataSource ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
					ds.NodeList = (System.Xml.XmlNodeList)((DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource).Field("startupDetails", true);
					SaveStartupDetailsFooter(ds);
				}

			}
			catch (Exception ex)
			{
				Trace.WriteLine("Error initializing report detail");
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Releases the subreports in the same order they were created; if one release throws, the
		/// ones after it are skipped and the error goes to Trace.
		/// </summary>
		private void rptCommissioning_ReportEnd(object sender, EventArgs e)
		{
			try
			{
				this.FreeUpReportResource(subStartupDetails.Report);
				this.FreeUpReportResource(subCustomerInfo.Report);
				this.FreeUpReportResource(subLocationInfo.Report);
				this.FreeUpReportResource(subStringInfo.Report);
				this.FreeUpReportResource(subOptionalParameters.Report);
				this.FreeUpReportResource(subStartupAgent.Report);
				this.FreeUpReportResource(subInstallationValidation.Report);
				this.FreeUpReportResource(subLinkerSummary.Report);
				this.FreeUpReportResource(subSAMSummary.Report);
				this.FreeUpReportResource(subBAMSummary.Report);
				this.FreeUpReportResource(subCharts.Report);
				this.FreeUpReportResource(subParamSetup.Report);
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Error cleaning up report resources");
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// The null check skips subreport controls that never received a report, for example when
		/// CreateReport stopped early. Setting rpt to null clears only this parameter; the
		/// SubReport control still holds the disposed report.
		/// </summary>
		private void FreeUpReportResource(DataDynamics.ActiveReports.ActiveReport rpt)
		{
			if(null != rpt)
			{
				// The rendered document is disposed before the report that produced it.
				rpt.Document.Dispose();
				rpt.Dispose();
				rpt = null;
			}
		}

		private void rptCommissioning_PageStart(object sender, EventArgs eArgs)
		{
		}


		/// <summary>
		/// Field with false is read as a single value; each of the three fields is checked
		/// separately, so a missing one leaves only that cached value empty.
		/// </summary>
		private void SaveStartupDetailsFooter(DataDynamics.ActiveReports.DataSources.XMLDataSource ds)
		{
            object o = ds.Field("batteryName", false);
			if(null != o)
				{
					m_batteryName = o.ToString();
				}
            o = ds.Field("stringName", false);
			if(null != o)
				{
					m_stringName = o.ToString();
				}
            o = ds.Field("startupDate", false);
			if(null != o)
				{
					m_startupDate = o.ToString();
				}
		}

		private void Detail_Format(object sender, EventArgs eArgs)
		{
		}

        /// <summary>
        /// Runs every time a page footer is formatted, so every page shows the same cached battery,
        /// string and date values taken at report start.
        /// </summary>
        private void PageFooter_Format(object sender, EventArgs eArgs)
        {
            this.txtBatteryName.Text = this.m_batteryName;
            this.txtStringName.Text = this.m_stringName;
            this.txtStartupDate.Text = this.m_startupDate;

        }
    
        /// <summary>
        /// The layout must load before the lookups, because sections and controls come from it;
        /// controls are taken by their index in the layout, so changing their order there breaks
        /// these casts. The event handlers are attached last.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioning.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.picLogo = ((DataDynamics.ActiveReports.Picture)(this.ReportHeader.Controls[1]));
            this.PageBreak4 = ((DataDynamics.ActiveReports.PageBreak)(this.ReportHeader.Controls[2]));
            this.lblCompanyInfo = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.picLogoPageHeader = ((DataDynamics.ActiveReports.Picture)(this.PageHeader.Controls[1]));
            this.subStringInfo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
            this.subStartupDetails = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[1]));
            this.subCustomerInfo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[2]));
            this.subLocationInfo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[3]));
            this.subOptionalParameters = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[4]));
            this.subStartupAgent = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[5]));
            this.subInstallationValidation = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[6]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.subLinkerSummary = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[8]));
            this.subSAMSummary = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[9]));
            this.subBAMSummary = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[10]));
            this.PageBreak2 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[11]));
            this.PageBreak3 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[12]));
            this.subParamSetup = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[13]));
            this.subCharts = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[14]));
            this.Line = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[15]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[16]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[17]));
            this.PageBreak5 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[18]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[19]));
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[1]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[2]));
            this.txtPageNumFrom = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[3]));
            this.txtPageNumTo = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[4]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[5]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[6]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[7]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[8]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[9]));
            this.txtBatteryName = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[10]));
            this.txtStringName = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[11]));
            this.txtStartupDate = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[12]));
            // The PageStart and Detail.Format handlers are empty; ReportStart fills the footer
            // cache that PageFooter.Format reads.
            this.PageStart += new System.EventHandler(this.rptCommissioning_PageStart);
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
            this.ReportStart += new System.EventHandler(this.rptCommissioning_ReportStart);
            this.PageFooter.Format += new System.EventHandler(this.PageFooter_Format);
            this.ReportEnd += new System.EventHandler(this.rptCommissioning_ReportEnd);
        }
	}
}
