// Stand-in for the DataDynamics ActiveReports report engine: the rendered document, a list of pages made of
// simple drawing items (text lines, lines, boxes, images) in inches, which the viewer and the exports draw.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DataDynamics.ActiveReports.Document
{
  public enum PageOrientation { Default, Portrait, Landscape }

  public class Document : IDisposable
  {
    internal readonly List<Page> Pages = new List<Page>();
    internal readonly List<Image> OwnedImages = new List<Image>();
    internal event EventHandler Changed;

    internal void SetPages(List<Page> pages, IEnumerable<Image> images)
    {
      Clear();
      Pages.AddRange(pages);
      OwnedImages.AddRange(images);
      Changed?.Invoke(this, EventArgs.Empty);
    }

    private void Clear()
    {
      foreach (Image image in OwnedImages)
        image.Dispose();
      OwnedImages.Clear();
      Pages.Clear();
    }

    public void Dispose()
    {
      Clear();
      Changed?.Invoke(this, EventArgs.Empty);
    }
  }

  internal sealed class Page
  {
    internal float Width, Height;
    internal readonly List<PageItem> Items = new List<PageItem>();
  }

  internal enum ItemKind { Text, Line, Box, Image }
  internal enum PageField { None, Number, Count }

  /// <summary>One drawing item; X, Y, W, H in inches from the page's (or, while laying out, the band's) top left.</summary>
  internal sealed class PageItem
  {
    internal ItemKind Kind;
    internal float X, Y, W, H;
    internal string[] Lines;
    internal FontSpec Font;
    internal StringAlignment Align;
    internal Color Fore = Color.Black, Back = Color.Transparent;
    internal float Weight = 1f;
    internal Image Image;
    internal PageField Field;

    internal PageItem At(float dx, float dy)
    {
      PageItem copy = (PageItem)MemberwiseClone();
      copy.X += dx;
      copy.Y += dy;
      return copy;
    }
  }

  internal sealed class FontSpec
  {
    internal string Name = "Arial";
    internal float Size = 10f;
    internal bool Bold, Italic;
  }
}
