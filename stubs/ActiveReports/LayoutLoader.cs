// Stand-in for the DataDynamics ActiveReports report engine: reads a report layout (.rpx) embedded in the report's
// assembly. The format is this stand-in's own plain XML; all measurements are in inches:
//
//   <Report PrintWidth="6.5" PaperWidth="8.5" PaperHeight="11" Orientation="Portrait|Landscape">
//     <DataSource RecordsetPattern="//BatteryString" />            optional: an XMLDataSource for the report
//     <ReportHeader Name="ReportHeader" Height="1">               sections, in print order:
//       <Label Left="0" Top="0" Width="3" Height="0.3" Text="Title" FontSize="14" Bold="true" Alignment="Center" />
//       <TextBox Name="txtName" Left="0" Top="0.3" Width="2" Height="0.2" DataField="customerName" OutputFormat="0.00" />
//     </ReportHeader>
//     <PageHeader .../> <GroupHeader Name="GroupHeader1" DataField="Customer_ID" .../> <Detail ColumnCount="1" .../>
//     <GroupFooter .../> <PageFooter .../> <ReportFooter .../>
//   </Report>
//
// Section elements: ReportHeader, PageHeader, GroupHeader, Detail, GroupFooter, PageFooter, ReportFooter, with
// Name, Height, Visible; GroupHeader DataField (a new group starts when it changes; none: one group); Detail
// ColumnCount. Group headers pair with group footers from the inside out (first header, last footer).
// Control elements: Label, TextBox, RichTextBox, Line, Shape, Picture, SubReport, PageBreak, kept in file order
// (that is their Controls index). Attributes: Name, Left, Top, Width, Height, Visible, Text, DataField (a column
// name, or an XPath relative to the XML record), OutputFormat (.NET format), FontName, FontSize (points), Bold,
// Italic, Alignment (Left|Center|Right), ForeColor, BackColor (a colour name or #RRGGBB), CanGrow (default true),
// LineWeight (points), PageField (Number|Count: a text box showing the page number or the page count).
// A Line runs from (Left, Top) to (Left + Width, Top + Height). A SubReport's content takes its place and moves
// later controls down; controls whose Top lies beside a sub-report are drawn there, before its content.
// Embed each layout with <EmbeddedResource Include="..." LogicalName="Namespace.Name.rpx" />.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using DataDynamics.ActiveReports.DataSources;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
  internal static class LayoutLoader
  {
    internal static void Load(ActiveReport report, Assembly assembly, string resourceName)
    {
      Stream stream = assembly.GetManifestResourceStream(resourceName);
      if (stream == null)
        throw new FileNotFoundException("Report layout resource not found in " + assembly.GetName().Name, resourceName);
      XmlDocument xml = new XmlDocument();
      using (stream)
        xml.Load(stream);
      XmlElement root = xml.DocumentElement;
      report.PrintWidth = Number(root, "PrintWidth", report.PrintWidth);
      report.PageSettings.PaperWidth = Number(root, "PaperWidth", report.PageSettings.PaperWidth);
      report.PageSettings.PaperHeight = Number(root, "PaperHeight", report.PageSettings.PaperHeight);
      if (root.HasAttribute("Orientation"))
        report.PageSettings.Orientation = (PageOrientation)Enum.Parse(typeof(PageOrientation), root.GetAttribute("Orientation"));
      report.Sections.List.Clear();
      foreach (XmlElement element in root.SelectNodes("*"))
      {
        if (element.Name == "DataSource")
        {
          report.DataSource = new XMLDataSource { RecordsetPattern = element.GetAttribute("RecordsetPattern") };
          continue;
        }
        Section section = NewSection(element.Name);
        section.Name = element.HasAttribute("Name") ? element.GetAttribute("Name") : element.Name;
        section.Height = Number(element, "Height", 0);
        section.Visible = element.GetAttribute("Visible") != "false";
        section.DataField = element.GetAttribute("DataField");
        if (section is Detail detail)
          detail.ColumnCount = (int)Number(element, "ColumnCount", 1);
        foreach (XmlElement child in element.SelectNodes("*"))
          section.Controls.List.Add(NewControl(child));
        report.Sections.List.Add(section);
      }
    }

    private static Section NewSection(string type)
    {
      switch (type)
      {
        case "ReportHeader": return new ReportHeader();
        case "PageHeader": return new PageHeader();
        case "GroupHeader": return new GroupHeader();
        case "Detail": return new Detail();
        case "GroupFooter": return new GroupFooter();
        case "PageFooter": return new PageFooter();
        case "ReportFooter": return new ReportFooter();
        default: throw new FormatException("Unknown report section type " + type);
      }
    }

    private static ARControl NewControl(XmlElement e)
    {
      ARControl control;
      switch (e.Name)
      {
        case "Label": control = new Label { Text = e.GetAttribute("Text") }; break;
        case "TextBox":
        case "RichTextBox":
          TextBox box = e.Name == "TextBox" ? new TextBox() : new RichTextBox();
          box.Text = e.GetAttribute("Text");
          box.DataField = e.GetAttribute("DataField");
          box.OutputFormat = e.GetAttribute("OutputFormat");
          if (e.HasAttribute("PageField"))
            box.PageField = (PageField)Enum.Parse(typeof(PageField), e.GetAttribute("PageField"));
          control = box;
          break;
        case "Line": control = new Line(); break;
        case "Shape": control = new Shape(); break;
        case "Picture": control = new Picture(); break;
        case "SubReport": control = new SubReport(); break;
        case "PageBreak": control = new PageBreak(); break;
        default: throw new FormatException("Unknown report control type " + e.Name);
      }
      control.Name = e.GetAttribute("Name");
      control.Left = Number(e, "Left", 0);
      control.Top = Number(e, "Top", 0);
      control.Width = Number(e, "Width", 0);
      control.Height = Number(e, "Height", 0);
      control.Visible = e.GetAttribute("Visible") != "false";
      control.CanGrow = e.GetAttribute("CanGrow") != "false";
      control.LineWeight = Number(e, "LineWeight", 1);
      if (e.HasAttribute("ForeColor"))
        control.ForeColor = ColorTranslator.FromHtml(e.GetAttribute("ForeColor"));
      if (e.HasAttribute("BackColor"))
        control.BackColor = ColorTranslator.FromHtml(e.GetAttribute("BackColor"));
      if (e.HasAttribute("FontName"))
        control.Font.Name = e.GetAttribute("FontName");
      control.Font.Size = Number(e, "FontSize", control.Font.Size);
      control.Font.Bold = e.GetAttribute("Bold") == "true";
      control.Font.Italic = e.GetAttribute("Italic") == "true";
      string align = e.GetAttribute("Alignment");
      control.Align = align == "Center" ? StringAlignment.Center : align == "Right" ? StringAlignment.Far : StringAlignment.Near;
      return control;
    }

    private static float Number(XmlElement e, string name, float fallback)
    {
      return e.HasAttribute(name) ? float.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : fallback;
    }
  }
}
