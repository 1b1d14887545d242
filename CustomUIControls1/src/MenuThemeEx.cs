/*
 * Themes an existing ContextMenuStrip in place. The constructor loads the four button images from
 * CustomTheme, and Setup walks the strip's items and one level of their drop-down items,
 * registering each by name in m_infoTable and attaching mouse and paint handlers. The mouse
 * handlers set or clear that entry's hover flag and invalidate the item, and menuStripItem_Paint
 * reads the flag to choose the pressed or released drop image and the text colour. Items deeper
 * than the first drop-down level are not registered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CustomUIControls1
{
    // ------------------------------------------------------------------------------------
    public class MenuThemeEx
    {
        // ------------------------------------------------------------------------------------
        private ContextMenuStrip m_menu;    // a copy of the menustrip.
        private Bitmap _buttonDown;
        private Bitmap _buttonUp;
        private Bitmap _buttonDropDown;
        private Bitmap _buttonDropUp;
        /// <summary>
        /// Keyed by item name; Setup gives unnamed items a generated name first, so every entry has
        /// a key.
        /// </summary>
        private Dictionary<string, MenuHoverInfo> m_infoTable = new Dictionary<string, MenuHoverInfo>();

        // ------------------------------------------------------------------------------------
        public MenuThemeEx(ContextMenuStrip menu)
        {
            m_infoTable = new Dictionary<string, MenuHoverInfo>();
            _buttonDown = CustomTheme.GetTopMenuImage_ButtonDown();
            _buttonUp = CustomTheme.GetTopMenuImage_ButtonUp();
            _buttonDropDown = CustomTheme.GetDropMenuImage_ButtonDown();
            _buttonDropUp = CustomTheme.GetDropMenuImage_ButtonUp();
            Setup(menu);
        }

        // ------------------------------------------------------------------------------------
        private void Setup(ContextMenuStrip menu)
        {
            // One counter numbers both top items and child items that lack names, so generated
            // names don't repeat: two unnamed top items and one unnamed child become item_0,
            // item_1 and subitem_2.
            int cnt = 0;
            m_menu = menu;
            menu.Renderer = new ThemedMenuRenderer();
            MenuHoverInfo hoverinfo = null;
            foreach (ToolStripItem subitem in menu.Items)
            {
                if (subitem.Name == null || subitem.Name.Length < 1)
                {
                    subitem.Name = string.Format("item_{0}", cnt);
                    cnt++;
                }
                // The index is the table size minus one, so the first entry gets -1 and the second
                // 0. A name already in the table, given or generated, makes Add throw
                // ArgumentException.
                hoverinfo = new MenuHoverInfo(m_infoTable.Count - 1, subitem.Name, "", "", true);
                m_infoTable.Add(subitem.Name, hoverinfo);

                // Handlers go on every top-level ToolStripItem, but each handler casts the sender
                // to ToolStripMenuItem.
                subitem.MouseHover += new EventHandler(menuStripItem_MouseHover);
                subitem.MouseLeave += new EventHandler(menuStripItem_MouseLeave);
                subitem.MouseEnter += new EventHandler(menuStripItem_MouseEnter);
                subitem.Paint += new PaintEventHandler(menuStripItem_Paint);
            }
            // This loop casts every top-level item to ToolStripMenuItem, so a separator at the top
            // level throws InvalidCastException; non-menu entries inside drop-downs are skipped.
            foreach (ToolStripMenuItem topitem in menu.Items)
            {
                // Each drop-down gets its own renderer, so the children draw with the theme too.
                topitem.DropDown.Renderer = new ThemedMenuRenderer();
                foreach (ToolStripItem dropitem in topitem.DropDownItems)
                {
                    ToolStripMenuItem subitem = dropitem as ToolStripMenuItem;
                    if (subitem == null)
                        continue;
                    if (subitem.Name == null || subitem.Name.Length < 1)
                    {
                        subitem.Name = string.Format("subitem_{0}", cnt);
                        cnt++;
                    }
                    hoverinfo = new MenuHoverInfo(m_infoTable.Count - 1, subitem.Name, "", "", true);
                    m_infoTable.Add(subitem.Name, hoverinfo);

                    subitem.MouseHover += new EventHandler(menuStripItem_MouseHover);
                    subitem.MouseLeave += new EventHandler(menuStripItem_MouseLeave);
                    subitem.MouseEnter += new EventHandler(menuStripItem_MouseEnter);
                    subitem.Paint += new PaintEventHandler(menuStripItem_Paint);
                }
            }
        }

        // ------------------------------------------------------------------------------------
        private void menuStripItem_Paint(object sender, PaintEventArgs e)
        {
            int delta_down = e.ClipRectangle.Height / 2;
            int triangle_width = 8;
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            int topheight = _buttonDown.Height;
            // Text is drawn as it is, so an '&' or '_' in it appears literally, unlike in
            // MenuTheme's drop-down painting.
            string itemtext = item.Text;
            e.ClipRectangle.Offset(1, 0);

            // The drop image keeps its width and is stretched to the clip height.
            Size rectsize = _buttonDropUp.Size;
            rectsize.Height = e.ClipRectangle.Height;
            Rectangle r = new Rectangle(new Point(0, 0), rectsize);
            Brush txt_brush;

            string key = item.Name;
            // Hover selects the pressed image with black text, otherwise the released image with
            // white text. Disabled items use the theme's disabled brush either way, and items with
            // children get a triangle 15 pixels from the clip's right edge.
            if (m_infoTable[key]._bOverItem)
            {
                if (item.Enabled)
                    txt_brush = Brushes.Black;
                else
                    txt_brush = CustomTheme.GetDisabledMenuItemColor();
                e.Graphics.DrawImage(_buttonDropDown, r);
                e.Graphics.DrawString(itemtext, item.Font, txt_brush, 25, 3);
                if (item.HasDropDownItems)
                    DrawingFunctions.DrawMenuTriangle(e.Graphics, e.ClipRectangle.Width - 15, delta_down, triangle_width, false);
            }
            else
            {
                if (item.Enabled)
                    txt_brush = Brushes.White;
                else
                    txt_brush = CustomTheme.GetDisabledMenuItemColor();
                e.Graphics.DrawImage(_buttonDropUp, r);
                e.Graphics.DrawString(itemtext, item.Font, txt_brush, 25, 3);

                if (item.HasDropDownItems)
                    DrawingFunctions.DrawMenuTriangle(e.Graphics, e.ClipRectangle.Width - 15, delta_down, triangle_width, true);
            }
        }

        // ------------------------------------------------------------------------------------
        private void menuStripItem_MouseEnter(object sender, EventArgs e)
        {
            ToolStripMenuItem msi = (ToolStripMenuItem)sender;
            // Enter and hover both set the flag; Invalidate queues a repaint that reads it.
            m_infoTable[msi.Name]._bOverItem = true;
            msi.Invalidate();
        }

        // ------------------------------------------------------------------------------------
        private void menuStripItem_MouseLeave(object sender, EventArgs e)
        {
            ToolStripMenuItem msi = (ToolStripMenuItem)sender;
            // Cleared on leave, so the next paint uses the released image.
            m_infoTable[msi.Name]._bOverItem = false;
            msi.Invalidate();
        }

        // ------------------------------------------------------------------------------------
        private void menuStripItem_MouseHover(object sender, EventArgs e)
        {
            ToolStripMenuItem msi = (ToolStripMenuItem)sender;
            m_infoTable[msi.Name]._bOverItem = true;
            msi.Invalidate();
        }
        // ------------------------------------------------------------------------------------
    }
}
