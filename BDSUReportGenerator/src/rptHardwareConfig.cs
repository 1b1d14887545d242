/*
 * Hardware configuration report whose layout, data source and controls all come from an embedded
 * layout file. The constructor only loads that layout. The layout's data source is exposed through
 * the public ds field, and the subreport control through the internal rptBAMs field, so other code
 * can reach them before the report runs.
 */
namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptHardwareConfig.
	/// </summary>
    public class rptHardwareConfig : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// InitializeReport sets this to the layout's own data source, so it is only meaningful
        /// after construction. The explicit cast throws if the layout defines a different kind of
        /// data source.
        /// </summary>
        public DataDynamics.ActiveReports.DataSources.XMLDataSource ds; 

        public rptHardwareConfig()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Label Label;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Picture Picture;
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.TextBox txtBatteryName;
        private DataDynamics.ActiveReports.TextBox TextBox;
        private DataDynamics.ActiveReports.TextBox TextBox1;
        private DataDynamics.ActiveReports.TextBox TextBox2;
        private DataDynamics.ActiveReports.TextBox TextBox3;
        private DataDynamics.ActiveReports.TextBox TextBox4;
        private DataDynamics.ActiveReports.Label Label2;
        private DataDynamics.ActiveReports.Label Label3;
        private DataDynamics.ActiveReports.Label Label4;
        private DataDynamics.ActiveReports.Label Label5;
        private DataDynamics.ActiveReports.Label Label6;
        /// <summary>
        /// Internal, so code elsewhere in this assembly can reach the subreport placed in the
        /// Detail section.
        /// </summary>
        internal DataDynamics.ActiveReports.SubReport rptBAMs;
        private DataDynamics.ActiveReports.Label LabelBattery;
        private DataDynamics.ActiveReports.Label Label1;
        private DataDynamics.ActiveReports.TextBox txtStringName;
        private DataDynamics.ActiveReports.PageFooter PageFooter;

        /// <summary>
        /// Finds every control by its position in its section, so the indexes must follow the
        /// control order in the layout file. Reordering the layout makes these casts throw or pick
        /// up the wrong control.
        /// </summary>
        public void InitializeReport() {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptHardwareConfig.rpx");
            this.ds = ((DataDynamics.ActiveReports.DataSources.XMLDataSource)(this.DataSource));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.Picture = ((DataDynamics.ActiveReports.Picture)(this.PageHeader.Controls[2]));
            this.txtBatteryName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.TextBox3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.TextBox4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.rptBAMs = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[11]));
            this.LabelBattery = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[13]));
            this.txtStringName = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
        }

		#endregion

    }
}
