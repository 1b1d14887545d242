/*
 * Builds a report from an XML string whose records are the batteryString nodes, and hangs a set of
 * sub-reports off its detail band. LoadReportData parses the XML into an XMLDataSource and makes
 * it the report's data source. It then calls CreateReport, which gives each sub-report its own
 * XMLDataSource holding a node list taken by field name from the main source. When the report
 * runs, ReportStart sets the logos and company text and copies three startup values into fields
 * that PageFooter_Format writes onto every page. ReportEnd disposes the sub-reports.
 * LoadReportData therefore has to be called before the report is run.
 */
using System;
using System.Diagnostics;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.DataSources;

using System.Xml;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptCommissioning.
	/// </summary>
	public partial class rptPM : ActiveReport
	{
		/// <summary>
		/// These are the footer values filled by SaveStartupDetailsFooter. Each stays empty when
		/// there is no data source or the matching field comes back null.
		/// </summary>
		private string m_batteryName = string.Empty;
		private string m_stringName = string.Empty;
		private string m_startupDate = string.Empty;

		//Set the report datasource to an XMLDataSource after 
		//loading the xml data 
		public bool LoadReportData(string xmlData)
		{
            // Becomes false only if parsing, setting the pattern or assigning the source throws.
            // CreateReport catches its own exceptions, so failures there still return true.
            bool bRtn = true;
			try
			{
				XMLDataSource dataSource = new XMLDataSource();
				// Malformed XML throws here, which skips CreateReport and makes the method return
				// false.
				dataSource.LoadXML(xmlData);
                
				//Move node pointer to the first batteryString node 
                //in the xml data

				dataSource.RecordsetPattern = "//batteryString";
				
				//Set the datasource to the XMLDataSource
				this.DataSource = dataSource;
				
				//All the data is loaded, create the report
                CreateReport();

            }
			catch(Exception ex)
			{
			    // Errors go to Trace output only, and callers learn of the failure from the return
			    // value.
			    bRtn = false;
                Trace.WriteLine("Can't load report xml data");
				Trace.WriteLine(ex.Message);
			}

            return bRtn;
		}

		private void CreateReport()
		{
			try
			{
				XMLDataSource ds = this.DataSource as XMLDataSource;
				
				// Stops without building any sub-report if the main source is not an
				// XMLDataSource.
				if(null == ds) return;
				
				//Startup Details Section
				this.subStartupDetails.Report = new rptCommissioningStartupDetails();
				XMLDataSource ds_sub1 = new XMLDataSource();
				// Field with true is cast to an XmlNodeList taken from the main source by name. A
				// throw in any section other than SAM ends CreateReport, so every sub-report after
				// it is left unset.
				ds_sub1.NodeList = (System.Xml.XmlNodeList) ds.Field("startupDetails",true);
				this.subStartupDetails.Report.DataSource = ds_sub1;

				//Customer Info Section
				this.subCustomerInfo.Report = new rptCommissioningCustomerInfo();
				XMLDataSource ds_sub2 = new XMLDataSource();
				ds_sub2.NodeList = (System.Xml.XmlNodeList) ds.Field("customerInfo",true);
				this.subCustomerInfo.Report.DataSource = ds_sub2;

				//Location Info Section
				this.subLocationInfo.Report = new rptCommissioningLocationInfo();
				XMLDataSource ds_sub3 = new XMLDataSource();
				ds_sub3.NodeList = (System.Xml.XmlNodeList) ds.Field("locationInfo",true);
				this.subLocationInfo.Report.DataSource = ds_sub3;

				//String Info Section
				this.subStringInfo.Report = new rptCommissioningStringInfo();
				XMLDataSource ds_sub4 = new XMLDataSource();
				ds_sub4.NodeList = (System.Xml.XmlNodeList) ds.Field("stringInfo",true);
				this.subStringInfo.Report.DataSource = ds_sub4;

				//Optional Parameters Section
				this.subOptionalParameters.Report = new rptCommissioningOptionalParameters();
				XMLDataSource ds_sub5 = new XMLDataSource();
				ds_sub5.NodeList = (System.Xml.XmlNodeList) ds.Field("optionalMeasuredParameters",true);
				this.subOptionalParameters.Report.DataSource = ds_sub5;

				//Startup Agent Section
				this.subStartupAgent.Report = new rptCommissioningStartupAgent();
				XMLDataSource ds_sub6 = new XMLDataSource();
				ds_sub6.NodeList = (System.Xml.XmlNodeList) ds.Field("startupAgent",true);
				this.subStartupAgent.Report.DataSource = ds_sub6;

				//PM checklist section
				this.subPMChecklist.Report = new rptPMChecklist();
				XMLDataSource ds_sub8a = new XMLDataSource();
				ds_sub8a.NodeList = (System.Xml.XmlNodeList) ds.Field("PMCheckList", true);
				this.subPMChecklist.Report.DataSource = ds_sub8a;

				//PM memo section
				this.SubPMMemo.Report = new rptPMMemo();
				XMLDataSource ds_sub8b = new XMLDataSource();
				ds_sub8b.NodeList = (System.Xml.XmlNodeList) ds.Field("pmMemo", true);
				this.SubPMMemo.Report.DataSource = ds_sub8b;
                
				//Linker Summary Section
				this.subLinkerSummary.Report = new rptCommissioningLinker();
				XMLDataSource ds_sub10 = new XMLDataSource();
				ds_sub10.NodeList = (System.Xml.XmlNodeList) ds.Field("linker",true);
				this.subLinkerSummary.Report.DataSource = ds_sub10;

				//SAM Summary Section
				Debug.WriteLine("BDSUReportGenerator: before rptCommissioningSAM");
                // Failures while building the SAM section are only logged, so the BAM, chart and
                // parameter-setup sections are still built.
                try
                {
                    this.subSAMSummary.Report = new rptCommissioningSAM();
					
                    XMLDataSource ds_sub11 = new XMLDataSource();
                    ds_sub11.NodeList = (System.Xml.XmlNodeList) ds.Field("sam", true);
                    this.subSAMSummary.Report.DataSource = ds_sub11;
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("BDSUReportGenerator: ERROR! rptCommissioningSAM threw Exception " + ex.Message);
                    if (null != ex.InnerException)
                    {
                        Debug.WriteLine("BDSUReportGenerator: inner Exception = " + ex.InnerException.Message);
                    }
                }
                Debug.WriteLine("BDSUReportGenerator: after rptCommissioningSAM");

				//The BAM will process a single bam node
				XMLDataSource bamDataSource = new XMLDataSource();

				// Unlike the other sections, the BAM source reloads the whole document's XML
				// rather than using a node list, so the //bam pattern below matches bam nodes
				// anywhere in the document.
				bamDataSource.LoadXML(ds.Document.InnerXml);
                
				//Move node pointer to the first bam node in the xml data
				bamDataSource.RecordsetPattern = "//bam";

				//Create a single BAM for the details Sections
				this.subBAMSummary.Report = new rptCommissioningBAM();
				this.subBAMSummary.Report.DataSource = bamDataSource;
				
				//Charts will contain a collection of BAM values
				this.subCharts.Report = new rptCommissioningCharts();
				XMLDataSource ds_sub12 = new XMLDataSource();
				// The chart section gets the bams node list, while the BAM section above is driven
				// record by record from the individual bam nodes.
				ds_sub12.NodeList = (System.Xml.XmlNodeList) ds.Field("bams", true);
				this.subCharts.Report.DataSource = ds_sub12;

				//Parameter Setup Section
				this.subParamSetup.Report = new rptCommissioningParamSetup();
				XMLDataSource ds_sub13 = new XMLDataSource();
				ds_sub13.NodeList = (System.Xml.XmlNodeList) ds.Field("parameterSetup",true);
				this.subParamSetup.Report.DataSource = ds_sub13;


			}
			catch(Exception ex)
			{
				Trace.WriteLine("Error initializing report detail");
				Trace.WriteLine(ex.ToString());
			}
		}

        #region Event Handlers

        /// <summary>
        /// Sets both logos from project resources, fills the company label and stores the startup
        /// footer values. Any exception here is only traced, and the report still runs.
        /// </summary>
        private void rptCommissioning_ReportStart(object sender, EventArgs eArgs)
        {
            try
            {
                this.picLogo.Image = global::BDSUReportGenerator.Properties.Resources.companyLogo;
                this.picLogoPageHeader.Image = global::BDSUReportGenerator.Properties.Resources.companyLogoAlteRiaSmallTransparentBlack;
                // The label text is several lines joined with Environment.NewLine.
                this.lblCompanyInfo.Text = "100 Sample Street" + System.Environment.NewLine + "Sampletown, ST 00000 " + System.Environment.NewLine + "Main line: 555-0100" + System.Environment.NewLine + "Fax line: 555-0101" + System.Environment.NewLine + "Please visit www.company.example ";
            
                if (null != base.DataSource)
                {
                    XMLDataSource startupDetailSource = new XMLDataSource();
                    // Reads a separate startupDetails node list here, independent of the one
                    // CreateReport gave the startup details sub-report.
                    startupDetailSource.NodeList = (System.Xml.XmlNodeList) ((XMLDataSource)base.DataSource).Field("startupDetails", true);
                    this.SaveStartupDetailsFooter(startupDetailSource);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error initializing report detail");
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// One try covers every call, so an exception while freeing one sub-report leaves the ones
        /// after it undisposed.
        /// </summary>
        private void rptCommissioning_ReportEnd(object sender, EventArgs e)
        {
            try
            {
                FreeUpReportResource(this.subStartupDetails.Report);
                FreeUpReportResource(this.subCustomerInfo.Report);
                FreeUpReportResource(this.subLocationInfo.Report);
                FreeUpReportResource(this.subStringInfo.Report);
                FreeUpReportResource(this.subOptionalParameters.Report);
                FreeUpReportResource(this.subStartupAgent.Report);
                FreeUpReportResource(this.subPMChecklist.Report);
                FreeUpReportResource(this.subLinkerSummary.Report);
                FreeUpReportResource(this.subSAMSummary.Report);
                FreeUpReportResource(this.subBAMSummary.Report);
                FreeUpReportResource(this.subCharts.Report);
                FreeUpReportResource(this.subParamSetup.Report);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error cleaning up report resources");
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Disposes the report's document before the report itself. A null report, such as a slot
        /// CreateReport never filled, is skipped.
        /// </summary>
        private void FreeUpReportResource(ActiveReport rpt)
        {
            if (null != rpt)
            {
                rpt.Document.Dispose();
                rpt.Dispose();
                rpt = null;
            }
        }
        
        private void rptCommissioning_PageStart(object sender, EventArgs eArgs)
		{
		}
   
		/// <summary>
		/// Each of the three values is replaced only when its field is non-null, converted with
		/// ToString. Otherwise the earlier value, empty by default, is kept.
		/// </summary>
		private void SaveStartupDetailsFooter(XMLDataSource ds)
		{
			object value = ds.Field("batteryName", false);
            if (null != value)
            {
                m_batteryName = value.ToString();
            }
			value = ds.Field("stringName", false);
            if (null != value)
            {
                m_stringName = value.ToString();
            }
			value = ds.Field("startupDate", false);
            if (null != value)
            {
                m_startupDate = value.ToString();
            }
        }

		#endregion Event Handlers

        #region PageEvent Handlers
		
		private void Detail_Format(object sender, EventArgs eArgs)
		{

		}

		/// <summary>
		/// Runs whenever the page footer is formatted, so every page shows the same three values
		/// captured at ReportStart.
		/// </summary>
		private void PageFooter_Format(object sender, EventArgs eArgs)
		{
			//Save the report values from startup details into the page footer
			this.txtBatteryName.Text = m_batteryName;
			this.txtStringName.Text = m_stringName;
			this.txtStartupDate.Text = m_startupDate;
		}

        #endregion PageEvent Handlers
    }
}
