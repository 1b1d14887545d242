using System.ComponentModel;
using System.Windows.Forms;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Summary description for ReportDischEndCondition.
    /// </summary>
    public partial class ReportDischEndCondition : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// The constructor runs only the designer-generated InitializeComponent, so this report has
        /// no data binding or format handling of its own.
        /// </summary>
        public ReportDischEndCondition()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region ActiveReports Designer generated code





        #endregion
    }
}
