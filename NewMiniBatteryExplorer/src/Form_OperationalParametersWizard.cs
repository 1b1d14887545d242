using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// Frame of the operational parameter wizards (discharge alarms, float alarms, logging): the
    /// pages, one shown at a time, the Close, Back, Next, Apply and Finish buttons and a status line.
    /// A button press is passed to the page shown, whose events the presenter handles; the presenter
    /// moves the wizard on by setting the current page.
    /// </summary>
    public class Form_OperationalParametersWizard : Form
    {
        private Panel m_pageHost;
        private StatusStrip m_statusStrip;
        private ToolStripStatusLabel m_statusLabel;
        private Panel m_buttonBar;
        private PictureBox picClose;
        private PictureBox picBack;
        private PictureBox picNext;
        private PictureBox picCommit;
        private PictureBox picFinish;
        private HelpProvider helpProvider1;

        private WizardPage[] m_pages = new WizardPage[0];
        private bool[] m_pageHasCommit = new bool[0];
        private int m_currentPage = -1;

        public Form_OperationalParametersWizard()
        {
            Size = new Size(860, 560);
            MinimumSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            ForeColor = CustomTheme.GetCurrentFontColor();

            m_pageHost = new Panel() { Dock = DockStyle.Fill };
            m_buttonBar = new Panel() { Dock = DockStyle.Bottom, Height = 52, Padding = new Padding(6, 8, 6, 8) };
            m_statusLabel = new ToolStripStatusLabel() { Name = "statusLabel", ForeColor = ForeColor, BackColor = Color.Transparent };
            m_statusStrip = new StatusStrip() { BackgroundImage = CustomTheme.GetStatusBarBackgroundImage() };
            m_statusStrip.Items.Add(m_statusLabel);

            // Docked controls added later sit further out, so Finish and Next end up at the right edge.
            picClose = AddButton("picWizardClose", "Close", Enum_WizardButton.enClose, false);
            picBack = AddButton("picWizardBack", "<< Back", Enum_WizardButton.enBack, true);
            picCommit = AddButton("picWizardCommit", "Apply", Enum_WizardButton.enCommit, true);
            picNext = AddButton("picWizardNext", "Next >>", Enum_WizardButton.enNext, true);
            picFinish = AddButton("picWizardFinish", "Finish", Enum_WizardButton.enFinish, true);

            Controls.Add(m_pageHost);
            Controls.Add(m_buttonBar);
            Controls.Add(m_statusStrip);

            helpProvider1 = new HelpProvider();
            helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
        }

        /// <summary>
        /// A themed picture button in the button bar, docked left (Close) or right.
        /// </summary>
        private PictureBox AddButton(string name, string text, Enum_WizardButton button, bool right)
        {
            PictureBox pic = new PictureBox() { Name = name, Width = 90, Dock = right ? DockStyle.Right : DockStyle.Left };
            new ThemeButton(pic, text);
            pic.Click += delegate(object sender, EventArgs e) { PressButton(button); };
            m_buttonBar.Controls.Add(pic);
            m_buttonBar.Controls.Add(new Panel() { Width = 6, Dock = pic.Dock });
            return pic;
        }

        /// <summary>
        /// Sets the wizard's pages in page-enum order; hasCommit tells which of them show Apply.
        /// </summary>
        protected void SetPages(WizardPage[] pages, bool[] hasCommit)
        {
            m_pages = pages;
            m_pageHasCommit = hasCommit;
            foreach (WizardPage page in pages)
            {
                page.Visible = false;
                m_pageHost.Controls.Add(page);
            }
        }

        protected int CurrentPageIndex
        {
            get { return m_currentPage; }
        }

        protected WizardPage CurrentPage
        {
            get { return (m_currentPage >= 0 && m_currentPage < m_pages.Length) ? m_pages[m_currentPage] : null; }
        }

        /// <summary>
        /// Shows a page with the default buttons for its place in the wizard (no Back on the first
        /// page, Finish instead of Next on the last, Apply disabled until a change), then raises its
        /// Activated event.
        /// </summary>
        protected void ShowPage(int index)
        {
            if (index < 0 || index >= m_pages.Length) return;
            m_currentPage = index;
            for (int i = 0; i < m_pages.Length; i++)
            {
                m_pages[i].Visible = (i == index);
            }
            bool last = (index == m_pages.Length - 1);
            picBack.Enabled = (index > 0);
            picNext.Visible = !last;
            picNext.Enabled = true;
            picFinish.Visible = last;
            picFinish.Enabled = true;
            picCommit.Visible = m_pageHasCommit[index];
            picCommit.Enabled = false;
            OnPageShown(m_pages[index]);
            m_pages[index].RaiseActivated();
        }

        /// <summary>
        /// Called after a page became visible and before its Activated event.
        /// </summary>
        protected virtual void OnPageShown(WizardPage page)
        {
        }

        /// <summary>
        /// A button press goes to the page shown.
        /// </summary>
        protected virtual void OnButtonPress(Enum_WizardButton button)
        {
            if (CurrentPage != null) CurrentPage.RaiseButtonPress(button);
        }

        /// <summary>
        /// Presses a wizard button, as a click on it does; a disabled button does nothing.
        /// </summary>
        public void PressButton(Enum_WizardButton button)
        {
            PictureBox pic = GetButton(button);
            if (pic == null || !pic.Enabled) return;
            OnButtonPress(button);
        }

        private PictureBox GetButton(Enum_WizardButton button)
        {
            switch (button)
            {
                case Enum_WizardButton.enClose: return picClose;
                case Enum_WizardButton.enBack: return picBack;
                case Enum_WizardButton.enNext: return picNext;
                case Enum_WizardButton.enCommit: return picCommit;
                case Enum_WizardButton.enFinish: return picFinish;
            }
            return null;
        }

        public void SetButtonEnable(Enum_WizardButton button, bool isEnabled)
        {
            PictureBox pic = GetButton(button);
            if (pic != null) pic.Enabled = isEnabled;
        }

        public void SetButtonVisible(Enum_WizardButton button, bool isVisible)
        {
            PictureBox pic = GetButton(button);
            if (pic != null) pic.Visible = isVisible;
        }

        public void SetStatusText(string strText)
        {
            m_statusLabel.Text = strText;
        }
    }
}
