/*
 * Shows one battery report in an ActiveReports viewer window and lets the user export it to PDF or
 * XLS. Each public constructor chains to the private one, so the designer controls and the Load
 * and FormClosing handlers exist before any report is attached. The file-path constructor builds a
 * hardware configuration, commissioning or preventative maintenance report straight from an XML
 * file. The ID constructor only records the string and battery IDs and the report type in static
 * fields, and the Load handler then runs a ReportBaseFull report for every other type. DEBUG and
 * TRACE are defined here so the Debug and Trace writes in this file are compiled in whatever the
 * build settings.
 */
#define DEBUG
#define TRACE

using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using DataLayer;

namespace BDSUReportGenerator
{
  /// <summary>
  /// Summary description for DetailReportForm.
  /// </summary>
  public class ReportForm : System.Windows.Forms.Form
  {
    #region array strings initialzations
    /// <summary>
    /// Public static fields, so there is one value shared by every ReportForm and reachable from
    /// any class without a form instance.
    /// </summary>
    public static string BatteryName;
    public static string StringName;

    public static DateTime Installdate;
    public static Report_Type ReportType;
    public static DataDynamics.ActiveReports.Document.PageOrientation ReportPageOrientation;
    #endregion

    /// <summary>
    /// Set only by the Load handler, and only for report types other than the three file-based
    /// ones.
    /// </summary>
    private ReportBaseFull ReportBaseFullReport;
    private DataDynamics.ActiveReports.Viewer.Viewer Reportviewer;
    /// <summary>
    /// Members are numbered from 0 in declaration order, and ToString of a member names the default
    /// export file, so renaming a member changes the suggested file name.
    /// </summary>
    public enum Report_Type
      : int {CellVoltageDetail, CellResistanceDetail, CellTemperatureDetail, InterCellresistanceDetail,
             CellVoltageTrend, CellResistanceTrend, CellTemperatureTrend, InterCellresistanceTrend,InterTierResistanceTrend,
             SummaryDetail, DischargeDetail,OverAllVoltageTrend, StringCurrentTrend, FloatCurrentTrend, RippleCurrentTrend,
             AmbientTemperature1Trend, AmbientTemperature2Trend,
             HardwareConfiguration, Commissioning, PreventativeMaintenance}

    /// <summary>
    /// Shared by all open report forms: each constructor overwrites these, so opening a second
    /// report also changes the values seen through the first form. The file-path constructor sets
    /// both to 0.
    /// </summary>
    public static int StringID = 0;
    public static int BatteryID = 0;

    public static bool IncludeCellViolations = false;
    public static bool IncludeDischargeSummary = true;

    /// <summary>
    /// The two menu export handlers and the public ExportAsPdf write through these instances.
    /// </summary>
    DataDynamics.ActiveReports.Export.Xls.XlsExport excelExport = new DataDynamics.ActiveReports.Export.Xls.XlsExport();
    DataDynamics.ActiveReports.Export.Pdf.PdfExport pdfExport = new DataDynamics.ActiveReports.Export.Pdf.PdfExport();

    /// <summary>
    /// The setter replaces the same field that FormClosing disposes and sets to null.
    /// </summary>
    public DataDynamics.ActiveReports.Viewer.Viewer viewer1
    {
      get { return Reportviewer; }
      set { Reportviewer = value; }
    }
    private DataDynamics.ActiveReports.Export.Pdf.PdfExport PdfExport;
    private ToolStripMenuItem exportAsPDFToolStripMenuItem;
    private ToolStripMenuItem exportAsXLSToolStripMenuItem;
    private ToolStripMenuItem toolStripMenuItem1;
    private ToolStripMenuItem toolStripMenuItem2;
    private ToolStripMenuItem toolStripMenuItem3;
    private ToolStripMenuItem toolStripMenuItem4;

    /// <summary>
    /// Selects the default extension and file filter in SaveFileDialog.
    /// </summary>
    private enum FileType
      : int {PDF, XLS};
    private MenuStrip menuStrip1;
    private ToolStripMenuItem fileToolStripMenuItem;
    private ToolStripMenuItem toolStripMenuItem5;
    private ToolStripMenuItem toolStripMenuItem6;
    private IContainer components = null;

    /// <summary>
    /// Load is wired here, and not in the designer code, so it fires after the public constructor
    /// has set ReportType.
    /// </summary>
    private ReportForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      this.Load += new EventHandler(this.DetailReportForm_Load);
      this.FormClosing += new FormClosingEventHandler(this.DetailReportForm_FormClosing);
    }

    /// <summary>
    /// Reads strDataFilePath as an XML file and runs the report at once, before the form is shown;
    /// Load then skips these three types, so they are not built twice.
    /// </summary>
    public ReportForm(Report_Type RT, string strDataFilePath, string str_formTitle)
      : this()
    {
      // use these to flag that this constructor is used.
      StringID = 0;
      BatteryID = 0;
      ReportType = RT;

      // Only the three file-based types are accepted here; any other value throws, and such
      // reports must use the ID constructor.
      switch (RT)
      {
        case Report_Type.HardwareConfiguration:
          rptHardwareConfig report = new rptHardwareConfig();
          Reportviewer.Document = report.Document;

          DataDynamics.ActiveReports.DataSources.XMLDataSource ds = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
          ds.FileURL = strDataFilePath;
          // XPath pattern: each BatteryString element anywhere in the file becomes one record of
          // the main report.
          ds.RecordsetPattern = "//BatteryString";
          report.DataSource = ds;
          // A new rptHardwareConfigBAMs instance fills the rptBAMs subreport of each record.
          report.rptBAMs.Report = new rptHardwareConfigBAMs();

          report.Run(true);

          this.Text = str_formTitle;
            break;
        // The file is read whole into a string; if it can't be read, LoadReportData receives an
        // empty string instead.
        case Report_Type.Commissioning:
            Debug.WriteLine("BDSUReportGenerator: ReportForm: Case Commissioning/PreventativeMaintenance");
          rptCommissioning rptCommissioningReport = new rptCommissioning();
          Reportviewer.Document = rptCommissioningReport.Document;

          /* Load the data that the Report expects */
            string strXMLValidationReportData = LoadXMLStringValidationReportData(strDataFilePath);

          /* Can't call Run() until LoadReportData() is called or the runtime exception occurs: */
          /*   System.NullReferenceException: Object reference not set to an instance of an object. */
          /*        in DataDynamics.ActiveReports.Data.DataController.CheckForWildCard(String templatePath) */
          /*        in DataDynamics.ActiveReports.Data.DataController.Fetch(Boolean first) */
          /*        in DataDynamics.ActiveReports.Data.DataController.FetchNextRec(Boolean dataChanging)*/
            bool b_ok = rptCommissioningReport.LoadReportData(strXMLValidationReportData);
            rptCommissioningReport.Run(false);
          this.Text = str_formTitle;
            break;
        case Report_Type.PreventativeMaintenance:
          rptPM rptPMCellVoltagesReport = new rptPM();
            /* Associate the empty Preventative Maintenance Cell Report with the Viewer */
          Reportviewer.Document = rptPMCellVoltagesReport.Document;

            /* Load the data that the Report expects */
            string strPMXMLValidationReportData = LoadXMLStringValidationReportData(strDataFilePath);

            /* Can't call Run() until LoadReportData() is called or the runtime exception occurs: */
            /*   System.NullReferenceException: Object reference not set to an instance of an object. */
            /*        in DataDynamics.ActiveReports.Data.DataController.CheckForWildCard(String templatePath) */
            /*        in DataDynamics.ActiveReports.Data.DataController.Fetch(Boolean first) */
            /*        in DataDynamics.ActiveReports.Data.DataController.FetchNextRec(Boolean dataChanging)*/
            bool b_PMok = rptPMCellVoltagesReport.LoadReportData(strPMXMLValidationReportData);

            // These lines log the load result and the document to the debug output only; they
            // don't change the report.
            Debug.WriteLine("BDSUReportGenerator.ReportForm: PreventativeMaintenance: b_ok = " + b_PMok);
            Debug.WriteLine("BDSUReportGenerator.ReportForm: -----------------------------------------");
            Debug.WriteLine(rptPMCellVoltagesReport.Document.ToString());
            Debug.WriteLine("BDSUReportGenerator.ReportForm: -----------------------------------------");

          rptPMCellVoltagesReport.Run(false);
          this.Text = str_formTitle;
            break;
        default:
          throw new InvalidEnumArgumentException("If report type is not Commissioning, then the constructor that specifies StringID and BatteryID must be used.");
      }
    }

    /// <summary>
    /// Builds no report; the Load handler creates and runs a ReportBaseFull once the form is shown.
    /// </summary>
    public ReportForm(int StrID, int BatID, Report_Type RT)
      : this()
    {
      StringID = StrID;
      BatteryID = BatID;
      ReportType = RT;
    }

    private void DetailReportForm_Load(object sender, System.EventArgs e)
    {
      // The three excluded types already ran their own report in the file-path constructor.
      if (ReportType != Report_Type.Commissioning && ReportType != Report_Type.HardwareConfiguration
          && ReportType != Report_Type.PreventativeMaintenance)
      {
        ReportBaseFullReport = new ReportBaseFull();
        Reportviewer.Document = ReportBaseFullReport.Document;
        ReportBaseFullReport.Run();
      }
    }

    private void Reportviewer_Load(object sender, System.EventArgs e)
    {
      CustomUIControls1.CFlashWindow.Flash(this);
    }

    /// <summary>
    /// Releases the viewer and its document when the report window closes.
    /// </summary>
    private void DetailReportForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      try
      {
        // After the first close the field is null, so a later call skips the disposal.
        if (Reportviewer != null)
        {
          // The document is disposed before the viewer that displays it.
          Reportviewer.Document.Dispose();
          Reportviewer.Dispose();
          Reportviewer = null;
        }
        GC.Collect();
      }
      catch (Exception theException)
      {
        // Any failure during disposal is only traced, so the form still closes.
        System.Diagnostics.Trace.WriteLine(theException.ToString());
      } // END try-catch
    }

    #region methods

    /// <summary>
    /// Returns the file's whole text, or an empty string if opening or reading fails; the exception
    /// is traced and not rethrown.
    /// </summary>
    private string LoadXMLStringValidationReportData(string fullFilePath)
    {
      string strRetVal = string.Empty;
      try
      {
        StreamReader reader = new StreamReader(fullFilePath);
        if (reader != null)
        {
          strRetVal = reader.ReadToEnd();
          reader.Close();
        }
      }
      catch (Exception theException)
      {
        System.Diagnostics.Trace.WriteLine("Exception ocurred getting string validation report data");
        System.Diagnostics.Trace.WriteLine(theException.ToString());
      }
      return strRetVal;
    }

    /// <summary>
    /// Static, so it can be called without a ReportForm instance; it returns the singleton CDB's
    /// connection string.
    /// </summary>
    public static string ReportConnectString()
    {
      return CDB.Instance.ConnectionString;
    }
    /// <summary>
    /// filename is both the suggested name and the result: it is replaced only when the user
    /// confirms with OK or Yes, and any other result leaves it unchanged.
    /// </summary>
    private DialogResult SaveFileDialog(FileType fileType, ref string filename, string path)
    {
      SaveFileDialog dlg = new SaveFileDialog();
      dlg.ShowHelp = true;
      dlg.CreatePrompt = false;
      // With OverwritePrompt off, picking an existing file lets the export overwrite it without
      // asking.
      dlg.OverwritePrompt = false;
      // With AddExtension on, typing "report" in PDF mode gives "report.pdf".
      dlg.AddExtension = true;
      if (fileType == FileType.PDF)
      {
        dlg.DefaultExt = "pdf";
        dlg.Filter = "PDF (*.pdf)|*.pdf|All files (*.*)|*.*";
      }
      else
      {
        dlg.DefaultExt = "xls";
        dlg.Filter = "XLS files (*.xls)|*.xls|All files (*.*)|*.*";
      }
      dlg.FileName = filename;
      dlg.InitialDirectory = path;
      DialogResult dr = dlg.ShowDialog();
      if ((dr == DialogResult.OK) || (dr == DialogResult.Yes))
        filename = dlg.FileName;

      return dr;
    }

    /// <summary>
    /// Exports the current document to filePath with no dialog; the report must already have been
    /// run into the viewer.
    /// </summary>
    public void ExportAsPdf(string filePath)
    {
      pdfExport.Export(Reportviewer.Document, filePath);
    }
    private void ExportAsPdf(object sender, EventArgs e)
    {
      // For CellVoltageTrend the suggested name is "CellVoltageTrend.pdf" in the current working
      // directory.
      string sFile = ReportType.ToString() + ".pdf";
      DialogResult dr = SaveFileDialog(FileType.PDF, ref sFile, Directory.GetCurrentDirectory());
      if ((dr == DialogResult.OK) || (dr == DialogResult.Yes))
      {
        pdfExport.Export(Reportviewer.Document, sFile);
      }
    }

    private void ExportAsXls(object sender, EventArgs e)
    {
      string sFile = ReportType.ToString() + ".xls";
      // If the user cancels, sFile stays at the suggested name and nothing is written.
      DialogResult dr = SaveFileDialog(FileType.XLS, ref sFile, Directory.GetCurrentDirectory());
      if ((dr == DialogResult.OK) || (dr == DialogResult.Yes))
      {
        excelExport.Export(Reportviewer.Document, sFile);
      }
    }
    #endregion




    #region Component Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes only the designer container; the viewer and its document are released in
      // FormClosing.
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BDSUReportGenerator.ReportForm));
      this.Reportviewer = new DataDynamics.ActiveReports.Viewer.Viewer();
      this.PdfExport = new DataDynamics.ActiveReports.Export.Pdf.PdfExport();
      this.exportAsPDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.exportAsXLSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // Reportviewer
      // 
      this.Reportviewer.AutoSize = true;
      this.Reportviewer.BackColor = System.Drawing.SystemColors.Control;
      this.Reportviewer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.Reportviewer.CausesValidation = false;
      this.Reportviewer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Reportviewer.Location = new System.Drawing.Point(0, 24);
      this.Reportviewer.Name = "Reportviewer";
      this.Reportviewer.ReportViewer.CurrentPage = 0;
      this.Reportviewer.ReportViewer.MultiplePageCols = 3;
      this.Reportviewer.ReportViewer.MultiplePageRows = 2;
      this.Reportviewer.ReportViewer.RulerVisible = false;
      this.Reportviewer.ReportViewer.ViewType = DataDynamics.ActiveReports.Viewer.ViewType.Continuous;
      this.Reportviewer.Size = new System.Drawing.Size(806, 609);
      this.Reportviewer.TabIndex = 0;
      this.Reportviewer.TableOfContents.Enabled = false;
      this.Reportviewer.TableOfContents.Text = "Table Of Contents";
      this.Reportviewer.TableOfContents.Width = 200;
      this.Reportviewer.Toolbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Reportviewer.Load += new System.EventHandler(this.Reportviewer_Load);
      // 
      // PdfExport
      // 
      this.PdfExport.Security.Permissions = ((DataDynamics.ActiveReports.Export.Pdf.PdfPermissions)((((DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.Modify | DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.FillOrSignForm) 
            | DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.CopyOrExtracText) 
            | DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.ContentExtractionForAccessibility)));
      // 
      // exportAsPDFToolStripMenuItem
      // 
      this.exportAsPDFToolStripMenuItem.Name = "exportAsPDFToolStripMenuItem";
      this.exportAsPDFToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
      this.exportAsPDFToolStripMenuItem.Text = "Export as PDF";
      // 
      // exportAsXLSToolStripMenuItem
      // 
      this.exportAsXLSToolStripMenuItem.Name = "exportAsXLSToolStripMenuItem";
      this.exportAsXLSToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
      this.exportAsXLSToolStripMenuItem.Text = "Export as XLS";
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new System.Drawing.Size(168, 22);
      this.toolStripMenuItem1.Text = "Export as PDF";
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new System.Drawing.Size(168, 22);
      this.toolStripMenuItem2.Text = "Export as XLS";
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new System.Drawing.Size(168, 22);
      this.toolStripMenuItem3.Text = "Export as PDF";
      // 
      // toolStripMenuItem4
      // 
      this.toolStripMenuItem4.Name = "toolStripMenuItem4";
      this.toolStripMenuItem4.Size = new System.Drawing.Size(168, 22);
      this.toolStripMenuItem4.Text = "Export as XLS";
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
      this.menuStrip1.Size = new System.Drawing.Size(806, 24);
      this.menuStrip1.TabIndex = 2;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
      this.fileToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.fileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("fileToolStripMenuItem.Image")));
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      this.fileToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0);
      this.fileToolStripMenuItem.Size = new System.Drawing.Size(106, 20);
      this.fileToolStripMenuItem.Text = "Export Report";
      // 
      // toolStripMenuItem5
      // 
      this.toolStripMenuItem5.Name = "toolStripMenuItem5";
      this.toolStripMenuItem5.Size = new System.Drawing.Size(168, 22);
      this.toolStripMenuItem5.Text = "Export as PDF";
      this.toolStripMenuItem5.Click += new System.EventHandler(this.ExportAsPdf);
      // 
      // toolStripMenuItem6
      // 
      this.toolStripMenuItem6.Name = "toolStripMenuItem6";
      this.toolStripMenuItem6.Size = new System.Drawing.Size(168, 22);
      this.toolStripMenuItem6.Text = "Export as XLS";
      this.toolStripMenuItem6.Click += new System.EventHandler(this.ExportAsXls);
      // 
      // DetailReportForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(806, 633);
      this.Controls.Add(this.Reportviewer);
      this.Controls.Add(this.menuStrip1);
      this.Name = "DetailReportForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Form1";
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #endregion
  }
}
