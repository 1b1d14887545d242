namespace BDSUReportGenerator
{
    public partial class ReportDischEndCondition
    {
        /// <summary>
        /// The report has no layout of its own: it runs with no sections and prints nothing.
        /// </summary>
        private void InitializeComponent()
        {
        }
    }
}
