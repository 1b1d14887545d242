namespace BDSUReportGenerator
{
  /// <summary>
  /// Setup window for the string current or ripple current trend of one battery string.
  /// </summary>
  public class TrendCurrentSetup : TrendOptionalParmsBaseSetup
  {
    private readonly ReportForm.Report_Type m_type;
    private readonly string m_name;

    /// <param name="name">The trend's name in the titles, such as "String Current".</param>
    public TrendCurrentSetup(int BattID, int StrID, ReportForm.Report_Type type, string name)
    {
      m_type = type;
      m_name = name;
      if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Runtime)
        return;

      StringID = StrID;
      BatteryID = BattID;

      SetFormTitle(m_name + " Trend Setup");
    }

    public override void buttonPreview_Click(object sender, System.EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

      FillReportTables(BatteryID, StringID);

      if (BuildTrendTable(m_type) > 0)
      {
        try
        {
          ReportData.SetReportHeader(m_name + " Trend Report");

          ReportForm reportForm = new ReportForm(StringID, BatteryID, m_type);
          reportForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
          reportForm.Text = m_name + " Trend";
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
