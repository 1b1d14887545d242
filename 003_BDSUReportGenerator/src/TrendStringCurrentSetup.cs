namespace BDSUReportGenerator
{
  /// <summary>
  /// Setup window for the string current trend of one battery string.
  /// </summary>
  public class TrendStringCurrentSetup : TrendOptionalParmsBaseSetup
  {
    public TrendStringCurrentSetup(int BattID, int StrID)
    {
      if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Runtime)
        return;

      StringID = StrID;
      BatteryID = BattID;

      SetFormTitle("String Current Trend Setup");
    }

    public override void buttonPreview_Click(object sender, System.EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

      FillReportTables(BatteryID, StringID);

      if (BuildTrendTable(ReportForm.Report_Type.StringCurrentTrend) > 0)
      {
        try
        {
          ReportData.SetReportHeader("String Current Trend Report");

          ReportForm reportForm = new ReportForm(StringID, BatteryID, ReportForm.Report_Type.StringCurrentTrend);
          reportForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
          reportForm.Text = "String Current Trend";
          reportForm.ShowIcon = false;
          TopMost = false;
          reportForm.TopMost = true;
          reportForm.Show();
          reportForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
          WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }
        catch(System.Exception ex)
        {
          System.Console.WriteLine(ex.Message);
        }
      }
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.Invalidate(true);
    }
  }
}
