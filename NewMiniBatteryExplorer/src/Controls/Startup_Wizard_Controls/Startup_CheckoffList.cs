/*
 * Presents a fixed installation checklist of 13 checkboxes as a wizard page and keeps a list of
 * answers in the same order as the boxes. The host pushes answers in with UpdateView, which sets
 * the boxes with change events detached so the page stays clean. A user edit fires
 * CheckStateChanged, which copies every box back into the answers, sets the dirty flag and raises
 * DataChangedEvent. ValidateUserInput reads the boxes directly and fails on the first unchecked
 * box that is not indeterminate. Each row's Help button opens a topic in a help file found in the
 * application's startup folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NewMiniBatteryExplorer.Controls.Views;
using System.IO;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    public partial class Startup_CheckoffList : UserControl, IStartup_CheckoffListPageView
    {
        /// <summary>
        /// Set by any user change to a box and cleared only by UpdateView; exposed through IsDirty.
        /// </summary>
        private bool mb_isDirty;

        #region Fields
        /// <summary>
        /// Row count of the checklist; it must match the number of boxes InitTable adds, since
        /// answers and boxes are paired by index.
        /// </summary>
        const int NUM_QUESTIONS = 13;

        /// <summary>
        /// Index i holds the answer for m_checkBoxes[i]; conversions both ways cast through the
        /// underlying integer, so the enum's values must line up with CheckState's values.
        /// </summary>
        private List<Enum_CheckoffListAnswer>m_answers;

        private List<CheckBox> m_checkBoxes;

        private HelpProvider helpProvider1;
        private string m_helpFilePath;

        #endregion // Fields

        #region Construction
        public Startup_CheckoffList()
        {
            // InitializeComponent must run first because InitTable collects the checkbox fields it
            // creates, and EnableEvents in turn walks the list that InitTable builds.
            InitializeComponent();

            InitTable();

            this.Load += new EventHandler(Startup_CheckoffList_Load);

                // Set up the help provider
            helpProvider1 = new HelpProvider();
            m_helpFilePath = Application.StartupPath + "\\BatteryExplorer.chm";

                helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath.ToString(), "BatteryExplorer.chm");

            // With the Topic navigator, pressing F1 on this control opens the keyword page set
            // below in the same help file that the per-row buttons use.
            this.helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
            this.helpProvider1.SetHelpKeyword(this, "BEH_VALIDATE_INSTALL_STEPS.htm");

            // Attaches one change handler per box; UpdateView detaches and reattaches it, so the
            // subscription count stays at one only while calls to EnableEvents alternate between
            // true and false.
            EnableEvents(true);
        }

        void Startup_CheckoffList_Load(object sender, EventArgs e)
        {
        }
        #endregion // Construction

        #region Handle Data

        private void InitTable()
        {
            m_answers = new List<Enum_CheckoffListAnswer>(NUM_QUESTIONS);
            for (int j = 0; j < NUM_QUESTIONS; j++)
            {
                m_answers.Add(Enum_CheckoffListAnswer.Unchecked);
            }

            m_checkBoxes = new List<CheckBox>(NUM_QUESTIONS);
            m_checkBoxes.Add(this.chk01);
            m_checkBoxes.Add(this.chk02);
            m_checkBoxes.Add(this.chk03);
            m_checkBoxes.Add(this.chk04);
            m_checkBoxes.Add(this.chk05);
            m_checkBoxes.Add(this.chk06);
            m_checkBoxes.Add(this.chk07);
            m_checkBoxes.Add(this.chk08);
            m_checkBoxes.Add(this.chk09);
            // There is no chk10, so the designer's chk11 to chk14 fill list positions 9 to 12,
            // matching help buttons 10 to 13 on table rows 9 to 12.
            m_checkBoxes.Add(this.chk11);
            m_checkBoxes.Add(this.chk12);
            m_checkBoxes.Add(this.chk13);
            m_checkBoxes.Add(this.chk14);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int NumQuestions
        {
            get
            {
                return NUM_QUESTIONS;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Enum_CheckoffListAnswer> Answers
        {
            get
            {
                return m_answers;
            }
            set
            {
                // The list is kept by reference, not copied; it must hold at least NUM_QUESTIONS
                // entries before UpdateView or UpdateData runs, since both index it by box
                // position.
                m_answers = value;
            }
        }

        #endregion // Handle Data

        #region IStartup_CheckoffListPage Members

        public event EventHandler DataChangedEvent;

        public bool IsDirty
        {
            get
            {
                return mb_isDirty;
            }
        }

        public void UpdateView()
        {
            // Without detaching, each CheckState assignment would raise CheckStateChanged, rewrite
            // the answers from half-updated boxes, set the dirty flag and notify the host.
            EnableEvents(false);

            CheckBox chk;
            for (int i = 0; i < m_checkBoxes.Count; i++)
            {
                chk = m_checkBoxes[i];
                chk.CheckState = (CheckState)m_answers[i];
            }

            mb_isDirty = false;

            EnableEvents(true);
        }

        public void UpdateData()
        {
            CheckBox chk;
            for (int i = 0; i < m_checkBoxes.Count; i++)
            {
                chk = m_checkBoxes[i];
                // Copies every box, not just the one that changed, so the answers always mirror
                // the whole page.
                m_answers[i] = (Enum_CheckoffListAnswer)chk.CheckState;
            }

        }

        public ViewValidationResult ValidateUserInput()
        {
            ViewValidationResult result;

            result = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");

            CheckBox chk;
            for (int i = 0; i < m_checkBoxes.Count; i++)
            {
                chk = m_checkBoxes[i];

                // A box left indeterminate counts as not required and is skipped.
                if (chk.CheckState != CheckState.Indeterminate) // Required?
                {
                    if (!chk.Checked)
                    {
                        // Stops at the first failure: with boxes 1 to 3 checked and chk04
                        // unchecked, focus moves to chk04 and the result carries FieldName "chk04"
                        // and Reason "Mount equipment".
                        chk.Focus();                            // Set up the return data, and then bail, we found an error.
                        result.FieldName = chk.Name;
                        result.Reason = chk.Text;
                        result.ResultCode = ViewValidationResult.ResultEnum.enFailed;

                        return result;
                    }
                }
            }

            return result;
        }
        #endregion // IStartup_CheckoffListPage Members

        #region Event Handling

        public void EnableEvents(bool b_enabled)
        {
            CheckBox chk;

            if (b_enabled)
            {
                for (int i = 0; i < m_checkBoxes.Count; i++)
                {
                    chk = m_checkBoxes[i];
                    chk.CheckStateChanged += new EventHandler(chkbox_CheckStateChanged);
                }
            }
            else
            {
                for (int i = 0; i < m_checkBoxes.Count; i++)
                {
                    chk = m_checkBoxes[i];
                    // Removing a newly built delegate works because delegates for the same method
                    // and instance compare equal, so this detaches the handler added earlier.
                    chk.CheckStateChanged -= new EventHandler(chkbox_CheckStateChanged);
                }
            }
        }

        void chkbox_CheckStateChanged(object sender, EventArgs e)
        {
            DoDataChanged();
        }

        private void DoDataChanged()
        {
            // Answers are refreshed before the event fires, so a handler reading Answers sees the
            // new state.
            UpdateData();
            mb_isDirty = true;
            if (DataChangedEvent != null)
            {
                DataChangedEvent(this, EventArgs.Empty);
            }
        }


        #endregion // Event Handling

        #region Display Help

        /// <summary>
        /// Each help button opens the topic for its own row through Help.ShowHelp on the same help
        /// file path.
        /// </summary>
        private void helpButton1_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_VERIFY_HW_CONFIG_BAT_STRING_MON_TOC.htm");
        }

        private void helpButton2_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_SYS_INSTAL_CONSIDERATIONS_TOC.htm");
        }

        private void helpButton3_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_IDENTIF_CELL_MONO_NUM_1_TOC.htm");
        }

        private void helpButton4_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_MOUNT_EQUIPMENT_TOC.htm");
        }

        private void helpButton5_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_UXBM_HARNESS_WASHER_INSTALL_TOC.htm");
        }

        private void helpButton6_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_INSTALL_FIBER_OPTIC_CABLE_TOC.htm");
        }

        private void helpButton7_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_INSTALL_STRING_CUR_TRANS_TOC.htm");
        }

        private void helpButton8_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_INSTALL_FLOAT_CURR_TRANS_TOC.htm");
        }

        private void helpButton9_Click(object sender, EventArgs e)
        {
              Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_INSTAL_AMBIENT_TEMP_SENSOR_TOC.htm");
        }

        private void helpButton10_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_ALARM_CONTACT_REMOTE_RESET.htm");
        }

        private void helpButton11_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_INSTALL_INTELLISLOT_COM_CARD_TOC.htm");
        }

        private void helpButton12_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_CONNECTING_POWER_TO_DEVICE_TOC.htm");
        }

        private void helpButton13_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, "BEH_II_INSTALL_LABEL_IDS_TOC.htm");
        }

        private void helpButton14_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpFilePath, HelpNavigator.Topic, ".htm");
        }

        private void tblPage_Paint(object sender, PaintEventArgs e)
        {
            
        }


        #endregion // Display Help


    }
}
