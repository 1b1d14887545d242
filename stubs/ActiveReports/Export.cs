// Stand-in for the DataDynamics ActiveReports report engine: the exports. PdfExport writes the document's pages
// through PDFsharp; XlsExport writes its text as a SpreadsheetML workbook (one row per line of text on the page).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml;
using DataDynamics.ActiveReports.Document;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace DataDynamics.ActiveReports.Export.Pdf
{
  [Flags]
  public enum PdfPermissions { None = 0, Modify = 1, FillOrSignForm = 2, CopyOrExtracText = 4, ContentExtractionForAccessibility = 8 }

  /// <summary>Holds the permissions; the PDF is written unencrypted, which permits everything.</summary>
  public class PdfSecurity
  {
    public PdfPermissions Permissions { get; set; }
  }

  public class PdfExport : Component
  {
    public PdfSecurity Security { get; } = new PdfSecurity();

    public void Export(DataDynamics.ActiveReports.Document.Document document, string filePath)
    {
      using (PdfDocument pdf = new PdfDocument())
      {
        Dictionary<Image, XImage> images = new Dictionary<Image, XImage>();
        foreach (Page page in document.Pages)
        {
          PdfPage pdfPage = pdf.AddPage();
          pdfPage.Width = XUnit.FromInch(page.Width);
          pdfPage.Height = XUnit.FromInch(page.Height);
          using (XGraphics g = XGraphics.FromPdfPage(pdfPage))
            PdfPainter.Draw(g, page, images);
        }
        if (pdf.PageCount == 0)
          pdf.AddPage();
        pdf.Save(filePath);
      }
    }
  }
}

namespace DataDynamics.ActiveReports.Export.Xls
{
  public class XlsExport : Component
  {
    public void Export(DataDynamics.ActiveReports.Document.Document document, string filePath)
    {
      const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
      using (XmlWriter w = XmlWriter.Create(filePath, new XmlWriterSettings { Indent = true }))
      {
        w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
        w.WriteStartElement("Workbook", ss);
        w.WriteAttributeString("xmlns", "ss", null, ss);
        w.WriteStartElement("Worksheet", ss);
        w.WriteAttributeString("ss", "Name", ss, "Report");
        w.WriteStartElement("Table", ss);
        foreach (Page page in document.Pages)
          foreach (var row in page.Items.Where(i => i.Kind == ItemKind.Text && i.Lines.Any(l => l.Length > 0))
                     .GroupBy(i => Math.Round(i.Y * 20)).OrderBy(g => g.Key))
          {
            w.WriteStartElement("Row", ss);
            foreach (PageItem item in row.OrderBy(i => i.X))
            {
              w.WriteStartElement("Cell", ss);
              w.WriteStartElement("Data", ss);
              w.WriteAttributeString("ss", "Type", ss, "String");
              w.WriteString(string.Join(" ", item.Lines));
              w.WriteEndElement();
              w.WriteEndElement();
            }
            w.WriteEndElement();
          }
        w.WriteEndElement();
        w.WriteEndElement();
        w.WriteEndElement();
      }
    }
  }
}

// Named only in using lines of the reports.
namespace DataDynamics.ActiveReports.ExportFormats
{
  internal static class NamespaceMarker { }
}

namespace DataDynamics.ActiveReports.ExportFormats.Excel
{
  internal static class NamespaceMarker { }
}
