/*
 * Defines a report whose layout comes entirely from an embedded .rpx resource. The constructor
 * loads that layout, and InitializeReport binds the 19 controls of its only Detail section, 10
 * labels and 9 text boxes, to fields by position. No data source, query, page setting or event
 * handler is set in this class.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	public class rptCommissioningStringInfo : ActiveReport
	{
        private Detail Detail;
        private Label Label30;
        private Label Label31;
        private Label Label32;
        private Label Label33;
        private Label Label34;
        private Label Label35;
        private Label Label36;
        private Label Label37;
        private TextBox TextBox27;
        private TextBox TextBox28;
        private TextBox TextBox29;
        private TextBox TextBox30;
        private TextBox TextBox31;
        private TextBox TextBox32;
        private TextBox TextBox33;
        private Label Label38;
        private TextBox TextBox34;
        private Label Label;
        private TextBox TextBox;

		/// <summary>
		/// Only loads the layout; unlike the other reports here, it sets no page orientation.
		/// </summary>
		public rptCommissioningStringInfo()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code

        /// <summary>
        /// Each index must match the control's position in the Detail section of the .rpx resource;
        /// a mismatch makes the cast to Label or TextBox throw, or binds a field to the wrong
        /// control.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningStringInfo.rpx");
            this.Detail = ((Detail)(this.Sections["Detail"]));
            this.Label30 = ((Label)(this.Detail.Controls[0]));
            this.Label31 = ((Label)(this.Detail.Controls[1]));
            this.Label32 = ((Label)(this.Detail.Controls[2]));
            this.Label33 = ((Label)(this.Detail.Controls[3]));
            this.Label34 = ((Label)(this.Detail.Controls[4]));
            this.Label35 = ((Label)(this.Detail.Controls[5]));
            this.Label36 = ((Label)(this.Detail.Controls[6]));
            this.Label37 = ((Label)(this.Detail.Controls[7]));
            this.TextBox27 = ((TextBox)(this.Detail.Controls[8]));
            this.TextBox28 = ((TextBox)(this.Detail.Controls[9]));
            this.TextBox29 = ((TextBox)(this.Detail.Controls[10]));
            this.TextBox30 = ((TextBox)(this.Detail.Controls[11]));
            this.TextBox31 = ((TextBox)(this.Detail.Controls[12]));
            this.TextBox32 = ((TextBox)(this.Detail.Controls[13]));
            this.TextBox33 = ((TextBox)(this.Detail.Controls[14]));
            this.Label38 = ((Label)(this.Detail.Controls[15]));
            this.TextBox34 = ((TextBox)(this.Detail.Controls[16]));
            this.Label = ((Label)(this.Detail.Controls[17]));
            this.TextBox = ((TextBox)(this.Detail.Controls[18]));
        }

		#endregion
	}
}
