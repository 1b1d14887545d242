// Stand-in for the DataDynamics ActiveReports report engine: fonts and drawing. Text is measured and drawn with
// the DejaVu TrueType fonts (Debian package fonts-dejavu-core; the oblique faces, from fonts-dejavu-extra, are
// used when present). Pages are drawn with System.Drawing for the viewer and with PDFsharp for PDF export.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DataDynamics.ActiveReports.Document;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace DataDynamics.ActiveReports
{
  internal sealed class Fonts : IFontResolver
  {
    private const string Folder = "/usr/share/fonts/truetype/dejavu";
    private static readonly Dictionary<string, XFont> cache = new Dictionary<string, XFont>();
    private static XGraphics measure;

    static Fonts()
    {
      if (GlobalFontSettings.FontResolver == null)
        GlobalFontSettings.FontResolver = new Fonts();
    }

    /// <summary>The DejaVu family that stands for a font name: Mono for fixed-pitch names, Serif for serif names,
    /// else Sans.</summary>
    internal static string Family(string name)
    {
      string n = (name ?? "").ToLowerInvariant();
      if (n.Contains("mono") || n.Contains("courier") || n.Contains("console"))
        return "DejaVu Sans Mono";
      return n.Contains("serif") && !n.Contains("sans") || n.Contains("times") ? "DejaVu Serif" : "DejaVu Sans";
    }

    public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
    {
      string file = Family(familyName).Replace(" ", "");
      string style = bold && italic ? "-BoldOblique" : bold ? "-Bold" : italic ? "-Oblique" : "";
      if (file == "DejaVuSerif" && italic)
        style = bold ? "-BoldItalic" : "-Italic";
      bool found = File.Exists(Path.Combine(Folder, file + style + ".ttf"));
      return new FontResolverInfo(found ? file + style : file, bold && !found, italic && !found);
    }

    public byte[] GetFont(string faceName)
    {
      string path = Path.Combine(Folder, faceName + ".ttf");
      if (!File.Exists(path))
        throw new FileNotFoundException("Report fonts missing: install the Debian package fonts-dejavu-core", path);
      return File.ReadAllBytes(path);
    }

    internal static XFont Pdf(FontSpec f)
    {
      string key = f.Name + "|" + f.Size + "|" + f.Bold + "|" + f.Italic;
      lock (cache)
      {
        if (!cache.TryGetValue(key, out XFont font))
          cache[key] = font = new XFont(Family(f.Name), f.Size,
            (f.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (f.Italic ? XFontStyleEx.Italic : XFontStyleEx.Regular));
        return font;
      }
    }

    /// <summary>Line height in inches.</summary>
    internal static float LineHeight(FontSpec f)
    {
      return (float)Pdf(f).GetHeight() / 72f;
    }

    private static float TextWidth(string text, FontSpec f)
    {
      lock (cache)
      {
        if (measure == null)
          measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
        return (float)measure.MeasureString(text, Pdf(f)).Width / 72f;
      }
    }

    /// <summary>Breaks text into lines that fit width (inches), at spaces and line breaks.</summary>
    internal static string[] Wrap(string text, FontSpec f, float width)
    {
      List<string> lines = new List<string>();
      foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
      {
        string line = null;
        foreach (string word in paragraph.Split(' '))
        {
          string longer = line == null ? word : line + " " + word;
          if (line != null && TextWidth(longer, f) > width)
          {
            lines.Add(line);
            line = word;
          }
          else
            line = longer;
        }
        lines.Add(line ?? "");
      }
      return lines.ToArray();
    }
  }

  /// <summary>Draws a page with System.Drawing, in points (1/72 inch) of world space.</summary>
  internal static class GdiPainter
  {
    internal static void Draw(Graphics g, Page page)
    {
      foreach (PageItem i in page.Items)
      {
        RectangleF r = new RectangleF(i.X * 72, i.Y * 72, i.W * 72, i.H * 72);
        switch (i.Kind)
        {
          case ItemKind.Text:
            using (Font font = new Font(Fonts.Family(i.Font.Name), i.Font.Size,
              (i.Font.Bold ? FontStyle.Bold : 0) | (i.Font.Italic ? FontStyle.Italic : 0), GraphicsUnit.World))
            using (Brush brush = new SolidBrush(i.Fore))
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { Alignment = i.Align })
            {
              float lineHeight = Fonts.LineHeight(i.Font) * 72;
              for (int n = 0; n < i.Lines.Length; n++)
                g.DrawString(i.Lines[n], font, brush, new RectangleF(r.X, r.Y + n * lineHeight, r.Width, lineHeight + 2), format);
            }
            break;
          case ItemKind.Line:
            using (Pen pen = new Pen(i.Fore, i.Weight))
              g.DrawLine(pen, r.X, r.Y, r.Right, r.Bottom);
            break;
          case ItemKind.Box:
            if (i.Back.A > 0)
              using (Brush brush = new SolidBrush(i.Back))
                g.FillRectangle(brush, r);
            if (i.Fore.A > 0)
              using (Pen pen = new Pen(i.Fore, i.Weight))
                g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            break;
          case ItemKind.Image:
            g.DrawImage(i.Image, Fit(i.Image, r));
            break;
        }
      }
    }

    /// <summary>The largest rectangle of the image's aspect inside box, at its top left.</summary>
    internal static RectangleF Fit(Image image, RectangleF box)
    {
      float scale = Math.Min(box.Width / image.Width, box.Height / image.Height);
      return new RectangleF(box.X, box.Y, image.Width * scale, image.Height * scale);
    }
  }

  /// <summary>Draws a page with PDFsharp, in points.</summary>
  internal static class PdfPainter
  {
    internal static void Draw(XGraphics g, Page page, Dictionary<Image, XImage> images)
    {
      foreach (PageItem i in page.Items)
      {
        XRect r = new XRect(i.X * 72, i.Y * 72, i.W * 72, i.H * 72);
        switch (i.Kind)
        {
          case ItemKind.Text:
            XFont font = Fonts.Pdf(i.Font);
            double lineHeight = font.GetHeight();
            XStringFormat format = i.Align == StringAlignment.Center ? XStringFormats.TopCenter
              : i.Align == StringAlignment.Far ? XStringFormats.TopRight : XStringFormats.TopLeft;
            for (int n = 0; n < i.Lines.Length; n++)
              if (i.Lines[n].Length > 0)
                g.DrawString(i.Lines[n], font, new XSolidBrush(Color(i.Fore)), new XRect(r.X, r.Y + n * lineHeight, r.Width, lineHeight), format);
            break;
          case ItemKind.Line:
            g.DrawLine(new XPen(Color(i.Fore), i.Weight), r.X, r.Y, r.Right, r.Bottom);
            break;
          case ItemKind.Box:
            if (i.Back.A > 0)
              g.DrawRectangle(new XSolidBrush(Color(i.Back)), r);
            if (i.Fore.A > 0)
              g.DrawRectangle(new XPen(Color(i.Fore), i.Weight), r);
            break;
          case ItemKind.Image:
            if (!images.TryGetValue(i.Image, out XImage image))
            {
              MemoryStream png = new MemoryStream();
              i.Image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
              png.Position = 0;
              images[i.Image] = image = XImage.FromStream(png);
            }
            RectangleF fit = GdiPainter.Fit(i.Image, new RectangleF((float)r.X, (float)r.Y, (float)r.Width, (float)r.Height));
            g.DrawImage(image, new XRect(fit.X, fit.Y, fit.Width, fit.Height));
            break;
        }
      }
    }

    private static XColor Color(System.Drawing.Color c)
    {
      return XColor.FromArgb(c.A, c.R, c.G, c.B);
    }
  }
}
