// Stand-in for the DataDynamics ActiveReports report engine: the viewer control. It shows the document's pages
// one below the other in a scrolling area; the settings objects only hold what the form sets.
using System;
using System.Drawing;
using System.Windows.Forms;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports.Viewer
{
  public enum ViewType { Normal, Continuous }

  public class Viewer : UserControl
  {
    private const int Gap = 12;
    private readonly PageCanvas canvas = new PageCanvas();
    private DataDynamics.ActiveReports.Document.Document document;

    public ReportViewerSettings ReportViewer { get; } = new ReportViewerSettings();
    public TableOfContentsSettings TableOfContents { get; } = new TableOfContentsSettings();
    public ToolbarSettings Toolbar { get; } = new ToolbarSettings();

    public Viewer()
    {
      AutoScroll = true;
      canvas.Paint += PaintPages;
      Controls.Add(canvas);
    }

    public DataDynamics.ActiveReports.Document.Document Document
    {
      get { return document; }
      set
      {
        if (document != null)
          document.Changed -= DocumentChanged;
        document = value;
        if (document != null)
          document.Changed += DocumentChanged;
        DocumentChanged(this, EventArgs.Empty);
      }
    }

    private const float PixelsPerInch = 96f;

    private void DocumentChanged(object sender, EventArgs e)
    {
      int width = 0, height = Gap;
      if (document != null)
        foreach (Page page in document.Pages)
        {
          width = Math.Max(width, (int)(page.Width * PixelsPerInch) + 2 * Gap);
          height += (int)(page.Height * PixelsPerInch) + Gap;
        }
      canvas.Size = new Size(width, height);
      canvas.Invalidate();
    }

    private void PaintPages(object sender, PaintEventArgs e)
    {
      if (document == null)
        return;
      float top = Gap;
      foreach (Page page in document.Pages)
      {
        RectangleF sheet = new RectangleF(Gap, top, page.Width * PixelsPerInch, page.Height * PixelsPerInch);
        top += sheet.Height + Gap;
        if (!sheet.IntersectsWith(e.ClipRectangle))
          continue;
        e.Graphics.FillRectangle(Brushes.White, sheet);
        e.Graphics.DrawRectangle(Pens.Gray, sheet.X, sheet.Y, sheet.Width, sheet.Height);
        var state = e.Graphics.Save();
        e.Graphics.SetClip(sheet);
        e.Graphics.TranslateTransform(sheet.X, sheet.Y);
        e.Graphics.ScaleTransform(PixelsPerInch / 72f, PixelsPerInch / 72f);
        GdiPainter.Draw(e.Graphics, page);
        e.Graphics.Restore(state);
      }
    }

    private sealed class PageCanvas : Control
    {
      public PageCanvas()
      {
        DoubleBuffered = true;
        BackColor = SystemColors.ControlDark;
      }
    }
  }

  public class ReportViewerSettings
  {
    public int CurrentPage { get; set; }
    public int MultiplePageCols { get; set; }
    public int MultiplePageRows { get; set; }
    public bool RulerVisible { get; set; }
    public ViewType ViewType { get; set; }
  }

  public class TableOfContentsSettings
  {
    public bool Enabled { get; set; }
    public string Text { get; set; }
    public int Width { get; set; }
  }

  public class ToolbarSettings
  {
    public Font Font { get; set; }
  }
}
