/*
 * Holds the per-item state that the menu theming classes keep in name-keyed tables: position
 * index, name, text, parent name, top-level flag, enabled and visible flags, and the hover flag
 * their paint handlers read.
 */
using System;

namespace CustomUIControls1
{
    public class MenuHoverInfo
    {
        public string _ParentName;
        public bool _bTopMenuItem;
        public bool _bOverItem;
        public int _MenuItemIndex;
        public string _MenuItemText;
        public string _MenuItemName;
        public bool _bEnabled;
        public bool _bVisible;

        public MenuHoverInfo()
        {
            _bOverItem = false;
            _MenuItemIndex = -1;
            _bTopMenuItem = false;
            // With the index just set to -1, the text comes out as "Menu Item -1".
            _MenuItemText = "Menu Item " + _MenuItemIndex.ToString();
        }

        public MenuHoverInfo(int index, string menuName, string menuText, string parent, Boolean bTop)
        {
            _ParentName = parent;
            _bOverItem = false;
            _MenuItemIndex = index;
            _MenuItemText = menuText;
            _MenuItemName = menuName;
            _bTopMenuItem = bTop;
            _bEnabled = true;
            _bVisible = true;
        }
    }
}
