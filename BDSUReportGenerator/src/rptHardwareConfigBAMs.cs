/*
 * A subreport whose layout comes from an .rpx resource embedded in the assembly. InitializeReport
 * loads that layout and then binds the fields to its sections and controls. ReportForm assigns a
 * new instance as the rptBAMs subreport of the hardware configuration report.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.DataSources;

namespace BDSUReportGenerator
{
  /// <summary>
  /// Summary description for rptHardwareConfigBAMs.
  /// </summary>
  public class rptHardwareConfigBAMs : ActiveReport
  {
    /// <summary>
    /// Whatever data source the loaded layout defines, cast to XMLDataSource; the cast fails if the
    /// layout sets a source of another type.
    /// </summary>
    public XMLDataSource ds;

    private GroupHeader GroupHeader1;
    private Label Label;
    private Label Label1;
    private Detail Detail;
    private TextBox TextBox;
    private TextBox txtMonitoredPoints;
    private GroupFooter GroupFooter1;

    public rptHardwareConfigBAMs()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeReport();
    }



    /// <summary>
    /// The resource name must match the embedded .rpx, and the section names and control indexes
    /// must match its layout: reordering controls in the layout binds them to the wrong fields or
    /// fails the casts.
    /// </summary>
    public void InitializeReport()
    {
      LoadLayout(this.GetType(), "BDSUReportGenerator.rptHardwareConfigBAMs.rpx");
      this.ds = ((DataDynamics.ActiveReports.DataSources.XMLDataSource)(this.DataSource));
      this.GroupHeader1 = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GroupHeader1"]));
      this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
      this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
      this.Label = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[0]));
      this.Label1 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[1]));
      this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
      this.txtMonitoredPoints = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
    }
  }
}
