/*
 * Shows a list of battery strings in a three-column details list view, with a completion status
 * icon on each row, and tracks which row is selected. Callers set Strings and SelectedStringIdx,
 * then call UpdateView to rebuild the rows and apply the selection. UpdateData copies the list's
 * current selection back into SelectedStringIdx, so the index field is the state shared between
 * the two directions, with -1 meaning no selection. ValidateUserInput always reports a pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    public partial class Startup_SelectString : UserControl, IStartup_SelectStringView
    {
        /// <summary>
        /// Reported through IsDirty; reset to false in the constructor and at the end of each
        /// UpdateView.
        /// </summary>
        private bool m_isDirty;

        /// <summary>
        /// Row source for UpdateView; the setter stores the caller's list itself, so changes to it
        /// only appear after UpdateView runs again.
        /// </summary>
        private List<CSelectStringData> m_strings;

        /// <summary>
        /// Row index into m_strings and the list view; -1 means nothing is selected.
        /// </summary>
        private int m_selectedStringIdx;

        public Startup_SelectString()
        {
            this.InitializeComponent();
            this.Load += new System.EventHandler(this.Startup_SelectString_Load);
            this.Resize += Startup_SelectString_Resize;
            m_strings = new List<CSelectStringData>();
            m_selectedStringIdx = -1;

            m_isDirty = false;
        }

        /// <summary>
        /// UserControl.Load event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Startup_SelectString_Load(object sender, EventArgs e)
        {
            // GetService finds no designer host at run time, so the images and list setup are
            // applied only outside the Windows Forms designer.
            if (null == this.GetService(typeof(IDesignerHost)))
            {
                lstStrings.Items.Clear();
                // The "complete" and "incomplete" keys must match the ImageKey values that
                // UpdateView assigns to each row.
                imageList1.Images.Add("string", CustomTheme.GetStringNode_DefaultSpriteImage());
                imageList1.Images.Add("incomplete", CustomTheme.GetStringStartupCompletionStateImage(CustomTheme.Enum_StringStartupCompletionState.enIncomplete));
                imageList1.Images.Add("complete", CustomTheme.GetStringStartupCompletionStateImage(CustomTheme.Enum_StringStartupCompletionState.enComplete));
                lstStrings.SmallImageList = imageList1;
                lstStrings.View = View.Details;
            }
        }

        void Startup_SelectString_Resize(object sender, EventArgs e)
        {
            // Splits the client width into three equal columns; for example, 492 pixels gives 492
            // * 0.333 = 163.836, which is truncated to 163 per column.
            int col_width = (int) (lstStrings.ClientSize.Width*0.333f);

            colBattery.Width = col_width;
            colString.Width = col_width;
            colStatus.Width = col_width;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CSelectStringData> Strings
        {
            get { return m_strings; }
            set
            {
                m_strings = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedStringIdx
        {
            get { return m_selectedStringIdx; }
            set
            {
                m_selectedStringIdx = value;
            }
        }

        public event EventHandler DataChangedEvent;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get { return m_isDirty; }
        }

        public void UpdateView()
        {
            lstStrings.Items.Clear();
            ListViewItem lvi = null;
            foreach (CSelectStringData csd in m_strings)
            {
                // Subitem order follows the column order: status text, battery as "name (id)",
                // then string as "name (id)".
                lvi = new ListViewItem(new string[]
                                         {  
                                             csd.Status == CSelectStringData.Enum_Status.enComplete ? "Complete" : "Not Complete",
                                             string.Format("{0} ({1})", csd.BatteryName, csd.BatteryID),
                                             string.Format("{0} ({1})", csd.StringName, csd.StringID)
                                         });
                if (csd.Status == CSelectStringData.Enum_Status.enComplete)
                    lvi.ImageKey = "complete";
                else
                    lvi.ImageKey = "incomplete";

                lstStrings.Items.Add(lvi);
            }

            // Clamps an out-of-range index; with 3 rows, an index of 3 or -2 becomes -1, so
            // SelectedIndices.Add never receives a row that does not exist.
            if (m_selectedStringIdx > lstStrings.Items.Count - 1 || m_selectedStringIdx < -1)
                m_selectedStringIdx = -1;

            if (m_selectedStringIdx > -1)
            {
                lstStrings.SelectedIndices.Add(m_selectedStringIdx);
            }
            else
                lstStrings.SelectedIndices.Clear();

            m_isDirty = false;
        }

        public void UpdateData()
        {
            int selected_idx = -1;

            // Only the first selected index is kept; when the selection is empty the result stays
            // -1.
            if (lstStrings.SelectedIndices.Count > 0)
            {
                selected_idx = lstStrings.SelectedIndices[0];
            }

            m_selectedStringIdx = selected_idx;
        }

        public ViewValidationResult ValidateUserInput()
        {
            // There are no input checks, so the result is a pass with empty texts.
            ViewValidationResult result = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
            return result;
        }

        public void EnableEvents(bool b_enabled)
        {
            if (b_enabled)
            {
            }
            else
            {
            }
        }
    }
}
