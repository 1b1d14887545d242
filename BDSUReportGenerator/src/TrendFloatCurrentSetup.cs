/*
 * A setup form for the float current trend report, built for one battery and string, on the
 * optional-parameters trend base. At run time the constructor stores the IDs and attaches F1 help;
 * unlike the cell trend setups, it fills no cell check list. Preview fills the report tables and
 * builds the trend table. When that table is not empty, it opens a topmost ReportForm for
 * FloatCurrentTrend and minimizes this form.
 */
namespace BDSUReportGenerator
{
  public class TrendFloatCurrentSetup : TrendOptionalParmsBaseSetup
  {
    private System.Windows.Forms.HelpProvider helpProvider1;

    /// <summary>
    /// Only the designer container is disposed here before the base class cleans up.
    /// </summary>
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
    /// Filled by InitializeComponent, which the constructor calls first.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public TrendFloatCurrentSetup(int BattID, int StrID)
    {
      InitializeComponent();

      // Designer-time construction stops here, so no IDs or help are set up.
      if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Runtime)
              return;

      StringID = StrID;
      BatteryID = BattID;

      // Add this line so the context help can be used for this control
      helpProvider1 = new System.Windows.Forms.HelpProvider();
      // F1 opens the float current trend topic in the help file beside the executable.
      helpProvider1.HelpNamespace = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "BatteryExplorer.chm");
      helpProvider1.SetHelpKeyword(this, "BEH_REP_FLOAT_CURRENT_TREND.htm");
      helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);

      SetFormTitle("Float Current Trend Setup");
    }

    public override void buttonPreview_Click(object sender, System.EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

      FillReportTables(BatteryID, StringID);

      // A result of 0 or less skips the report window and only resets the cursor.
      if (BuildTrendTable(ReportForm.Report_Type.FloatCurrentTrend) > 0)
      {
        try
        {
          ReportData.SetReportHeader("Float Current Trend Report");

          // ReportForm's Load handler runs the report when Show is called; this constructor only
          // records the IDs and the type.
          ReportForm reportForm = new ReportForm(StringID, BatteryID, ReportForm.Report_Type.FloatCurrentTrend);
          reportForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
          reportForm.Text = "Float Current Trend";
          reportForm.ShowIcon = false;
          TopMost = false;
          reportForm.TopMost = true;
          reportForm.Show();
          reportForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
          WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }
        catch(System.Exception ex)
        {
          // Failures are logged to the console, and the method continues to reset the cursor.
          System.Console.WriteLine(ex.Message);
        }
      }
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.Invalidate(true);
    }
  }
}
