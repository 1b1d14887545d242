/*
 * Report that shows a fixed form from an embedded layout, with no data handling or event handlers
 * of its own. The constructor loads the layout and binds its 40 Detail controls to fields by
 * position, so the fields exist only for code that needs to reach those controls.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator {
    /// <summary>
    /// Summary description for rptCommissioningSAM.
    /// </summary>
    public class rptCommissioningSAM : ActiveReport {
        /// <summary>
        /// Everything happens in InitializeReport; the caller supplies any data source before
        /// running the report.
        /// </summary>
        public rptCommissioningSAM( ) {
            InitializeReport();
        }

        #region ActiveReports Designer generated code
        /// <summary>
        /// Holds the section looked up by name in InitializeReport. Every control field below comes
        /// from it, so moving a control to another section of the layout would break the indexing.
        /// </summary>
        private DataDynamics.ActiveReports.Detail Detail = null;
        /// <summary>
        /// Fields are declared in the same order as their indices 0 to 39 in InitializeReport. The
        /// numeric suffixes do not match the indices; for example, Shape5 is control 0 and Label is
        /// control 4.
        /// </summary>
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
        private DataDynamics.ActiveReports.Line Line6 = null;
        private DataDynamics.ActiveReports.Label Label9 = null;
        private DataDynamics.ActiveReports.Label Label10 = null;
        private DataDynamics.ActiveReports.Label Label11 = null;
        private DataDynamics.ActiveReports.Label Label12 = null;
        private DataDynamics.ActiveReports.Label Label13 = null;
        private DataDynamics.ActiveReports.TextBox TextBox6 = null;
        private DataDynamics.ActiveReports.TextBox TextBox7 = null;
        private DataDynamics.ActiveReports.TextBox TextBox8 = null;
        private DataDynamics.ActiveReports.TextBox TextBox9 = null;
        private DataDynamics.ActiveReports.TextBox TextBox10 = null;
        private DataDynamics.ActiveReports.Label Label14 = null;
        private DataDynamics.ActiveReports.TextBox TextBox11 = null;

        /// <summary>
        /// The resource name is the namespace plus the layout file name, and LoadLayout reads it
        /// from this type's assembly, so the layout must be embedded under exactly that name.
        /// </summary>
        public void InitializeReport( ) {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptCommissioningSAM.rpx");
            // Sections are found by name, so the layout's detail section must be called Detail or
            // the cast receives null and later lookups fail.
            this.Detail = (DataDynamics.ActiveReports.Detail)this.Sections["Detail"];
            // Each control is cast by index. Reordering, adding or removing controls in the layout
            // shifts every later index, which can throw InvalidCastException or silently bind a
            // field to another control of the same type.
            this.Shape5 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[0];
            this.Shape3 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[1];
            this.Shape2 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[2];
            this.Shape = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[3];
            this.Label = (DataDynamics.ActiveReports.Label)this.Detail.Controls[4];
            this.Label1 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[5];
            this.Label2 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[6];
            this.Label3 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[7];
            this.Label4 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[8];
            this.TextBox = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[9];
            this.TextBox1 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[10];
            this.TextBox2 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[11];
            this.TextBox3 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[12];
            this.TextBox4 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[13];
            this.Line = (DataDynamics.ActiveReports.Line)this.Detail.Controls[14];
            this.Line2 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[15];
            this.Shape1 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[16];
            this.Label5 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[17];
            this.Label6 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[18];
            this.TextBox5 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[19];
            this.Label7 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[20];
            this.Line3 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[21];
            this.Line4 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[22];
            this.Shape4 = (DataDynamics.ActiveReports.Shape)this.Detail.Controls[23];
            this.Label8 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[24];
            this.Line1 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[25];
            this.Line5 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[26];
            this.Line6 = (DataDynamics.ActiveReports.Line)this.Detail.Controls[27];
            this.Label9 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[28];
            this.Label10 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[29];
            this.Label11 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[30];
            this.Label12 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[31];
            this.Label13 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[32];
            this.TextBox6 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[33];
            this.TextBox7 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[34];
            this.TextBox8 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[35];
            this.TextBox9 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[36];
            this.TextBox10 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[37];
            this.Label14 = (DataDynamics.ActiveReports.Label)this.Detail.Controls[38];
            // Index 39 is the last control bound; any control the layout adds after it stays
            // reachable only through Detail.Controls.
            this.TextBox11 = (DataDynamics.ActiveReports.TextBox)this.Detail.Controls[39];
        }
        #endregion
    }
}
