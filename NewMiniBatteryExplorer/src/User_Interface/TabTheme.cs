/*
 * Custom-paints a WinForms TabControl with the current theme's images and brushes.
 * CustomizeTabControl must run first: it turns on fixed-size owner drawing, hooks OnDrawItem to
 * DrawItem, and builds reg, the area above the pages with each tab's rectangle cut out. From then
 * on each DrawItem event goes to OnDrawItem, which trims the bounds and calls DrawSelectedTab.
 * That method repaints the strip around the tabs and the area below, then draws the tab image and
 * its centered caption.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using System.Windows.Forms;
using System.Drawing;
using System.Resources;





namespace NewMiniBatteryExplorer.User_Interface
{
  public class TabTheme
    {
   
      public List<Rectangle> _ItemBounds = new List<Rectangle>();
      public Rectangle BackRect;
      /// <summary>
      /// Applied as ItemSize with SizeMode Fixed, so every tab header is 125 by 32 pixels whatever
      /// its caption length.
      /// </summary>
      public Size _TabSize = new Size(125, 32);
      public Font _TextFont = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
      public Region reg;
      /// <summary>
      /// Array copy of _ItemBounds, one rectangle per tab, in tab order.
      /// </summary>
      public Rectangle[] rts;
      public TabTheme()
		{
		}

      public void CustomizeTabControl(ref TabControl tabCtrl)
      {
     

     
          tabCtrl.BackColor = CustomUIControls1.CustomTheme.GetCurrentThemebackgroundColor();

          tabCtrl.Appearance = TabAppearance.Normal;
          // Owner drawing makes the control raise DrawItem once per tab, leaving all header
          // painting to OnDrawItem.
          tabCtrl.DrawMode = TabDrawMode.OwnerDrawFixed;
          tabCtrl.DrawItem += this.OnDrawItem;
          tabCtrl.SizeMode = TabSizeMode.Fixed;
          tabCtrl.ItemSize = _TabSize;
          tabCtrl.MouseLeave += OnMouseLeave;
          tabCtrl.DrawItem += this.OnDrawItem;

          // Tab bounds are captured once here, for reg only: before the control is laid out, Mono
          // gives empty tab rectangles, so DrawSelectedTab asks for each tab's bounds when it paints.
          _ItemBounds = new List<Rectangle>(tabCtrl.TabCount);

          BackRect = new Rectangle(tabCtrl.Left, tabCtrl.Top , tabCtrl.Width, tabCtrl.Top - 3);

          reg = new Region(BackRect);



          for (int i = 0; i < tabCtrl.TabCount; i++)
          {
              Rectangle r = tabCtrl.GetTabRect(i);

              _ItemBounds.Add(r);
          }


          rts = _ItemBounds.ToArray();

          // TabPages.Count equals TabCount, so every index stays inside rts.
          for (int i = 0; i < tabCtrl.TabPages.Count; i++)
          {

              reg.Exclude(rts[i]);




          }

      
      }

      public void DrawSelectedTab(ref TabControl tabCtrl, Graphics g, int index, Rectangle r, bool bSelected)
      {

          Brush ThemeBackBrush = CustomUIControls1.CustomTheme.GetCurrentBackBrush();
          Brush WhiteBrush = Brushes.White;
         
          Brush BlackBrush = Brushes.Black;
          
          StringFormat sf = new StringFormat();
          sf.Alignment = StringAlignment.Center;

          int maxpageIndex = tabCtrl.TabPages.Count - 1;


          // Reads page 0, so the control needs at least one page; that page's Top marks where the
          // tab strip ends.
          int topofpage = tabCtrl.TabPages[0].Top;

          // Strip from one pixel below the control's top to three pixels above the first page;
          // with Top 10 and page top 36 the height is 33.
          Rectangle rr = new Rectangle(tabCtrl.Left, tabCtrl.Top + 1, tabCtrl.Width, topofpage - 3);

          Region rrr = new Region(rr);


          for (int i = 0; i < tabCtrl.TabPages.Count; i++)
          {

              // Cutting out every tab keeps the fill from painting over headers already drawn.
              rrr.Exclude(tabCtrl.GetTabRect(i));
          }

          g.FillRegion(CustomUIControls1.CustomTheme.GetCurrentBackBrush(), rrr);

          Rectangle brect = new Rectangle(tabCtrl.Left - 5, tabCtrl.Top + CustomUIControls1.CustomTheme.GetTabOutImage().Height + 3, tabCtrl.Width + 3, tabCtrl.Height);

          g.FillRectangle(ThemeBackBrush, brect);
         
          string tabname = tabCtrl.TabPages[index].Text;

          if (bSelected == true)
          {

              g.DrawImage(CustomUIControls1.CustomTheme.GetTabOverImage(), r.X, r.Y, r.Width, r.Height + 3);
              // r is a copy, so moving the caption 15 pixels down leaves the caller's rectangle
              // unchanged; for a tab at Y 2 the text box starts at 17.
              r.Y += 15;
              g.DrawString(tabname, _TextFont, BlackBrush, r, sf);
          }
          else
          {
              g.DrawImage(CustomUIControls1.CustomTheme.GetTabOutImage(), r.X, r.Y, r.Width, r.Height + 5);
              r.Y += 15;
              g.DrawString(tabname, _TextFont, WhiteBrush, r, sf);



          }

          sf.Dispose();
          rrr.Dispose();
      }

      public void OnDrawItem(object sender, DrawItemEventArgs e)
      {
          try
          {
              TabControl tabCtrl = (TabControl)sender;
              Rectangle tabrect = e.Bounds;



              // Shaves one pixel off the height; DrawSelectedTab then stretches the image a few
              // pixels past it.
              tabrect = new Rectangle(tabrect.X, tabrect.Y, tabrect.Width, tabrect.Height - 1);
              if (e.Index == tabCtrl.SelectedIndex)
              {
                  DrawSelectedTab(ref tabCtrl, e.Graphics, e.Index, tabrect, true);
              }
              else
              {
                  DrawSelectedTab(ref tabCtrl, e.Graphics, e.Index, tabrect, false);
              }

          }
          catch (Exception ex)
          {

          }
      }

      private void OnMouseLeave(object sender, EventArgs e)
      {


      }



      }

}
