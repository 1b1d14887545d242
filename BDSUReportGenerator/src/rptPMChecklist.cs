/*
 * Lays out a fixed preventive-maintenance checklist page: one detail band of labels, text boxes,
 * lines and a shape, loaded from an embedded .rpx layout. The class assigns no data source and
 * handles no events. Everything it renders comes from the layout and from whatever code uses the
 * report. Construction only loads the layout and binds each control to a field by its position.
 */
#region Using directives


using DataDynamics.ActiveReports;

#endregion

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptPMChecklist.
	/// </summary>
	public class rptPMChecklist : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// InitializeReport runs inside the constructor, so every control field is set before a
		/// caller gets the report.
		/// </summary>
		public rptPMChecklist()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}
        #region ActiveReports Designer generated code
        /// <summary>
        /// These fields are assigned only in InitializeReport and stay null until it runs.
        /// </summary>
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.Shape Shape;
        private DataDynamics.ActiveReports.Label Label59;
        private DataDynamics.ActiveReports.Label Label60;
        private DataDynamics.ActiveReports.Label Label61;
        private DataDynamics.ActiveReports.Label Label62;
        private DataDynamics.ActiveReports.Label Label63;
        private DataDynamics.ActiveReports.Label Label64;
        private DataDynamics.ActiveReports.Label Label65;
        private DataDynamics.ActiveReports.TextBox TextBox52;
        private DataDynamics.ActiveReports.TextBox TextBox53;
        private DataDynamics.ActiveReports.TextBox TextBox54;
        private DataDynamics.ActiveReports.TextBox TextBox55;
        private DataDynamics.ActiveReports.TextBox TextBox56;
        private DataDynamics.ActiveReports.TextBox TextBox57;
        private DataDynamics.ActiveReports.Line Line;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line3;
        private DataDynamics.ActiveReports.Line Line4;
        private DataDynamics.ActiveReports.Line Line8;
        private DataDynamics.ActiveReports.Label Label;
        private DataDynamics.ActiveReports.TextBox TextBox;
        private DataDynamics.ActiveReports.Line Line9;
        public void InitializeReport()
		{
            // The resource is found through this type's assembly by the exact name given, so the
            // class name and the layout file name must stay in step.
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptPMChecklist.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            // Each control is fetched by its index in the band, 0 to 22 here, 23 in all. Adding,
            // removing or reordering a control in the designer shifts the later indices. A cast
            // then either throws or binds a field to a different control of the same type.
            this.Shape = ((DataDynamics.ActiveReports.Shape)(this.Detail.Controls[0]));
            this.Label59 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Label60 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.Label61 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.Label62 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.Label63 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.Label64 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.Label65 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.TextBox52 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.TextBox53 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.TextBox54 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
            this.TextBox55 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.TextBox56 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this.TextBox57 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            // Field names don't track positions: Line8 sits at index 19, right after Line4, so go
            // by the index rather than the number in the name when editing.
            this.Line = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[14]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[15]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[16]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[17]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[18]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[19]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[20]));
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[21]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[22]));
        }

        #endregion
	}
}
