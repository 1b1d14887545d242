// Stand-in for the DataDynamics ActiveReports report engine: the report controls that a layout places in a
// section. Measurements are in inches. Only the members that the reports call, plus what the layout sets.
using System.Drawing;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
  /// <summary>What every control has: a name, a box, visibility and colours, and, for text, font and alignment.</summary>
  public class ARControl
  {
    public string Name { get; set; }
    public float Left { get; set; }
    public float Top { get; set; }
    public float Width { get; set; }
    public float Height { get; set; }
    public bool Visible { get; set; } = true;
    public Color ForeColor { get; set; } = Color.Black;
    public Color BackColor { get; set; } = Color.Transparent;

    public SizeF Size
    {
      get { return new SizeF(Width, Height); }
      set { Width = value.Width; Height = value.Height; }
    }

    internal FontSpec Font = new FontSpec();
    internal StringAlignment Align = StringAlignment.Near;
    internal bool CanGrow = true;
    internal float LineWeight = 1f;
  }

  public class Label : ARControl
  {
    public string Text { get; set; } = "";
  }

  /// <summary>A text box shows Text; with a DataField it is bound to the current record before Format runs.</summary>
  public class TextBox : ARControl
  {
    private object value;

    public string DataField { get; set; } = "";
    public string OutputFormat { get; set; } = "";
    public string Text { get; set; } = "";
    internal PageField PageField;

    /// <summary>The bound value, typed as the data source gives it; setting it also sets Text.</summary>
    public object Value
    {
      get { return value; }
      set { this.value = value; Text = FormatValue(value, OutputFormat); }
    }

    internal static string FormatValue(object value, string format)
    {
      if (value == null)
        return "";
      if (!string.IsNullOrEmpty(format) && value is System.IFormattable formattable && !(value is string))
        return formattable.ToString(format, System.Globalization.CultureInfo.CurrentCulture);
      return value.ToString();
    }
  }

  /// <summary>Rich text is shown as its plain text.</summary>
  public class RichTextBox : TextBox { }

  /// <summary>A line from (Left, Top) to (Left + Width, Top + Height).</summary>
  public class Line : ARControl { }

  /// <summary>A rectangle, outlined in ForeColor and filled with BackColor.</summary>
  public class Shape : ARControl { }

  /// <summary>An image drawn into the box, scaled to fit with its aspect kept.</summary>
  public class Picture : ARControl
  {
    public Image Image { get; set; }
  }

  /// <summary>A report run inline at this place, with its own data source; the section grows to hold it.</summary>
  public class SubReport : ARControl
  {
    public ActiveReport Report { get; set; }
  }

  /// <summary>Content of the section below this control's Top starts on a new page.</summary>
  public class PageBreak : ARControl { }
}
