/*
 * Themes a ToolStrip with bitmap buttons by hooking paint and mouse events onto each item it
 * creates or adopts. Every registered item gets a MenuHoverInfo in menu_indexes, keyed by its
 * name. The mouse handlers set or clear that entry's hover flag and invalidate the item, and the
 * paint handlers read the flag to pick the pressed or released image and the text colour. Callers
 * set the images, then call SetMainMenuStrip, then add or adopt items, because item creation and
 * the load handler read the image sizes and the strip. Lookups by name go through FindItems, which
 * searches the whole item tree, and the methods act on the first match.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace CustomUIControls1
{
    public class MenuTheme
    {
        // ---------------------------------------------
        bool _bContext;
        /// <summary>
        /// Keyed by item name, so names must be unique across the whole menu; a repeated name makes
        /// Dictionary.Add throw ArgumentException when the item is registered.
        /// </summary>
        private Dictionary<string, MenuHoverInfo> menu_indexes = new Dictionary<string, MenuHoverInfo>();
        ToolStripMenuItem TempCurrentItem = new ToolStripMenuItem();
        /// <summary>
        /// Fixed at 200 slots, indexed by MenuItemIndex or by the index passed to SetMenuItem; an
        /// index of 200 or more throws IndexOutOfRangeException.
        /// </summary>
        ToolStripMenuItem[] MyMenuItems = new ToolStripMenuItem[200];
        /// <summary>
        /// Advanced by the callers of MakeMenuItem after registration, not by MakeMenuItem itself,
        /// so the slot written and the index stored in the hover entry are the same number.
        /// </summary>
        int MenuItemIndex = 0;
        public ToolStrip _menu;
        UserControl _ctrl;
        Bitmap _buttonDown;
        Bitmap _buttonUp;
        Bitmap _buttonDropDown;
        Bitmap _buttonDropUp;
        SolidBrush WhiteBrush = new SolidBrush(Color.White);
        SolidBrush BlackBrush = new SolidBrush(Color.Black);

        // ---------------------------------------------
        public MenuTheme(bool bContext)
        {
            // True selects the context-menu look: top items then get the drop-down paint handler
            // instead of OnTopItemsPaint.
            _bContext = bContext;
        }

        // ---------------------------------------------
        public void SetMainMenuStrip(ToolStrip menu, UserControl ctrl)
        {
            _menu = menu;
            _ctrl = ctrl;
            // Both hooks dereference _menu and _ctrl, so they can run only after the two fields
            // are set.
            AddMenuLeave();
            AddOnControlPaint();
        }

        // ---------------------------------------------
        public void OnLoad(object sender, EventArgs e)
        {
            // _buttonUp must be set before load, as it becomes the strip's background.
            _menu.BackgroundImage = _buttonUp;
            _menu.Top = 0;
            // Needs at least one item on the strip; the strip and the hosting control both take
            // the first item's height, which MakeMenuItem and SetMenuItem set to the released top
            // image's height.
            _menu.Height = _menu.Items[0].Height;
            _ctrl.Height = _menu.Height;
        }

        // ---------------------------------------------
        public void SetTopMenuMouseImages(Bitmap buttonDown, Bitmap buttonUp)
        {
            _buttonDown = buttonDown;
            _buttonUp = buttonUp;
        }

        // ---------------------------------------------
        public void SetDropMenuMouseImages(Bitmap buttonDown, Bitmap buttonUp)
        {
            _buttonDropDown = buttonDown;
            _buttonDropUp = buttonUp;
        }

        // ---------------------------------------------
        public void RemoveAllMenuItems()
        {

        }

        // ---------------------------------------------
        // Mono's Items.Find(key, true) only looks below items whose own name matches the key, so
        // the search goes down every drop-down here, in the order .NET's Find uses.
        private static ToolStripItem[] FindItems(ToolStripItemCollection items, string name)
        {
            // All matches at this level come first, then matches from each drop-down in collection
            // order, depth first. Example: top items A and B, where B is named "file" and A has a
            // child named "File": the result is [B, that child], because the name test is ordinal
            // and ignores case.
            List<ToolStripItem> found = new List<ToolStripItem>();
            foreach (ToolStripItem item in items)
            {
                if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
                    found.Add(item);
            }
            foreach (ToolStripItem item in items)
            {
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                    found.AddRange(FindItems(dropDown.DropDownItems, name));
            }
            return found.ToArray();
        }

        // ---------------------------------------------
        public void MenuItemClickHandler_Add(string MenuItemName, EventHandler handler)
        {
            ToolStripItem[] MyList = FindItems(_menu.Items, MenuItemName);
            // FindItems never returns null, so only the length test matters; only the first match
            // gets the handler, and an unknown name does nothing.
            if (MyList != null)
            {
                if (MyList.Length > 0)
                {
                    MyList[0].Click += handler;
                }
            }
        }

        // ---------------------------------------------
        private void AddMenuLeave()
        {
            _menu.Leave += new EventHandler(OnMainMenuLeave);   // reset all items to not be highlighted
        }

        // ---------------------------------------------
        private void AddOnControlPaint()
        {
            _ctrl.Paint += new PaintEventHandler(OnControlPaint);   // hover painting for parent control
        }

        // ---------------------------------------------
        private ToolStripMenuItem MakeMenuItem(string MenuName, string menuText)
        {
            // Each call builds a fresh item and also leaves it in TempCurrentItem.
            // SetTopMenuMouseImages must have run first, because the height comes from _buttonUp.
            TempCurrentItem = new ToolStripMenuItem();
            TempCurrentItem.Text = menuText;
            TempCurrentItem.Name = MenuName;
            TempCurrentItem.TextAlign = ContentAlignment.MiddleLeft;
            FontFamily ff = new FontFamily("Arial");
            // The size is 12 pixels whatever the screen DPI, because the unit is
            // GraphicsUnit.Pixel.
            Font ft = new Font(ff, 12, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
            TempCurrentItem.Font = ft;
            TempCurrentItem.ForeColor = Color.White;
            TempCurrentItem.Height = _buttonUp.Height;
            // Stored at the current counter value without advancing it; AddMenuTopItems and
            // AddMenuChildrenItems advance it once the item is registered.
            MyMenuItems[MenuItemIndex] = TempCurrentItem;
            return MyMenuItems[MenuItemIndex];
        }

        // ---------------------------------------------
        private Boolean SetMenuItem(string MenuItemName, string menuText, int index)
        {
            bool bHasItem = false;
            // Adopts an existing item rather than creating one: the first match by name gets the
            // same alignment, font, colour and height that MakeMenuItem gives new items, and is
            // stored at the caller's index. When no item has that name, nothing changes and false
            // is returned.
            ToolStripItem[] MyList = FindItems(_menu.Items, MenuItemName);
            if (MyList != null)
            {
                if (MyList.Length > 0)
                {
                    bHasItem = true;
                    ToolStripMenuItem TempCurrentItem = MyList[0] as ToolStripMenuItem;
                    TempCurrentItem.TextAlign = ContentAlignment.MiddleLeft;
                    FontFamily ff = new FontFamily("Arial");
                    Font ft = new Font(ff, 12, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
                    TempCurrentItem.Font = ft;
                    TempCurrentItem.ForeColor = Color.White;
                    TempCurrentItem.Height = _buttonUp.Height;
                    MyMenuItems[index] = TempCurrentItem;
                }
            }
            return bHasItem;
        }

        // ---------------------------------------------
        public void AddMenuTopItems(string MenuName, string MenuText)
        {
            bool bTop = true;
            // The item must be on the strip before AddMenuHandlers runs, because that method finds
            // it again by name in _menu.Items.
            ToolStripMenuItem NewIT = MakeMenuItem(MenuName, MenuText);
            _menu.Items.Add(NewIT);
            AddMenuHandlers(NewIT.Name, NewIT.Text, "", MenuItemIndex, bTop);
            MenuItemIndex++;
        }

        // ---------------------------------------------
        public void SetMenuTopItems(string MenuItemName, string MenuText)
        {
            // The index is the current number of registered entries, not the MenuItemIndex field,
            // which this local hides; adopting items never advances the field.
            int MenuItemIndex = menu_indexes.Count;
            bool bHasItem = false;
            bHasItem = SetMenuItem(MenuItemName, MenuText, MenuItemIndex);
            // The found flag is passed as the top-level flag, so an adopted item is wired with the
            // top-level paint and mouse handlers.
            AddMenuHandlers(MenuItemName, MenuText, "", MenuItemIndex, bHasItem);
        }

        // ---------------------------------------------
        public void MenuItemClickHandler_Remove(string MenuItemName, EventHandler handler)
        {
            ToolStripItem[] MyList = FindItems(_menu.Items, MenuItemName);
            if (MyList != null && MyList.Length > 0)
            {
                // Removing a handler that was never added leaves the event unchanged.
                MyList[0].Click -= handler;
            }
        }

        // ---------------------------------------------
        public Boolean MenuItem_GetEnabledStatus(String MenuItemName)
        {
            ToolStripItem[] MyList = FindItems(_menu.Items, MenuItemName);
            if (MyList != null)
            {
                if (MyList.Length > 0)
                {
                    return MyList[0].Enabled;
                }
            }
            // An unknown name reads as disabled.
            return false;
        }

        // ---------------------------------------------
        public void MenuItem_EnableChildren(string ParentName, Boolean bEnabled)
        {
            ToolStripItem[] MyList = FindItems(_menu.Items, ParentName);
            if (MyList != null)
            {
                if (MyList.Length > 0)
                {
                    ToolStripMenuItem dit = (ToolStripMenuItem)MyList[0];
                    // Only the direct drop-down entries of the first match change, not deeper
                    // levels. The foreach casts each entry to ToolStripMenuItem, so a separator
                    // among them throws InvalidCastException.
                    foreach (ToolStripMenuItem item in dit.DropDownItems)
                    {
                        item.Enabled = bEnabled;
                    }
                }
            }
        }

        // ---------------------------------------------
        public void MenuItem_Enable(string MenuItemName, Boolean bEnabled)
        {
            ToolStripItem[] MyList = FindItems(_menu.Items, MenuItemName);
            if (MyList != null)
            {
                if (MyList.Length > 0)
                {
                    // Items marked by MenuItem_EnablePermanent keep their state here. The test
                    // compares references, and it matches because that method stores the same
                    // interned string literal.
                    if (MyList[0].Tag != (object)"NOT_AVAIL")
                    {
                        MyList[0].Enabled = bEnabled;
                    }
                }
            }
        }

        // ---------------------------------------------
        public void MenuItem_Enable(Boolean bEnabled)
        {
            // Touches only top-level items and skips the permanent-disable check made by the named
            // overload, so marked top items are switched too.
            for (int i = 0; i < _menu.Items.Count; i++)
            {
                if (_menu.Items[i] != null)
                {
                    // Debug.WriteLine is compiled in only for builds that define DEBUG.
                    Debug.WriteLine("MenuItem_Enable: bEnabled=" + bEnabled + " MenuItem =" + _menu.Items[i].Text);

                    _menu.Items[i].Enabled = bEnabled;
                }
            }
        }

        // ---------------------------------------------
        public void MenuItem_EnablePermanent(string MenuItemName, Boolean bEnabled)
        {
            ToolStripItem[] MyList = FindItems(_menu.Items, MenuItemName);
            if (MyList != null)
            {
                if (MyList.Length > 0)
                {
                    // Sets the state directly, then records in Tag whether later MenuItem_Enable
                    // calls may change it. This overwrites any earlier Tag, including the "Node
                    // Specific" mark from AddMenuChildrenItems.
                    MyList[0].Enabled = bEnabled;
                    if (bEnabled)
                    {
                        MyList[0].Tag = "";     // set to not permanent blocked: you can call MenuItem_Enable to set enabled/disabled.                        
                    }
                    else
                    {
                        MyList[0].Tag = "NOT_AVAIL";    // set to permanently disabled.
                    }
                }
            }
        }

        // ---------------------------------------------
        public void AddMenuChildrenItems(string ParentName, string NewChildName, string NewChildText)
        {
            // Adds the child without the node-specific mark.
            AddMenuChildrenItems(ParentName, NewChildName, NewChildText, false);
        }

        public void AddMenuChildrenItems(string ParentName, string NewChildName, string NewChildText, Boolean NodeSpecificItem)
        {
            try
            {
                // An unknown parent leaves MyList empty, and MyList[0] below then throws
                // IndexOutOfRangeException, which this catch does not handle.
                ToolStripItem[] MyList = FindItems(_menu.Items, ParentName);

                ToolStripMenuItem NewIT = MakeMenuItem(NewChildName, NewChildText);

                if (NodeSpecificItem == true)
                {
                    NewIT.Tag = "Node Specific";
                }

                ToolStripMenuItem dit = (ToolStripMenuItem)MyList[0];
                dit.DropDownItems.Add(NewIT);

                // If the child's name is already registered, AddMenuHandlers throws
                // ArgumentException after the child is in the drop-down. The catch prints the
                // message, so the child stays visible without hover handlers, and the counter is
                // not advanced.
                AddMenuHandlers(NewIT.Name, NewChildText, ParentName, MenuItemIndex, false);
                MenuItemIndex++;
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
            }
        }

        // ---------------------------------------------
        public void RenameMenuItemText(string str_parent_name, string str_child_name, string str_new_text)
        {
            try
            {
                ToolStripItem[] MyList = FindItems(_menu.Items, str_parent_name);
                // Only the parent's direct children are searched. Unlike FindItems, the child name
                // must match exactly, case included. Only the first match is renamed, and the
                // hover table keeps the old text.
                ToolStripMenuItem dit = (ToolStripMenuItem)MyList[0];

                foreach (ToolStripItem dt in dit.DropDownItems)
                {
                    if (dt.Name.Equals(str_child_name))
                    {
                        dt.Text = str_new_text;
                        break;
                    }
                }
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
            }
        }

        // ---------------------------------------------
        public void RenameMenuChildrenItems(string ParentName, string[] NewChildName, string[] NewChildText)
        {
            try
            {
                int i = 0;
                ToolStripItem[] MyList = FindItems(_menu.Items, ParentName);
                ToolStripMenuItem dit = (ToolStripMenuItem)MyList[0];
                // The old children leave the drop-down at once, before any new child exists.
                dit.DropDownItems.Clear();

                // NewChildText must be at least as long as NewChildName, because both are indexed
                // by the same i.
                int list_size = NewChildName.GetLength(0);
                int v = NewChildName.GetLength(0);
                int[] MenuItemIndex = new int[v];
                // Old entries under this parent are removed from menu_indexes below, before the
                // new children are added. A new name equal to another remaining entry throws in
                // AddMenuHandlers. The catch then stops adding the remaining children.
                MenuHoverInfo[] MyValues = new MenuHoverInfo[menu_indexes.Count];
                menu_indexes.Values.CopyTo(MyValues, 0);
                string[] MyKeys = new string[menu_indexes.Count];
                menu_indexes.Keys.CopyTo(MyKeys, 0);
                MenuHoverInfo[] renamed_values = new MenuHoverInfo[v];
                v = 0;

                // Keys and Values copy out in matching order, so MyKeys[i] is the key of
                // MyValues[i]. Working from these copies lets the loop remove entries while the
                // dictionary changes. The old entries of this parent are collected in enumeration
                // order.
                for (i = 0; i < MyValues.Length; i++)
                {
                    if (MyValues[i]._ParentName.CompareTo(ParentName) == 0)
                    {
                        renamed_values[v++] = MyValues[i];
                        menu_indexes.Remove(MyKeys[i]);
                    }
                }

                i = 0;
                for (i = 0; i < list_size; i++)
                {
                    ToolStripMenuItem NewIT = MakeMenuItem(NewChildName[i], NewChildText[i]);
                    dit.DropDownItems.Add(NewIT);
                    // New child i takes over the index of the i-th removed entry. Example: if the
                    // removed entries carried 4 and 5, the first two new children get 4 and 5. A
                    // third new name would have no old entry to take an index from, so the list
                    // must not grow.
                    AddMenuHandlers(NewIT.Name, NewIT.Text, ParentName, renamed_values[i]._MenuItemIndex, false);
                }
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
            }
        }

        // ---------------------------------------------
        private void AddMenuHandlers(string MenuName, string MenuText, string parent, int index, bool bTop)
        {
            // The entry is registered before any lookup, so a duplicate name throws
            // ArgumentException here and no handlers get attached.
            menu_indexes.Add(MenuName, new MenuHoverInfo(index, MenuName, MenuText, parent, bTop));
            ToolStripItem[] tsi;
            int list_size;

            if (bTop)
            {
                // Top items sit directly in _menu.Items, so the library's non-recursive Find is
                // enough, while children need the recursive FindItems. Either way the item must
                // already be in the menu, or tsi[0] throws.
                tsi = _menu.Items.Find(MenuName, false);
                list_size = tsi.Length;
                // Every registration puts a new ThemedMenuRenderer on the item's owning strip or
                // drop-down, replacing the one set before.
                tsi[0].Owner.Renderer = new ThemedMenuRenderer();
                // In context mode the top items use the drop-down paint handler, so they draw like
                // drop-down entries.
                if (!_bContext)
                    tsi[0].Paint += new PaintEventHandler(OnTopItemsPaint);
                else
                    tsi[0].Paint += new PaintEventHandler(OnPaint_MenuItem);

                tsi[0].MouseHover += new EventHandler(OnMouseHover_TopItems);
                tsi[0].MouseLeave += new EventHandler(OnMouseLeave_TopItems);
                tsi[0].MouseEnter += new EventHandler(OnMouseEnter_TopItems);
            }
            else
            {
                tsi = FindItems(_menu.Items, MenuName);
                list_size = tsi.Length;
                tsi[0].Owner.Renderer = new ThemedMenuRenderer();
                tsi[0].Paint += new PaintEventHandler(OnPaint_MenuItem);
                tsi[0].MouseHover += new EventHandler(MouseHover_MenuItem);
                tsi[0].MouseLeave += new EventHandler(MouserLeave_MenuItem);
                tsi[0].MouseEnter += new EventHandler(MouseEnter_MenuItem);
            }
        }

        // ---------------------------------------------
        private void InvalidateAllItems(ToolStrip menu)
        {
            // Clears the hover flag of each top-level item and repaints it; drop-down children
            // keep their flags. Each top item's name must be in menu_indexes, or the lookup throws
            // KeyNotFoundException.
            menu.Invalidate(true);
            for (int i = 0; i < menu.Items.Count; i++)
            {
                menu_indexes[menu.Items[i].Name]._bOverItem = false;
                menu.Items[i].Invalidate();
            }
        }

        // ---------------------------------------------
        private void OnMainMenuLeave(object sender, EventArgs e)
        {
            // The sender is cast to MenuStrip, so this handler expects _menu to be a MenuStrip.
            MenuStrip ms = (MenuStrip)sender;
            InvalidateAllItems(ms);
        }

        // ---------------------------------------------
        private void OnControlPaint(object sender, PaintEventArgs e)
        {
        }

        // ---------------------------------------------
        private void OnTopItemsPaint(object sender, PaintEventArgs e)
        {
            int topheight = _menu.Height;
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // The item's own bounds: Mono hands an item's Paint the strip's clip, so an image
            // stretched to it covered the items to its right. The height is forced to the strip
            // height so the button image fills the whole bar.
            Rectangle rect = new Rectangle(Point.Empty, item.Size);
            rect.Height = topheight;
            string itemtext = (string)item.Text;                                 // to convert ampersand text
            // Only the first '&' is removed, then every '_' becomes a space: text "&File_Open"
            // draws as "File Open".
            itemtext = StripOutAmpersand(item.Text);

            string key = item.Name;
            int fld_index = itemtext.IndexOf('_');
            if (fld_index != -1)
            {
                itemtext = itemtext.Replace('_', ' ');
            }
            // The hover flag picks the pressed image with black text or the released image with
            // white text; the text starts 5 pixels in and 3 pixels down from the item's corner.
            if (menu_indexes[key]._bOverItem)
            {
                e.Graphics.DrawImage(_buttonDown, rect);
                e.Graphics.DrawString(itemtext, item.Font, BlackBrush, 5, 3);
            }
            else
            {
                e.Graphics.DrawImage(_buttonUp, rect);
                e.Graphics.DrawString(itemtext, item.Font, WhiteBrush, 5, 3);
            }
        }

        // ---------------------------------------------
        private void OnMouseEnter_TopItems(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            string itemtext = (string)item.Text;                                 // to convert ampersand text
            itemtext = StripOutAmpersand(item);
            // For items wired through the top branch of AddMenuHandlers this flag is always true,
            // since the same bTop reaches the hover entry.
            if (menu_indexes[item.Name]._bTopMenuItem)
            {
                menu_indexes[item.Name]._bOverItem = true;
                item.Invalidate();
            }
        }

        // ---------------------------------------------
        private void OnMouseHover_TopItems(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            string itemtext = (string)item.Text;                                 // to convert ampersand text
            itemtext = StripOutAmpersand(item);
            // Sets the flag without the top-item check made on enter.
            menu_indexes[item.Name]._bOverItem = true;
            item.Invalidate();
        }

        // ---------------------------------------------
        private void OnMouseLeave_TopItems(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            string itemtext = (string)item.Text;                                 // to convert ampersand text
            itemtext = StripOutAmpersand(item);

            // Clearing the flag and invalidating makes the next paint use the released image and
            // white text.
            menu_indexes[item.Name]._bOverItem = false;
            item.Invalidate();
        }

        // ---------------------------------------------
        private string StripOutAmpersand(ToolStripMenuItem item)
        {
            string str = item.Text;
            // Removes only the first '&': "&&Save" becomes "&Save", and "Save" comes back
            // unchanged.
            int indexi = item.Text.IndexOf('&');
            if (indexi != -1)
            {
                // remove ampersand for text in  menu item
                str = item.Text.Remove(indexi, 1);
            }
            return str;
        }

        // ---------------------------------------------
        private string StripOutAmpersand(string itemtext)
        {
            string str = itemtext;
            // Same rule as the item overload, applied to a plain string.
            int indexi = itemtext.IndexOf('&');
            if (indexi != -1)
            {
                // remove ampersand for text in  menu item
                str = itemtext.Remove(indexi, 1);
            }
            return str;
        }

        // ---------------------------------------------
        private void MouseHover_MenuItem(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            string itemtext = (string)item.Text;                                 // to convert ampersand text
            itemtext = StripOutAmpersand(item);
            string key = item.Name;
            // Enter and hover both set the flag; Invalidate makes OnPaint_MenuItem redraw with the
            // pressed drop image.
            menu_indexes[key]._bOverItem = true;
            item.Invalidate();
        }

        // ---------------------------------------------
        private void MouseEnter_MenuItem(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            string itemtext = (string)item.Text;                                 // to convert ampersand text
            itemtext = StripOutAmpersand(item);
            string key = item.Name;
            menu_indexes[key]._bOverItem = true;
            item.Invalidate();
        }

        // ---------------------------------------------
        private void MouserLeave_MenuItem(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            string itemtext = (string)item.Text;                                 // to convert ampersand text
            itemtext = StripOutAmpersand(item);
            string key = item.Name;

            // Leaving clears the flag, so the next paint uses the released drop image and white
            // text.
            menu_indexes[key]._bOverItem = false;
            item.Invalidate();
        }

        // ---------------------------------------------
        private void OnPaint_MenuItem(object sender, PaintEventArgs e)
        {
            // Half the clip height, passed with the 8-pixel width to DrawMenuTriangle: a 22-pixel
            // clip gives 11.
            int delta_down = e.ClipRectangle.Height / 2;
            int triangle_width = 8;

            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            int topheight = _buttonDown.Height;
            string itemtext = StripOutAmpersand(item);
            string key = item.Name;
            int fld_index = itemtext.IndexOf('_');
            if (fld_index != -1)
            {
                itemtext = itemtext.Replace('_', ' ');
            }
            e.ClipRectangle.Offset(1, 0);

            // The background keeps the drop image's width but takes the clip height, so the image
            // is stretched vertically to the painted area.
            Size rectsize = _buttonDropUp.Size;
            rectsize.Height = e.ClipRectangle.Height;
            Rectangle r = new Rectangle(new Point(0, 0), rectsize);
            Brush txt_brush;
            // Hover picks the pressed image and black text, otherwise the released image and white
            // text; a disabled item uses the theme's disabled brush in both states. Text starts 25
            // pixels in. Items with children also get a triangle 15 pixels from the clip's right
            // edge, drawn with false when hovered and true otherwise.
            if (menu_indexes[key]._bOverItem)
            {
                if (item.Enabled)
                    txt_brush = BlackBrush;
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
                    txt_brush = WhiteBrush;
                else
                    txt_brush = CustomTheme.GetDisabledMenuItemColor();
                e.Graphics.DrawImage(_buttonDropUp, r);
                e.Graphics.DrawString(itemtext, item.Font, txt_brush, 25, 3);

                if (item.HasDropDownItems)
                    DrawingFunctions.DrawMenuTriangle(
                                    e.Graphics, e.ClipRectangle.Width - 15, delta_down, triangle_width, true);
            }
        }
    }
}
