// Stand-in for the DataDynamics ActiveReports report engine: the run engine. It raises the report's events,
// walks the records of its data source through the sections (report header, group headers, detail, group
// footers, report footer), binds the text boxes, runs sub-reports inline, and cuts the result into horizontal
// strips, which it then lays onto pages with the page header and footer.
//
// Order of one run: ReportStart, DataInitialize, (data opened) NoData if there are no records (Cancel() there
// ends the run empty), then per section: fields bound, Format, BeforePrint. Pages: PageStart, page header Format
// at the start of each page, page footer Format at its end. ReportEnd comes last, after the pages are made.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DataDynamics.ActiveReports.DataSources;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
  /// <summary>A horizontal slice of output: items relative to its top, or a page-break mark.</summary>
  internal sealed class Strip
  {
    internal float Height;
    internal bool NewPage;
    internal readonly List<PageItem> Items = new List<PageItem>();
  }

  internal sealed class Engine
  {
    private readonly Dictionary<Image, Image> copies = new Dictionary<Image, Image>();

    internal void RunReport(ActiveReport report)
    {
      List<Strip> body = Body(report, report.PrintWidth, null);
      List<Page> pages = report.Cancelled ? new List<Page>() : Paginate(report, body);
      report.Document.SetPages(pages, copies.Values);
      report.Raise("ReportEnd");
    }

    private List<Strip> Body(ActiveReport r, float width, object parentRecord)
    {
      List<Strip> strips = new List<Strip>();
      r.Cancelled = false;
      r.Raise("ReportStart");
      r.Raise("DataInitialize");
      r.Source = r.DataSource as IRecordSource;
      int count = r.Source == null ? 1 : r.Source.Open(parentRecord);
      if (count == 0)
      {
        r.Raise("NoData");
        if (r.Cancelled)
          return strips;
      }
      List<Section> all = r.Sections.List;
      List<Section> heads = all.FindAll(s => s is GroupHeader);
      List<Section> feet = all.FindAll(s => s is GroupFooter);
      Detail detail = (Detail)all.Find(s => s is Detail);
      Func<int, Section> footerOf = k => heads.Count - 1 - k < feet.Count ? feet[heads.Count - 1 - k] : null;
      Emit(r, all.Find(s => s is ReportHeader), strips);
      object[] keys = new object[heads.Count];
      List<Strip> row = new List<Strip>();
      for (int i = 0; i < count; i++)
      {
        r.Source?.Seek(i);
        int level = heads.Count;
        for (int k = 0; k < heads.Count; k++)
          if (i == 0 || !Equals(r.FieldValue(heads[k].DataField), keys[k])) { level = k; break; }
        if (level < heads.Count)
        {
          FlushColumns(row, width, detail, strips);
          if (i > 0)
          {
            r.Source.Seek(i - 1);
            for (int k = heads.Count - 1; k >= level; k--)
              Emit(r, footerOf(k), strips);
            r.Source.Seek(i);
          }
          for (int k = level; k < heads.Count; k++)
          {
            keys[k] = r.FieldValue(heads[k].DataField);
            Emit(r, heads[k], strips);
          }
        }
        if (detail == null || detail.ColumnCount <= 1)
          Emit(r, detail, strips);
        else
        {
          List<Strip> record = new List<Strip>();
          Emit(r, detail, record);
          row.Add(Stack(record));
          if (row.Count == detail.ColumnCount)
            FlushColumns(row, width, detail, strips);
        }
      }
      FlushColumns(row, width, detail, strips);
      if (count > 0)
        for (int k = heads.Count - 1; k >= 0; k--)
          Emit(r, footerOf(k), strips);
      Emit(r, all.Find(s => s is ReportFooter), strips);
      return strips;
    }

    private void Emit(ActiveReport r, Section section, List<Strip> strips)
    {
      if (section == null)
        return;
      foreach (ARControl control in section.Controls.List)
        if (control is TextBox box && !string.IsNullOrEmpty(box.DataField) && r.Source != null)
          box.Value = r.Source.Value(box.DataField);
      section.RaiseFormat();
      if (section.Visible)
        strips.AddRange(Lay(r, section));
    }

    /// <summary>Cuts a formatted section at its sub-reports and page breaks. Each static control goes into the
    /// band whose top is the last one at or above its Top; a sub-report's output follows the band above it.</summary>
    private List<Strip> Lay(ActiveReport r, Section section)
    {
      List<Strip> strips = new List<Strip>();
      List<ARControl> visible = section.Controls.List.FindAll(c => c.Visible);
      List<ARControl> cuts = visible.Where(c => c is SubReport || c is PageBreak).OrderBy(c => c.Top).ToList();
      List<ARControl> rest = visible.Where(c => !(c is SubReport || c is PageBreak)).ToList();
      float top = 0;
      foreach (ARControl cut in cuts)
      {
        float next = Math.Max(top, cut.Top + (cut is SubReport ? cut.Height : 0));
        strips.Add(Band(rest.FindAll(c => c.Top < next), top, cut.Top - top));
        rest.RemoveAll(c => c.Top < next);
        if (cut is PageBreak)
          strips.Add(new Strip { NewPage = true });
        else if (((SubReport)cut).Report is ActiveReport sub)
        {
          foreach (Strip s in Body(sub, cut.Width, r.Source?.Current))
            strips.Add(Shift(s, cut.Left));
          sub.Raise("ReportEnd");
        }
        top = next;
      }
      strips.Add(Band(rest, top, section.Height - top));
      strips.RemoveAll(s => !s.NewPage && s.Height <= 0 && s.Items.Count == 0);
      return strips;
    }

    private Strip Band(List<ARControl> controls, float top, float height)
    {
      Strip strip = new Strip { Height = Math.Max(0, height) };
      foreach (ARControl c in controls)
      {
        float drawn = AddItems(c, c.Top - top, strip.Items);
        if (drawn > c.Height)
          strip.Height = Math.Max(strip.Height, c.Top - top + drawn);
      }
      return strip;
    }

    /// <summary>Adds the drawing of one control at band height y and returns the height it takes.</summary>
    private float AddItems(ARControl c, float y, List<PageItem> items)
    {
      PageItem item = new PageItem { X = c.Left, Y = y, W = c.Width, H = c.Height, Fore = c.ForeColor, Back = c.BackColor, Weight = c.LineWeight };
      switch (c)
      {
        case Label label:
          return AddText(item, c, label.Text, PageField.None, items);
        case TextBox box:
          return AddText(item, c, box.Text, box.PageField, items);
        case Line _:
          item.Kind = ItemKind.Line;
          break;
        case Shape _:
          item.Kind = ItemKind.Box;
          break;
        case Picture picture:
          if (picture.Image == null)
            return c.Height;
          item.Kind = ItemKind.Image;
          if (!copies.TryGetValue(picture.Image, out item.Image))
            copies[picture.Image] = item.Image = new Bitmap(picture.Image);
          break;
      }
      items.Add(item);
      return c.Height;
    }

    private float AddText(PageItem item, ARControl c, string text, PageField field, List<PageItem> items)
    {
      float lineHeight = Fonts.LineHeight(c.Font);
      string[] lines = Fonts.Wrap(text ?? "", c.Font, c.Width);
      if (c.CanGrow)
        item.H = Math.Max(c.Height, lines.Length * lineHeight);
      else
        lines = lines.Take(Math.Max(1, (int)(c.Height / lineHeight + 0.01f))).ToArray();
      if (c.BackColor.A > 0)
        items.Add(new PageItem { Kind = ItemKind.Box, X = item.X, Y = item.Y, W = item.W, H = item.H, Fore = Color.Transparent, Back = c.BackColor });
      item.Kind = ItemKind.Text;
      item.Back = Color.Transparent;
      item.Lines = lines;
      item.Font = c.Font;
      item.Align = c.Align;
      item.Field = field;
      items.Add(item);
      return item.H;
    }

    private static Strip Shift(Strip s, float dx)
    {
      Strip moved = new Strip { Height = s.Height, NewPage = s.NewPage };
      moved.Items.AddRange(s.Items.Select(i => i.At(dx, 0)));
      return moved;
    }

    /// <summary>One record of a multi-column detail, as a single strip.</summary>
    private static Strip Stack(List<Strip> strips)
    {
      Strip one = new Strip();
      foreach (Strip s in strips)
      {
        one.Items.AddRange(s.Items.Select(i => i.At(0, one.Height)));
        one.Height += s.Height;
      }
      return one;
    }

    /// <summary>Lays the pending records of a multi-column detail side by side, across then down.</summary>
    private static void FlushColumns(List<Strip> row, float width, Detail detail, List<Strip> strips)
    {
      if (row.Count == 0)
        return;
      Strip line = new Strip();
      for (int col = 0; col < row.Count; col++)
      {
        line.Items.AddRange(row[col].Items.Select(i => i.At(col * width / detail.ColumnCount, 0)));
        line.Height = Math.Max(line.Height, row[col].Height);
      }
      strips.Add(line);
      row.Clear();
    }

    private List<Page> Paginate(ActiveReport r, List<Strip> body)
    {
      List<Page> pages = new List<Page>();
      PageSettings settings = r.PageSettings;
      bool landscape = settings.Orientation == PageOrientation.Landscape;
      float pageWidth = landscape ? 11f : settings.PaperWidth, pageHeight = landscape ? 8.5f : settings.PaperHeight;
      float left = Math.Max(0.25f, (pageWidth - r.PrintWidth) / 2);
      Section header = r.Sections.List.Find(s => s is PageHeader), footer = r.Sections.List.Find(s => s is PageFooter);
      float bodyBottom = pageHeight - settings.BottomMargin - (footer != null && footer.Visible ? footer.Height : 0);
      float bodyTop = 0, y = 0;
      Page page = null;
      bool breakPending = false;

      Func<List<Strip>, float, float> place = (strips, at) =>
      {
        foreach (Strip s in strips)
        {
          page.Items.AddRange(s.Items.Select(i => i.At(left, at)));
          at += s.Height;
        }
        return at;
      };
      Action finish = () =>
      {
        List<Strip> strips = new List<Strip>();
        Emit(r, footer, strips);
        place(strips, pageHeight - settings.BottomMargin - strips.Sum(s => s.Height));
        pages.Add(page);
      };
      Action start = () =>
      {
        page = new Page { Width = pageWidth, Height = pageHeight };
        r.Raise("PageStart");
        List<Strip> strips = new List<Strip>();
        Emit(r, header, strips);
        y = bodyTop = place(strips, settings.TopMargin);
        breakPending = false;
      };

      foreach (Strip s in body)
      {
        if (s.NewPage)
        {
          breakPending |= page != null && y > bodyTop;
          continue;
        }
        if (page == null || breakPending || (y + s.Height > bodyBottom && y > bodyTop))
        {
          if (page != null)
            finish();
          start();
        }
        y = place(new List<Strip> { s }, y);
      }
      if (page == null)
        start();
      finish();
      for (int n = 0; n < pages.Count; n++)
        foreach (PageItem item in pages[n].Items.Where(i => i.Field != PageField.None))
          item.Lines = new[] { (item.Field == PageField.Number ? n + 1 : pages.Count).ToString() };
      return pages;
    }
  }
}
