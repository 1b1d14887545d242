/*
 * Gives a user control a themed context menu whose first item, Open In Window, shows a separate
 * form. The constructor clears the menu it is given and hooks the form's FormClosed event.
 * SetupMenuThemes then styles the menu through a MenuTheme, adds three items and binds the show
 * handler to item 0. Callers can attach more handlers to that same item. Once the form closes it
 * is disposed and dropped, and after that the item does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.User_Interface
{
    public class OpenInNewWindow
    {
        /// <summary>
        /// Set to null by _frm_FormClosed; OnOpenInNewWindow checks for that.
        /// </summary>
        Form _frm = null;
        ContextMenuStrip _menu = null;
        UserControl _ctrl = null;
        MenuTheme theme = new MenuTheme(true);

        /// <summary>
        /// Any items already on ContextMenu are removed before the new ones are added.
        /// </summary>
        public OpenInNewWindow(Form frm, ContextMenuStrip ContextMenu, UserControl ctrl)
        {
            _menu = ContextMenu;
            _menu.Items.Clear();

            _frm = frm;
            // Ties the form's lifetime to this object: closing the form disposes it.
            _frm.FormClosed += this._frm_FormClosed;
            _ctrl = ctrl;
            SetupMenuThemes();
           
        }

        void SetupMenuThemes()
        {
            // theme the menus from the form
            theme.SetMainMenuStrip(_menu, _ctrl);
            theme.SetTopMenuMouseImages(CustomTheme.GetTopMenuImage_ButtonDown(), CustomTheme.GetTopMenuImage_ButtonUp());
            theme.SetDropMenuMouseImages(CustomTheme.GetDropMenuImage_ButtonDown(), CustomTheme.GetDropMenuImage_ButtonUp());
            // add the top level menu names
            System.Windows.Forms.ToolStripMenuItem CommandWindowToolStripMenuItem_Popup = new System.Windows.Forms.ToolStripMenuItem();
            CommandWindowToolStripMenuItem_Popup.Name = "GStringPanel_Popup";
            CommandWindowToolStripMenuItem_Popup.Size = new System.Drawing.Size(152, 22);
            CommandWindowToolStripMenuItem_Popup.Tag = "GStringPanel_Popup";
            CommandWindowToolStripMenuItem_Popup.Text = "Open In Window";
            // add blank top menu names
            System.Windows.Forms.ToolStripMenuItem EmptyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            EmptyToolStripMenuItem1.Name = "EmptyItem1";
            EmptyToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            EmptyToolStripMenuItem1.Tag = "EmptyItem1";
            EmptyToolStripMenuItem1.Text = "";
            System.Windows.Forms.ToolStripMenuItem EmptyToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            EmptyToolStripMenuItem2.Name = "EmptyItem2";
            EmptyToolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
            EmptyToolStripMenuItem2.Tag = "EmptyItem2";
            EmptyToolStripMenuItem2.Text = "";

            //Now add the menu items to the popup
            _menu.Items.Add(CommandWindowToolStripMenuItem_Popup);
            _menu.Items.Add(EmptyToolStripMenuItem1);
            _menu.Items.Add(EmptyToolStripMenuItem2);

            // set the top menu items themes
            theme.SetMenuTopItems("GStringPanel_Popup", "Open In Window");
            theme.SetMenuTopItems("EmptyItem1", "_");
            theme.SetMenuTopItems("EmptyItem2", " - - ");

            AddMenuHandler(0, new System.EventHandler(OnOpenInNewWindow));

        }

        /// <summary>
        /// Always targets item 0, so a handler added here runs alongside OnOpenInNewWindow on each
        /// Open In Window click.
        /// </summary>
        public void AddMenuHandler(System.EventHandler handler)
        {
            AddMenuHandler(0, handler);
        }
        
        bool AddMenuHandler(int index, System.EventHandler handler)
        {
            ToolStripItem item = _menu.Items[index];
            Boolean bOK = (item != null ? true : false);
            if (bOK)
                item.Click += handler;
            return bOK;
        }

        /// <summary>
        /// Uses Show, so the form opens without blocking. After it has closed, _frm is null and the
        /// click does nothing.
        /// </summary>
        void OnOpenInNewWindow(object sender, System.EventArgs args)
        {
            if (_frm != null && !_frm.IsDisposed)
                _frm.Show();

        }
        
        /// <summary>
        /// Once the form is disposed and the field nulled, this object cannot reopen it; a new form
        /// needs a new OpenInNewWindow.
        /// </summary>
        void _frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _frm.Dispose();
            _frm = null;
        }
    }
}
