/*
 * Loads a fixed report layout from an embedded .rpx resource and binds the 44 controls of its
 * Detail section to typed fields by position: one shape, plus labels, text boxes and lines. The
 * constructor only calls InitializeReport. The class sets no data source, query or event handler
 * of its own, so any data or text must come from the layout or from the code that runs the report.
 * The fields are assigned only by InitializeReport, in the order the controls are saved in the
 * layout.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports;
namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptCommissioningInstallationValidation.
	/// </summary>
	public class rptCommissioningInstallationValidation : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// Section named Detail in the layout; every other field below is one of its controls,
        /// taken by index.
        /// </summary>
        private DataDynamics.ActiveReports.Detail Detail;
        /// <summary>
        /// Control at index 0; the cast fails at load if the layout's first control is not a shape.
        /// </summary>
        private DataDynamics.ActiveReports.Shape Shape;
        /// <summary>
        /// Label59 to Label68 are indices 1 to 10, in order.
        /// </summary>
        private DataDynamics.ActiveReports.Label Label59;
        private DataDynamics.ActiveReports.Label Label60;
        private DataDynamics.ActiveReports.Label Label61;
        private DataDynamics.ActiveReports.Label Label62;
        private DataDynamics.ActiveReports.Label Label63;
        private DataDynamics.ActiveReports.Label Label64;
        private DataDynamics.ActiveReports.Label Label65;
        private DataDynamics.ActiveReports.Label Label66;
        private DataDynamics.ActiveReports.Label Label67;
        private DataDynamics.ActiveReports.Label Label68;
        /// <summary>
        /// TextBox52 to TextBox60 are indices 11 to 19.
        /// </summary>
        private DataDynamics.ActiveReports.TextBox TextBox52;
        private DataDynamics.ActiveReports.TextBox TextBox53;
        private DataDynamics.ActiveReports.TextBox TextBox54;
        private DataDynamics.ActiveReports.TextBox TextBox55;
        private DataDynamics.ActiveReports.TextBox TextBox56;
        private DataDynamics.ActiveReports.TextBox TextBox57;
        private DataDynamics.ActiveReports.TextBox TextBox58;
        private DataDynamics.ActiveReports.TextBox TextBox59;
        private DataDynamics.ActiveReports.TextBox TextBox60;
        /// <summary>
        /// Line to Line8 are indices 20 to 28.
        /// </summary>
        private DataDynamics.ActiveReports.Line Line;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line3;
        private DataDynamics.ActiveReports.Line Line4;
        private DataDynamics.ActiveReports.Line Line5;
        private DataDynamics.ActiveReports.Line Line6;
        private DataDynamics.ActiveReports.Line Line7;
        private DataDynamics.ActiveReports.Line Line8;
        /// <summary>
        /// Label and TextBox sit at indices 29 and 30, between the numbered groups, so the field
        /// names do not follow the control order.
        /// </summary>
        private DataDynamics.ActiveReports.Label Label;
        private DataDynamics.ActiveReports.TextBox TextBox;
        /// <summary>
        /// Line9 is index 31, and Label1 to Label4 follow at 32 to 35.
        /// </summary>
        private DataDynamics.ActiveReports.Line Line9;
        private DataDynamics.ActiveReports.Label Label1;
        private DataDynamics.ActiveReports.Label Label2;
        private DataDynamics.ActiveReports.Label Label3;
        private DataDynamics.ActiveReports.Label Label4;
        /// <summary>
        /// Line10 to Line13 are indices 36 to 39.
        /// </summary>
        private DataDynamics.ActiveReports.Line Line10;
        private DataDynamics.ActiveReports.Line Line11;
        private DataDynamics.ActiveReports.Line Line12;
        private DataDynamics.ActiveReports.Line Line13;
        /// <summary>
        /// TextBox1 to TextBox4 are the last four controls, at indices 40 to 43; a layout with
        /// fewer than 44 controls fails on these lookups.
        /// </summary>
        private DataDynamics.ActiveReports.TextBox TextBox1;
        private DataDynamics.ActiveReports.TextBox TextBox2;
        private DataDynamics.ActiveReports.TextBox TextBox3;
        private DataDynamics.ActiveReports.TextBox TextBox4;
        /// <summary>
        /// The constructor does nothing beyond loading and binding the layout.
        /// </summary>
        public rptCommissioningInstallationValidation()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

        #region ActiveReports Designer generated code
        /// <summary>
        /// Binds by position rather than by name. Each index must match the control order saved in
        /// the .rpx, and a mismatch gives either the wrong control or an invalid cast.
        /// </summary>
        public void InitializeReport()
        {
            // The resource name is the namespace plus the layout file name, read from the assembly
            // of this type, so renaming either one means updating this string.
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningInstallationValidation.rpx");
            // Looked up by the name Detail, which the layout's section must carry.
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.Shape = ((DataDynamics.ActiveReports.Shape)(this.Detail.Controls[0]));
            this.Label59 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Label60 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.Label61 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.Label62 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.Label63 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.Label64 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.Label65 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.Label66 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.Label67 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.Label68 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.TextBox52 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.TextBox53 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this.TextBox54 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.TextBox55 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
            this.TextBox56 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this.TextBox57 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
            this.TextBox58 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
            this.TextBox59 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
            this.TextBox60 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[19]));
            this.Line = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[20]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[21]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[22]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[23]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[24]));
            this.Line5 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[25]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[26]));
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[27]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[28]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[29]));
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[30]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[31]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[32]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[33]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[34]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[35]));
            this.Line10 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[36]));
            this.Line11 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[37]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[38]));
            this.Line13 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[39]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[40]));
            this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[41]));
            this.TextBox3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[42]));
            // Index 43 is the last control bound; controls added after it in the layout get no
            // field.
            this.TextBox4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[43]));
        }
        #endregion
    }
}
