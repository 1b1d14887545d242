// Stand-in for the DataDynamics ActiveReports report engine: the report, its sections, fields and page settings.
// A report class loads its layout (LoadLayout, see LayoutLoader.cs), is given a data source, and Run() lays out
// its pages into Document (see Engine.cs), which the Viewer shows and PdfExport writes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DataDynamics.ActiveReports.DataSources;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
  public class ActiveReport : Component
  {
    public class FetchEventArgs : EventArgs { }

    internal bool Cancelled;
    internal IRecordSource Source;

    public SectionCollection Sections { get; } = new SectionCollection();
    public object DataSource { get; set; }
    public DataDynamics.ActiveReports.Document.Document Document { get; } = new DataDynamics.ActiveReports.Document.Document();
    public PageSettings PageSettings { get; } = new PageSettings();
    public float PrintWidth { get; set; } = 6.5f;
    public FieldCollection Fields { get; }

    public event EventHandler ReportStart, ReportEnd, DataInitialize, NoData, PageStart;

    public ActiveReport()
    {
      Fields = new FieldCollection(this);
    }

    public void LoadLayout(Type type, string resourceName)
    {
      LayoutLoader.Load(this, type.Assembly, resourceName);
    }

    public void Run()
    {
      Run(false);
    }

    /// <summary>Runs the report to the end and fills Document, whatever the argument.</summary>
    public void Run(bool syncDocument)
    {
      new Engine().RunReport(this);
    }

    /// <summary>Stops the run (called from NoData): the report then prints nothing.</summary>
    public void Cancel()
    {
      Cancelled = true;
    }

    internal void Raise(string name)
    {
      EventHandler handler = name == "ReportStart" ? ReportStart : name == "ReportEnd" ? ReportEnd
        : name == "DataInitialize" ? DataInitialize : name == "NoData" ? NoData : PageStart;
      handler?.Invoke(this, EventArgs.Empty);
    }

    internal object FieldValue(string name)
    {
      return Source == null || string.IsNullOrEmpty(name) ? null : Source.Value(name);
    }
  }

  public class SectionCollection
  {
    internal readonly List<Section> List = new List<Section>();

    public Section this[string name]
    {
      get
      {
        Section found = List.Find(s => s.Name == name);
        if (found == null)
          throw new ArgumentException("The report layout has no section named " + name);
        return found;
      }
    }
  }

  public class Section
  {
    public string Name { get; set; }
    public float Height { get; set; }
    public bool Visible { get; set; } = true;
    public ControlCollection Controls { get; } = new ControlCollection();
    public event EventHandler Format, BeforePrint;

    /// <summary>For a group header: the field whose change starts a new group (none: one group).</summary>
    internal string DataField = "";

    internal void RaiseFormat()
    {
      Format?.Invoke(this, EventArgs.Empty);
      BeforePrint?.Invoke(this, EventArgs.Empty);
    }
  }

  public class ReportHeader : Section { }
  public class PageHeader : Section { }
  public class GroupHeader : Section { }
  public class Detail : Section
  {
    public int ColumnCount { get; set; } = 1;
  }
  public class GroupFooter : Section { }
  public class PageFooter : Section { }
  public class ReportFooter : Section { }

  public class ControlCollection
  {
    internal readonly List<ARControl> List = new List<ARControl>();

    public ARControl this[int index] => List[index];
  }

  public class FieldCollection
  {
    private readonly ActiveReport report;

    internal FieldCollection(ActiveReport report)
    {
      this.report = report;
    }

    public Field this[string name] => new Field(report, name);
  }

  /// <summary>A field of the current record, by column name (database) or XPath (XML).</summary>
  public class Field
  {
    private readonly ActiveReport report;
    private readonly string name;

    internal Field(ActiveReport report, string name)
    {
      this.report = report;
      this.name = name;
    }

    public object Value => report.FieldValue(name);
  }

  /// <summary>Paper size in inches; Landscape makes the page 11 x 8.5.</summary>
  public class PageSettings
  {
    public PageOrientation Orientation { get; set; }
    public float PaperWidth { get; set; } = 8.5f;
    public float PaperHeight { get; set; } = 11f;
    internal float TopMargin = 0.5f, BottomMargin = 0.5f;
  }
}
