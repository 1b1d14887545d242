/*
 * A setup form for the cell resistance trend report, built for one battery and string. At run time
 * the constructor stores both IDs, fills the inherited cell check list and attaches F1 help.
 * Preview builds the report tables and the trend table, and only when that table is not empty does
 * it open a ReportForm for CellResistanceTrend, using the ID constructor. This setup form is then
 * minimized.
 */
namespace BDSUReportGenerator
{
  public class TrendCellResistanceSetup : BDSUReportGenerator.TrendBaseSetup
  {
    private System.Windows.Forms.HelpProvider helpProvider1;

    #region Component Designer generated code
    public TrendCellResistanceSetup(int BattID, int StrID)
    {
      InitializeComponent();

      // In the designer, UsageMode is not Runtime, so the constructor stops before any data access
      // or help setup.
      if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Runtime)
        return;

      StringID = StrID;
      BatteryID = BattID;

      FillCellCheckList();

      // Add this line so the context help can be used for this control
      helpProvider1 = new System.Windows.Forms.HelpProvider();
      // F1 on this form opens the named topic in the help file from the application's startup
      // folder.
      helpProvider1.HelpNamespace = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "BatteryExplorer.chm");
      helpProvider1.SetHelpKeyword(this, "BEH_REP_CELL_RESIST_TREND.htm");
      helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);

      SetFormTitle("Cell Resistance Trend Setup");
    }

    public override void buttonPreview_Click(object sender, System.EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

      FillReportTables(BatteryID, StringID);

      // A result of 0 or less opens no report; only the cursor is restored.
      if (BuildTrendTable(ReportForm.Report_Type.CellResistanceTrend) > 0)
      {
        try
        {
          ReportData.SetReportHeader("Cell Resistance Trend Report");

          // The ID constructor builds no report itself; ReportForm's Load handler runs it when
          // Show is called.
          ReportForm reportForm = new ReportForm(StringID, BatteryID, ReportForm.Report_Type.CellResistanceTrend);
          reportForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
          reportForm.Text = "Battery Explorer Cell Resistance Trend";
          reportForm.ShowIcon = false;
          // Keeps the preview above other windows and then minimizes this setup form.
          TopMost = false;
          reportForm.TopMost = true;
          reportForm.Show();
          reportForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
          WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }
        catch(System.Exception ex)
        {
          // Errors are written to the console, and the cursor is still reset below.
          System.Console.WriteLine(ex.Message);
        }
      }
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.Invalidate(true);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion

    /// <summary>
    /// Created empty by InitializeComponent and disposed in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #endregion

  }
}
