/*
 * Loads a fixed report layout from an embedded .rpx resource and binds the 15 controls of its
 * Detail section to typed fields by position: eight labels, then seven text boxes. The class sets
 * no data source or event handler itself.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports;
namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptCommissioningOptionalParameters.
	/// </summary>
	public class rptCommissioningOptionalParameters : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// Label38 to Label45 are indices 0 to 7 of this section, and TextBox34 to TextBox40 are
        /// indices 8 to 14.
        /// </summary>
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.Label Label38;
        private DataDynamics.ActiveReports.Label Label39;
        private DataDynamics.ActiveReports.Label Label40;
        private DataDynamics.ActiveReports.Label Label41;
        private DataDynamics.ActiveReports.Label Label42;
        private DataDynamics.ActiveReports.Label Label43;
        private DataDynamics.ActiveReports.Label Label44;
        private DataDynamics.ActiveReports.Label Label45;
        private DataDynamics.ActiveReports.TextBox TextBox34;
        private DataDynamics.ActiveReports.TextBox TextBox35;
        private DataDynamics.ActiveReports.TextBox TextBox36;
        private DataDynamics.ActiveReports.TextBox TextBox37;
        private DataDynamics.ActiveReports.TextBox TextBox38;
        private DataDynamics.ActiveReports.TextBox TextBox39;
        private DataDynamics.ActiveReports.TextBox TextBox40;
        /// <summary>
        /// The constructor only loads and binds the layout.
        /// </summary>
        public rptCommissioningOptionalParameters()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

        #region ActiveReports Designer generated code
        /// <summary>
        /// Each index must match the control order in the .rpx. Reordering controls there gives a
        /// field the wrong control or an invalid cast, and a layout with fewer than 15 controls
        /// fails at the last lookups.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningOptionalParameters.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.Label38 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.Label39 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Label40 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.Label41 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.Label42 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.Label43 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.Label44 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.Label45 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.TextBox34 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.TextBox35 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.TextBox36 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
            this.TextBox37 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.TextBox38 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this.TextBox39 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.TextBox40 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
        }
        #endregion
    }
}
