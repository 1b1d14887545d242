/*
 * Wraps a MenuStrip in a user control and hands it to a MenuTheme, which draws the top and
 * drop-down items from pressed and released images and owns the item list. Callers attach click
 * handlers by item name and toggle items through the panel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls
{
    public partial class ThemedMenuPanel : UserControl
    {
        /// <summary>
        /// Stays null here, so the Dispose override skips it.
        /// </summary>
        private IContainer components = null;

        private MenuTheme theme = new MenuTheme(false);

        public ThemedMenuPanel()
        {
            InitializeComponent();
            MainMenuStrip.BackgroundImage = CustomTheme.GetTopMenuImage_ButtonUp();
            MainMenuStrip.BackgroundImageLayout = ImageLayout.Tile;
            theme.SetMainMenuStrip(MainMenuStrip, this as UserControl);
            theme.SetTopMenuMouseImages(CustomTheme.GetTopMenuImage_ButtonDown(),
                                        CustomTheme.GetTopMenuImage_ButtonUp());

            theme.SetDropMenuMouseImages(CustomTheme.GetDropMenuImage_ButtonDown(),
                CustomTheme.GetDropMenuImage_ButtonUp());

            theme.AddMenuTopItems("File", "File");
        }

        void OnResize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Searches the theme's menu items, including nested ones, by Name. Only the first match
        /// gets the handler, and a name with no match is silently ignored.
        /// </summary>
        public void MenuItemClickHandler_Add(string MenuItemName, EventHandler handler)
        {
            ToolStripItem[] results = theme._menu.Items.Find(MenuItemName, true);
            if (results != null && results.Length > 0)
            {
                results[0].Click += new EventHandler(handler);
            }
        }

        public void OnLoad(object sender, EventArgs e)
        {
            theme.OnLoad(sender, e);
        }   

        public MenuTheme CurrentTheme
        {
            get { return theme; }
        }

        public void MenuItem_Enable(bool bEnable)
        {
            theme.MenuItem_Enable(bEnable);
        }
    }
}
