/*
 * A setup form for the cell voltage trend report, built for one battery and string. At run time
 * the constructor stores the IDs, fills the inherited cell check list and sets up F1 help. Preview
 * fills the report tables and builds the trend table. If that table is not empty, it opens a
 * topmost ReportForm for CellVoltageTrend and minimizes this form.
 */
namespace BDSUReportGenerator
{
  public class TrendCellVoltageSetup : BDSUReportGenerator.TrendBaseSetup
  {
    private System.Windows.Forms.HelpProvider helpProvider1;

    #region Component Designer generated code

    public TrendCellVoltageSetup(int BattID, int StrID)
    {
      InitializeComponent();

      // When the form is created by the designer, the constructor ends here and skips data loading
      // and help setup.
      if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Runtime)
              return;

      StringID = StrID;
      BatteryID = BattID;

      FillCellCheckList();

      // Add this line so the context help can be used for this control
      helpProvider1 = new System.Windows.Forms.HelpProvider();
      // F1 looks up the voltage trend topic in the help file in the application's startup folder.
      helpProvider1.HelpNamespace = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "BatteryExplorer.chm");
      helpProvider1.SetHelpKeyword(this, "BEH_REP_VOLT_TREND.htm");
      helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);

      SetFormTitle("Cell Voltage Trend Setup");
    }

    public override void buttonPreview_Click(object sender, System.EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

      FillReportTables(BatteryID, StringID);

      // The trend table must report more than 0; otherwise no report form is created.
      if (BuildTrendTable(ReportForm.Report_Type.CellVoltageTrend) > 0)
      {
        try
        {
          ReportData.SetReportHeader("Cell Voltage Trend Report");

          // The ID constructor sets ReportForm's static IDs and type; the report itself is run by
          // its Load handler during Show.
          ReportForm reportForm = new ReportForm(StringID, BatteryID, ReportForm.Report_Type.CellVoltageTrend);
          reportForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
          reportForm.Text = "Battery Explorer Cell Voltage Detail";
          reportForm.ShowIcon = false;
          // The report window goes on top, and the setup form is minimized.
          TopMost = false;
          reportForm.TopMost = true;
          reportForm.Show();
          reportForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
          WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }
        catch(System.Exception ex)
        {
          // Exceptions are only printed to the console, so the cursor is restored either way.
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
    /// Designer container; InitializeComponent creates it and Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #endregion

  }
}
