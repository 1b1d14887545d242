/*
 * Report whose detail section shows a fixed form loaded from an embedded layout, with a nested
 * subreport listing cells. The layout's 69 detail controls are bound to fields by position. Each
 * time the detail section formats, the handler reads the cellSummary/cell nodes from this report's
 * XML data source and wraps them in a new XMLDataSource. It then hands that source to a fresh
 * rptCommissioningBAMCells placed in subBAMCells. The caller must set DataSource to an
 * XMLDataSource before running the report.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.DataSources;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptCommissioningBAM.
	/// </summary>
	public class rptCommissioningBAM : ActiveReport
	{
		/// <summary>
		/// Layout and event wiring happen in InitializeReport; no data source is set here, so the
		/// caller supplies it before the report runs.
		/// </summary>
		public rptCommissioningBAM()
		{
			InitializeReport();
		}

        /// <summary>
        /// Runs for each detail record. The cast requires this report's DataSource to be an
        /// XMLDataSource; any other type throws InvalidCastException here. Field with true returns
        /// every matching node as an XmlNodeList, and that list becomes the subreport's rows.
        /// </summary>
        private void Detail_Format(object sender, EventArgs eArgs)
        {
            XMLDataSource dataSource = new XMLDataSource();
            dataSource.NodeList = (XmlNodeList)((XMLDataSource)this.DataSource).Field("cellSummary/cell", true);

            // A new subreport instance is created each time rather than reused, so no rows or
            // state carry over from the previous detail record.
            this.subBAMCells.Report = new rptCommissioningBAMCells();
            this.subBAMCells.Report.DataSource = dataSource;
        }

		#region ActiveReports Designer generated code
		/// <summary>
		/// The fields below mirror the layout's Detail controls in index order, not suffix order.
		/// For example, TextBox9 is control 34 while TextBox8 is control 44, so go by the
		/// InitializeReport line when tracing a field.
		/// </summary>
		private DataDynamics.ActiveReports.Detail Detail = null;
		private DataDynamics.ActiveReports.Shape Shape9 = null;
		private DataDynamics.ActiveReports.Shape Shape5 = null;
		private DataDynamics.ActiveReports.Shape Shape3 = null;
		private DataDynamics.ActiveReports.Shape Shape2 = null;
		private DataDynamics.ActiveReports.Shape Shape = null;
		private DataDynamics.ActiveReports.Label Label = null;
		private DataDynamics.ActiveReports.Label Label1 = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		private DataDynamics.ActiveReports.Label Label3 = null;
		private DataDynamics.ActiveReports.Label Label4 = null;
		private DataDynamics.ActiveReports.TextBox TextBox = null;
		private DataDynamics.ActiveReports.TextBox TextBox1 = null;
		private DataDynamics.ActiveReports.TextBox TextBox2 = null;
		private DataDynamics.ActiveReports.TextBox TextBox3 = null;
		private DataDynamics.ActiveReports.TextBox TextBox4 = null;
		private DataDynamics.ActiveReports.Line Line = null;
		private DataDynamics.ActiveReports.Line Line2 = null;
		private DataDynamics.ActiveReports.Shape Shape1 = null;
		private DataDynamics.ActiveReports.Label Label5 = null;
		private DataDynamics.ActiveReports.Label Label6 = null;
		private DataDynamics.ActiveReports.TextBox TextBox5 = null;
		private DataDynamics.ActiveReports.Label Label7 = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		private DataDynamics.ActiveReports.Shape Shape4 = null;
		private DataDynamics.ActiveReports.Label Label8 = null;
		private DataDynamics.ActiveReports.Line Line1 = null;
		private DataDynamics.ActiveReports.Line Line5 = null;
		private DataDynamics.ActiveReports.Label Label9 = null;
		private DataDynamics.ActiveReports.Label Label10 = null;
		private DataDynamics.ActiveReports.Label Label11 = null;
		private DataDynamics.ActiveReports.Label Label12 = null;
		private DataDynamics.ActiveReports.TextBox TextBox6 = null;
		private DataDynamics.ActiveReports.TextBox TextBox7 = null;
		private DataDynamics.ActiveReports.TextBox TextBox9 = null;
		private DataDynamics.ActiveReports.TextBox TextBox10 = null;
		private DataDynamics.ActiveReports.Label Label14 = null;
		private DataDynamics.ActiveReports.TextBox TextBox11 = null;
		private DataDynamics.ActiveReports.Label Label15 = null;
		private DataDynamics.ActiveReports.Line Line7 = null;
		private DataDynamics.ActiveReports.TextBox TextBox12 = null;
		/// <summary>
		/// Internal, unlike the other controls, so other classes in this assembly can reach the
		/// subreport; Detail_Format replaces its Report each time the section formats.
		/// </summary>
		internal DataDynamics.ActiveReports.SubReport subBAMCells = null;
		/// <summary>
		/// Bound from index 42, right after the subreport. Where the page breaks depends on where
		/// the layout file places this control, not on this field.
		/// </summary>
		private DataDynamics.ActiveReports.PageBreak PageBreak = null;
		private DataDynamics.ActiveReports.Label Label13 = null;
		private DataDynamics.ActiveReports.TextBox TextBox8 = null;
		private DataDynamics.ActiveReports.Shape Shape6 = null;
		private DataDynamics.ActiveReports.Label Label16 = null;
		private DataDynamics.ActiveReports.Line Line6 = null;
		private DataDynamics.ActiveReports.Shape Shape7 = null;
		private DataDynamics.ActiveReports.Line Line8 = null;
		private DataDynamics.ActiveReports.Line Line10 = null;
		private DataDynamics.ActiveReports.Label Label17 = null;
		private DataDynamics.ActiveReports.Label Label18 = null;
		private DataDynamics.ActiveReports.Label Label19 = null;
		private DataDynamics.ActiveReports.Label Label20 = null;
		private DataDynamics.ActiveReports.Label Label21 = null;
		private DataDynamics.ActiveReports.Label Label22 = null;
		private DataDynamics.ActiveReports.Label Label23 = null;
		private DataDynamics.ActiveReports.Line Line11 = null;
		private DataDynamics.ActiveReports.TextBox TextBox13 = null;
		private DataDynamics.ActiveReports.TextBox TextBox14 = null;
		private DataDynamics.ActiveReports.TextBox TextBox15 = null;
		private DataDynamics.ActiveReports.TextBox TextBox16 = null;
		private DataDynamics.ActiveReports.TextBox TextBox17 = null;
		private DataDynamics.ActiveReports.TextBox TextBox18 = null;
		private DataDynamics.ActiveReports.TextBox TextBox19 = null;
		private DataDynamics.ActiveReports.Shape Shape8 = null;
		private DataDynamics.ActiveReports.Label Label24 = null;
		private DataDynamics.ActiveReports.Line Line9 = null;

		/// <summary>
		/// Loads the layout resource named by namespace plus file name, then casts each Detail
		/// control by index. Reordering, adding or removing controls in the layout shifts every
		/// later index, which can throw InvalidCastException or bind a field to another control of
		/// the same type. This list must stay in step with the layout.
		/// </summary>
		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningBAM.rpx");
			this.Detail = (DataDynamics.ActiveReports.Detail)this.Sections["Detail"];
			// Indices run from 0 to 68 without gaps, covering 69 controls.
			this.Shape9 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[0];
			this.Shape5 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[1];
			this.Shape3 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[2];
			this.Shape2 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[3];
			this.Shape = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[4];
			this.Label = (DataDynamics.ActiveReports.Label)this.Detail.Controls[5];
			this.Label1 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[6];
			this.Label2 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[7];
			this.Label3 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[8];
			this.Label4 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[9];
			this.TextBox = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[10];
			this.TextBox1 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[11];
			this.TextBox2 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[12];
			this.TextBox3 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[13];
			this.TextBox4 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[14];
			this.Line = (DataDynamics.ActiveReports.Line)this.Detail.Controls[15];
			this.Line2 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[16];
			this.Shape1 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[17];
			this.Label5 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[18];
			this.Label6 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[19];
			this.TextBox5 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[20];
			this.Label7 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[21];
			this.Line3 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[22];
			this.Line4 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[23];
			this.Shape4 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[24];
			this.Label8 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[25];
			this.Line1 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[26];
			this.Line5 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[27];
			this.Label9 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[28];
			this.Label10 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[29];
			this.Label11 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[30];
			this.Label12 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[31];
			this.TextBox6 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[32];
			this.TextBox7 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[33];
			this.TextBox9 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[34];
			this.TextBox10 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[35];
			this.Label14 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[36];
			this.TextBox11 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[37];
			this.Label15 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[38];
			this.Line7 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[39];
			this.TextBox12 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[40];
			// Index 41 must be the SubReport control, because Detail_Format sets its Report and
			// data source.
			this.subBAMCells = (DataDynamics.ActiveReports.SubReport)this.Detail.Controls[41];
			this.PageBreak = (DataDynamics.ActiveReports.PageBreak)this.Detail.Controls[42];
			this.Label13 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[43];
			this.TextBox8 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[44];
			this.Shape6 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[45];
			this.Label16 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[46];
			this.Line6 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[47];
			this.Shape7 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[48];
			this.Line8 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[49];
			this.Line10 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[50];
			this.Label17 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[51];
			this.Label18 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[52];
			this.Label19 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[53];
			this.Label20 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[54];
			this.Label21 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[55];
			this.Label22 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[56];
			this.Label23 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[57];
			this.Line11 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[58];
			this.TextBox13 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[59];
			this.TextBox14 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[60];
			this.TextBox15 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[61];
			this.TextBox16 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[62];
			this.TextBox17 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[63];
			this.TextBox18 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[64];
			this.TextBox19 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[65];
			this.Shape8 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[66];
			this.Label24 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[67];
			this.Line9 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[68];
			// Hooked after every field is bound, so subBAMCells is set by the time Detail_Format
			// runs.
			this.Detail.Format += new System.EventHandler(this.Detail_Format);
		}
		#endregion
    }
}
