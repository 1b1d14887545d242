/*
 * Produces a discharge summary for one string: a chart image and a detail subreport. The
 * constructor reads that string's discharge interval rows, ordered by DischargeIndex, into a
 * DataSet through a JetOleDb adapter and binds the Dundas chart to it before the layout is loaded.
 * On each detail pass Format attaches a new detail subreport and BeforePrint places the chart
 * maker's current image in the picture control. ReportEnd disposes that image.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using JetOleDb;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using Dundas.Charting.WinControl;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for ReportsSummaryDischarge.
	/// </summary>
	public class ReportsSummaryDischarge : ActiveReport
	{
		private int String_ID;
		/// <summary>
		/// Chart holder created in the constructor; it supplies both the chart maker and the
		/// data-bound chart.
		/// </summary>
		private Charts_DischargeSummary DischargeIntervalGraph; 
		/// <summary>
		/// Source of the image printed in picChart.
		/// </summary>
		private CellReadingsChartMaker m_GraphPic;

		private OleDbDataAdapter adp;
		private OleDbCommand SelectCommand;
		private OleDbConnection GraphConnection;
		private DataSet ds;
		/// <summary>
		/// Chart whose DataSource is the DataSet filled in the constructor.
		/// </summary>
		private Chart ReportGraph;

        private Detail Detail;
        private Shape Shape;
        private DataDynamics.ActiveReports.Label LabelStatus;
        private Picture picChart;
		private SubReport SRDetail;


		public ReportsSummaryDischarge(int StrID)
		{
			String_ID=StrID;
			DischargeIntervalGraph= new Charts_DischargeSummary(); 
			// The chart maker is loaded under the key DischargeSummary.
			m_GraphPic =DischargeIntervalGraph.LoadChartMaker<CellReadingsChartMaker>("DischargeSummary");
			ReportGraph=DischargeIntervalGraph.GetDischargeSummary();
			ds = new DataSet();
			adp = new OleDbDataAdapter();
			SelectCommand = new JetOleDb.OleDbCommand();
			adp.SelectCommand =SelectCommand;
			GraphConnection = new JetOleDb.OleDbConnection(ReportForm.ReportConnectString());
			
			adp.SelectCommand.Connection = GraphConnection;
			adp.SelectCommand.CommandText = "SELECT     Reports_DischargeInterval.* FROM Reports_DischargeInterval" +
				" WHERE StringID = " + String_ID.ToString()+ " order by DischargeIndex";
			
			// DataSource is set before Fill and DataBind runs after it, so the chart binds to the
			// filled rows; Fill runs inside the constructor, so a database error surfaces at
			// construction.
			ReportGraph.DataSource =ds;
			adp.Fill(ds); // Fill the DataSet
			ReportGraph.DataBind(); // Bind the chart

			// The layout is loaded only after the data work, so the control fields are null until
			// this point.
			InitializeReport();
		}


		private void Detail_BeforePrint(object sender, System.EventArgs eArgs)
		{
			// Invalidate marks the chart for redraw before its image is taken for the page.
			ReportGraph.Invalidate();
			picChart.Image = (Image)m_GraphPic.GetImage();
		}


		private void Detail_Format(object sender, System.EventArgs eArgs)
		{
			// Each Format call attaches a new detail subreport for the same string.
			SRDetail.Report = new Reports_DischargeSummaryDetail(String_ID);
		}

		private void ReportsSummaryDischarge_ReportEnd(object sender, System.EventArgs eArgs)
		{
			// Disposing releases the image's GDI+ resources; setting null keeps a second ReportEnd
			// from disposing it again.
			if(picChart.Image != null)
			{
				picChart.Image.Dispose();
				picChart.Image = null;
			}
		}

		#region ActiveReports Designer generated code



        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.ReportsSummaryDischarge.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.Shape = ((DataDynamics.ActiveReports.Shape)(this.Detail.Controls[0]));
            this.LabelStatus = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.picChart = ((DataDynamics.ActiveReports.Picture)(this.Detail.Controls[2]));
            this.SRDetail = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[3]));
            this.Detail.BeforePrint += new System.EventHandler(this.Detail_BeforePrint);
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
            this.ReportEnd += new System.EventHandler(this.ReportsSummaryDischarge_ReportEnd);
        }


		#endregion
	}
}
