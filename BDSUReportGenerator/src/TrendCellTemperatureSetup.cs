/*
 * A setup form for the cell temperature trend report, built for one battery and string. At run
 * time the constructor stores the IDs, fills the inherited cell check list and attaches F1 help
 * for this form. Preview fills the report tables and builds the trend table. When that table is
 * not empty, it shows a ReportForm for CellTemperatureTrend and minimizes this form.
 */
namespace BDSUReportGenerator
{
  public class TrendCellTemperatureSetup : BDSUReportGenerator.TrendBaseSetup
  {
    private System.Windows.Forms.HelpProvider helpProvider1;

    #region Component Designer generated code

    public TrendCellTemperatureSetup(int BattID, int StrID)
    {
      InitializeComponent();

      // Outside run time, as in the designer, the constructor returns before it sets the IDs,
      // reads cell data or loads help.
      if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Runtime)
        return;

      StringID = StrID;
      BatteryID = BattID;

      FillCellCheckList();

      // Add this line so the context help can be used for this control
      helpProvider1 = new System.Windows.Forms.HelpProvider();
      // The help file path is built from the application's startup folder, so F1 opens the
      // temperature trend topic there.
      helpProvider1.HelpNamespace = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "BatteryExplorer.chm");
      helpProvider1.SetHelpKeyword(this, "BEH_REP_CELL_TEMP_TREND.htm");
      helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);

      SetFormTitle("Cell Temperature Trend Setup");
    }

    public override void buttonPreview_Click(object sender, System.EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

      FillReportTables(BatteryID, StringID);

      // Only a result above 0 leads to a report window; otherwise the method just restores the
      // cursor.
      if (BuildTrendTable(ReportForm.Report_Type.CellTemperatureTrend) > 0)
      {
        try
        {
          ReportData.SetReportHeader("Cell Temperature Trend Report");

          // Report creation happens in ReportForm's Load handler when Show runs, not in this
          // constructor.
          ReportForm reportForm = new ReportForm(StringID, BatteryID, ReportForm.Report_Type.CellTemperatureTrend);
          reportForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
          reportForm.Text = "Battery Explorer Cell Temperature Trend";
          reportForm.ShowIcon = false;
          // The preview window is made topmost and this setup form is minimized behind it.
          TopMost = false;
          reportForm.TopMost = true;
          reportForm.Show();
          reportForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
          WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }
        catch(System.Exception ex)
        {
          // A failure while opening the report is only printed to the console; the cursor reset
          // below still runs.
          System.Console.WriteLine(ex.Message);
        }
      }

      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.Invalidate(true);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) {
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
    /// Holds designer components; it is filled by InitializeComponent and released in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #endregion

  }
}
