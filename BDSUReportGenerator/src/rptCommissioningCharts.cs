/*
 * Builds four cell charts for a commissioning report from an XML data source: voltage, internal
 * resistance, temperature and ICIT resistance. Each chart is shown through its own subreport. The
 * constructor loads four chart makers from one Charts_StringValidation container. When the detail
 * band formats, the XML cell elements are read into four point lists and each list is fed to its
 * chart maker. Each maker's image is then placed in a new single-chart report assigned to a
 * subreport control. At ReportEnd the subreports, the chart makers and the container are released.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.DataSources;

#endregion

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptCommissioningCharts.
	/// </summary>
	public class rptCommissioningCharts : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// Groups the parsed points by reading type, where each point's x is the cell number and
        /// its y is the reading.
        /// </summary>
        private class CCellReadings
        {
            public List<ChartDataPoint<int, float>>  m_Voltage;
            public List<ChartDataPoint<int, float>> m_InternalResistance;
            public List<ChartDataPoint<int, float>> m_Temperature;
            public List<ChartDataPoint<int, float>>  m_ICITResistance;

            public CCellReadings()
            {
                this.m_Voltage = new List<ChartDataPoint<int, float>>();
                this.m_InternalResistance = new List<ChartDataPoint<int, float>>();
                this.m_Temperature = new List<ChartDataPoint<int, float>>();
                this.m_ICITResistance = new List<ChartDataPoint<int, float>>();
            }
        }

        /// <summary>
        /// Owns the chart makers below and is disposed at ReportEnd, when the maker fields are
        /// cleared too.
        /// </summary>
        private Charts_StringValidation m_chartPictures;
        
        private CellReadingsChartMaker m_cellVoltagePic;
        private CellReadingsChartMaker m_cellResistancePic;
        private CellReadingsChartMaker m_cellTemperaturePic;
        private CellReadingsChartMaker m_cellICITResistancePic;

        #region Constructor/Destructor and Windows Form Designer Code
        public rptCommissioningCharts()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
            this.m_chartPictures = new Charts_StringValidation();

            this.m_cellVoltagePic = this.m_chartPictures.LoadChartMaker<CellReadingsChartMaker>("CellVoltage");
            this.m_cellResistancePic = this.m_chartPictures.LoadChartMaker<CellReadingsChartMaker>("CellResistance");
            this.m_cellTemperaturePic = this.m_chartPictures.LoadChartMaker<CellReadingsChartMaker>("CellTemperature");
            this.m_cellICITResistancePic = this.m_chartPictures.LoadChartMaker<CellReadingsChartMaker>("CellICITResistance");

            // Only ReportEnd is subscribed here, while Detail.Format is wired in InitializeReport.
            this.ReportEnd += new EventHandler(rptCommissioningCharts_ReportEnd);
        }
        #endregion

        #region Event Handlers

        private void rptCommissioningCharts_ReportStart(object sender, EventArgs eArgs)
		{
                    
		}

        private void rptCommissioningCharts_ReportEnd(object sender, EventArgs e)
        {
            try
            {
                // Subreports are freed first, while their reports are still assigned, and then the
                // makers and the container follow. Any failure is traced and swallowed so it
                // doesn't leave the report's end event.
                FreeUpReportResource(this.subVoltage.Report);
                FreeUpReportResource(this.subResistance.Report);
                FreeUpReportResource(this.subTemperature.Report);
                FreeUpReportResource(this.subICITResistance.Report);

                this.m_cellVoltagePic = null;
                this.m_cellResistancePic = null;
                this.m_cellTemperaturePic = null;
                this.m_cellICITResistancePic = null;

                this.m_chartPictures.Dispose();
                this.m_chartPictures = null;
            }
            catch (Exception _fex)
            {
                Trace.WriteLine("Error cleaning up report resources");
                Trace.WriteLine(_fex.ToString());
            }
        }
        #endregion
        private CCellReadings LoadDataPoints()
        {
            // Selects every cell element under cellSummary in the bam document, starting anywhere
            // below the root.
            const string xPath = @"//bam/cellSummary/cell";
            CCellReadings dataPoints = new CCellReadings();
            XMLDataSource dataSrc = (XMLDataSource)this.DataSource;
            if (null == dataSrc)
            {
                // With no data source set, the empty lists are returned and the charts get no
                // points.
                return dataPoints;
            }
            
            // Only the first node of the source's NodeList is searched.
            XmlNodeList ndList = dataSrc.NodeList[0].SelectNodes(xPath);
            if (null == ndList)
            {
                return dataPoints;
            }
            for (int i = 0; i < ndList.Count; i++)
            {
                XPathNavigator xpn = ndList[i].CreateNavigator();
                string attr = xpn.GetAttribute("num", "");
                // GetAttribute returns an empty string when num is absent, so cells without a
                // number are skipped.
                if (attr.Length < 1)
                {
                    continue;
                }
                int x = 0;
                // A num that doesn't parse leaves x at 0, so such a cell plots as cell 0.
                int.TryParse(attr, out x);
                XPathNodeIterator iter = xpn.SelectChildren(XPathNodeType.Element);
                if (null == iter)
                {
                    continue;
                }
                while (iter.MoveNext())
                {
                    if (null == iter.Current)
                    {
                        continue;
                    }
                    Debug.WriteLine(iter.Current.Name + ": " + iter.Current.Value);
                    string attrName = iter.Current.Name;
                    string attrVal = iter.Current.Value;
                    float y = 0;
                    // The same rule holds for readings, where a value that isn't a float becomes
                    // 0. For example, a cell with num="3", voltage 2.15 and temperature 25 adds
                    // (3, 2.15) to the voltage list and (3, 25) to the temperature list.
                    float.TryParse(attrVal, out y);
                    ChartDataPoint<int, float> p = new ChartDataPoint<int, float>();
                    p.m_x = x;
                    p.m_y = y;
                    // Element names are matched exactly and case-sensitively, and any other child
                    // element is dropped. The ICIT list is filled from elements named
                    // ITICResistance.
                    if (attrName.Equals("voltage"))
                    {
                        dataPoints.m_Voltage.Add(p);
                    }
                    else if (attrName.Equals("internalResistance"))
                    {
                        dataPoints.m_InternalResistance.Add(p);
                    }
                    else if (attrName.Equals("temperature"))
                    {
                        dataPoints.m_Temperature.Add(p);
                    }
                    else if (attrName.Equals("ITICResistance"))
                    {
                        dataPoints.m_ICITResistance.Add(p);
                    }
                }
            }
            return dataPoints;            
        }

        private void AddDataPoints(List<ChartDataPoint<int, float>> dataPoints, ChartMakerBase ctrlChart)
        {
            foreach(ChartDataPoint<int, float> p in dataPoints)
            {
                // Every point is added with an empty series name.
                ctrlChart.AddChartDataPoint("", p.m_x, p.m_y);
            }
        }

        private void Detail_Format(object sender, EventArgs eArgs)
        {
            // Points must reach the makers before GetImage is called below so that the images
            // include them.
            CCellReadings dataPoints = LoadDataPoints();

            AddDataPoints(dataPoints.m_Voltage, this.m_cellVoltagePic);
            AddDataPoints(dataPoints.m_InternalResistance, this.m_cellResistancePic);
            AddDataPoints(dataPoints.m_Temperature, this.m_cellTemperaturePic);
            AddDataPoints(dataPoints.m_ICITResistance, this.m_cellICITResistancePic);
            
            // New chart reports are created on each format pass and replace whatever the subreport
            // controls held.
            rptCommissioningChartVoltage rptVoltage         = new rptCommissioningChartVoltage();
            rptCommissioningChartResistance rptResistance   = new rptCommissioningChartResistance();
            rptCommissioningChartTemperature rptTemperature = new rptCommissioningChartTemperature();
            rptCommissioningChartICITResistance rptICITResistance = new rptCommissioningChartICITResistance();

            rptVoltage.picChart.Image = this.m_cellVoltagePic.GetImage();
            this.subVoltage.Report = rptVoltage;

            rptResistance.picChart.Image = this.m_cellResistancePic.GetImage();
            this.subResistance.Report = rptResistance;

            rptTemperature.picChart.Image = this.m_cellTemperaturePic.GetImage();
            this.subTemperature.Report = rptTemperature;

            rptICITResistance.picChart.Image = this.m_cellICITResistancePic.GetImage();
            this.subICITResistance.Report = rptICITResistance;
        }

        private void FreeUpReportResource(ActiveReport rpt)
        {
            if (null != rpt)
            {
                // The rendered document is disposed before the report itself, and a null report is
                // skipped.
                rpt.Document.Dispose();
                rpt.Dispose();
                rpt = null;
            }
        }
        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.SubReport subVoltage;
        private DataDynamics.ActiveReports.SubReport subResistance;
        private DataDynamics.ActiveReports.SubReport subTemperature;
        private DataDynamics.ActiveReports.SubReport subICITResistance;
        private DataDynamics.ActiveReports.PageBreak PageBreak;
        private DataDynamics.ActiveReports.PageBreak PageBreak1;
        private DataDynamics.ActiveReports.PageBreak PageBreak2;
        private DataDynamics.ActiveReports.PageBreak PageBreak3;
        public void InitializeReport()
		{
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningCharts.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            // Four subreports sit at indices 0 to 3 and four page breaks at 4 to 7, and the layout
            // must keep this order.
            this.subVoltage = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
            this.subResistance = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[1]));
            this.subTemperature = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[2]));
            this.subICITResistance = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[3]));
            this.PageBreak = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[4]));
            this.PageBreak1 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[5]));
            this.PageBreak2 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[6]));
            this.PageBreak3 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[7]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }

        #endregion
	}
}
