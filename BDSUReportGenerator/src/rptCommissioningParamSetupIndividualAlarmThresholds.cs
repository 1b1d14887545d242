/*
 * Defines a report layout for individual alarm thresholds whose sections and controls are loaded
 * from an embedded .rpx resource, with no formatting logic in code. The group header carries ten
 * labels, the detail section nine text boxes repeated per record, and there is a group footer. The
 * fields only point at controls created by the layout.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptCommissioningParamSetupIndividualAlarmThresholds.
	/// </summary>
	public class rptCommissioningParamSetupIndividualAlarmThresholds : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Construction loads the layout at once, so the section and control fields are set when
		/// the constructor returns.
		/// </summary>
		public rptCommissioningParamSetupIndividualAlarmThresholds()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

        #region ActiveReports Designer generated code

        private GroupHeader GroupHeader1;
        /// <summary>
        /// Header captions, bound to header Controls 0 to 9 in that order.
        /// </summary>
        private DataDynamics.ActiveReports.Label Label;
        private DataDynamics.ActiveReports.Label Label1;
        private DataDynamics.ActiveReports.Label Label2;
        private DataDynamics.ActiveReports.Label Label3;
        private DataDynamics.ActiveReports.Label Label4;
        private DataDynamics.ActiveReports.Label Label5;
        private DataDynamics.ActiveReports.Label Label6;
        private DataDynamics.ActiveReports.Label Label7;
        private DataDynamics.ActiveReports.Label Label8;
        private DataDynamics.ActiveReports.Label Label9;
        private Detail Detail;
        /// <summary>
        /// Per-record fields, bound to detail Controls 0 to 8 in that order.
        /// </summary>
        private DataDynamics.ActiveReports.TextBox TextBox;
        private DataDynamics.ActiveReports.TextBox TextBox1;
        private DataDynamics.ActiveReports.TextBox TextBox2;
        private DataDynamics.ActiveReports.TextBox TextBox3;
        private DataDynamics.ActiveReports.TextBox TextBox4;
        private DataDynamics.ActiveReports.TextBox TextBox5;
        private DataDynamics.ActiveReports.TextBox TextBox6;
        private DataDynamics.ActiveReports.TextBox TextBox7;
        private DataDynamics.ActiveReports.TextBox TextBox8;
        private GroupFooter GroupFooter1;
        /// <summary>
        /// LoadLayout must run before the lookups below because the sections and controls exist
        /// only once the layout is loaded.
        /// </summary>
        public void InitializeReport()
		{
			// The resource name follows the namespace-plus-file naming of embedded resources, so
			// renaming or moving the .rpx file needs the same change here.
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningParamSetupIndividualAlarmThresholds.rpx");
            // Sections are found by the names given in the layout, so these strings must match it.
            this.GroupHeader1 = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GroupHeader1"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
            // Controls are taken by position, not name: reordering them in the layout silently
            // points a field at another control of the same type, or throws InvalidCastException
            // when the types differ.
            this.Label = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[0]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[1]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[2]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[3]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[4]));
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[5]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[6]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[7]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[8]));
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[9]));
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.TextBox3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.TextBox4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.TextBox5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.TextBox6 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.TextBox7 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.TextBox8 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
        }

        #endregion
    }
}
