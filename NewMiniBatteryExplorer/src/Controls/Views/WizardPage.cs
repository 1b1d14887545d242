using System;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// One page of the operational parameter wizards: title, subtitle and help text, a content area
    /// for the page's own controls, and the events the wizard presenters subscribe to. The wizard
    /// form raises the button events of the page that is shown.
    /// </summary>
    public class WizardPage : UserControl
    {
        public event EventHandler OnButtonPress_Back;
        public event EventHandler OnButtonPress_Next;
        public event EventHandler OnButtonPress_Close;
        public event EventHandler OnButtonPress_Commit;
        public event EventHandler OnButtonPress_Finish;
        public event EventHandler OnWizardPage_Activated;
        public event EventHandler OnWizardPage_DataChanged;

        private Label m_title;
        private Label m_subTitle;
        private TextBox m_help;
        private bool m_isDirty;
        private bool m_eventsEnabled = true;

        /// <summary>
        /// The page's own controls go here.
        /// </summary>
        protected internal Panel ContentPanel;

        public WizardPage()
        {
            Dock = DockStyle.Fill;
            BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            ForeColor = CustomTheme.GetCurrentFontColor();

            ContentPanel = new Panel() { Dock = DockStyle.Fill, Padding = new Padding(10), AutoScroll = true };
            m_help = new TextBox() { Dock = DockStyle.Left, Width = 260, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, TabStop = false, Visible = false };
            m_subTitle = new Label() { Dock = DockStyle.Top, Height = 22, Padding = new Padding(10, 0, 0, 0) };
            m_title = new Label() { Dock = DockStyle.Top, Height = 32, Padding = new Padding(10, 6, 0, 0), Font = new Font(Font.FontFamily, 12f, FontStyle.Bold) };
            Controls.Add(ContentPanel);
            Controls.Add(m_help);
            Controls.Add(m_subTitle);
            Controls.Add(m_title);
        }

        public string WizardPageTitle
        {
            get { return m_title.Text; }
            set { m_title.Text = value; }
        }

        public string WizardPageSubTitle
        {
            get { return m_subTitle.Text; }
            set { m_subTitle.Text = value; }
        }

        public string WizardPageHelp
        {
            get { return m_help.Text; }
            set { m_help.Text = value; m_help.Visible = !string.IsNullOrEmpty(value); }
        }

        /// <summary>
        /// Set by a user edit on the page; cleared by UpdateView and by the presenter after a commit.
        /// </summary>
        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        /// <summary>
        /// Pushes the page's values into its controls without raising DataChanged.
        /// </summary>
        public void UpdateView()
        {
            m_eventsEnabled = false;
            try
            {
                OnUpdateView();
            }
            finally
            {
                m_eventsEnabled = true;
            }
            m_isDirty = false;
        }

        /// <summary>
        /// Reads the page's controls back into its values.
        /// </summary>
        public void UpdateData()
        {
            OnUpdateData();
        }

        protected virtual void OnUpdateView()
        {
        }

        protected virtual void OnUpdateData()
        {
        }

        /// <summary>
        /// Handler for the change events of the page's controls.
        /// </summary>
        protected void DataChanged(object sender, EventArgs e)
        {
            if (!m_eventsEnabled) return;
            m_isDirty = true;
            if (OnWizardPage_DataChanged != null) OnWizardPage_DataChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adds a caption and an input control as one row of the content area, below the rows added
        /// before.
        /// </summary>
        protected T AddRow<T>(string caption, T ctrl) where T : Control
        {
            int top = 10;
            foreach (Control c in ContentPanel.Controls) top = Math.Max(top, c.Bottom + 8);
            Label label = new Label() { Text = caption, Left = 10, Top = top + 3, Width = 200 };
            ctrl.Left = 215;
            ctrl.Top = top;
            ContentPanel.Controls.Add(label);
            ContentPanel.Controls.Add(ctrl);
            return ctrl;
        }

        /// <summary>
        /// A NumericUpDown that reports its changes as page data changes.
        /// </summary>
        protected NumericUpDown NewNumber(decimal min, decimal max, int decimals)
        {
            NumericUpDown n = new NumericUpDown() { Minimum = min, Maximum = max, DecimalPlaces = decimals, Width = 100 };
            n.Increment = (decimal)Math.Pow(10, -decimals);
            n.ValueChanged += new EventHandler(DataChanged);
            return n;
        }

        internal void RaiseActivated()
        {
            if (OnWizardPage_Activated != null) OnWizardPage_Activated(this, EventArgs.Empty);
        }

        internal void RaiseButtonPress(Enum_WizardButton button)
        {
            EventHandler handler = null;
            switch (button)
            {
                case Enum_WizardButton.enBack: handler = OnButtonPress_Back; break;
                case Enum_WizardButton.enNext: handler = OnButtonPress_Next; break;
                case Enum_WizardButton.enClose: handler = OnButtonPress_Close; break;
                case Enum_WizardButton.enCommit: handler = OnButtonPress_Commit; break;
                case Enum_WizardButton.enFinish: handler = OnButtonPress_Finish; break;
            }
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
