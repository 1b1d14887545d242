using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    /// <summary>
    /// The string assignment page of the hardware configuration wizard: the battery strings not
    /// yet assigned to a SAM, the strings already assigned, and the buttons that move a string
    /// between the two (the SAM is picked in the hardware map below the page).
    /// </summary>
    public class Startup_AssignString : UserControl, IStartup_AssignStringView
    {
        private bool m_isDirty;
        private List<Startup_BatteryStringData> m_stringsAvailable;
        private List<Startup_BatteryStringData> m_stringsAssigned;
        private int m_stringsAvailableSelectedIdx;
        private int m_stringsAssignedSelectedIdx;

        private Label lblAvailable;
        private Label lblAssigned;
        private ListView lstAvailable;
        private ListView lstAssigned;
        private Button btnAssign;
        private Button btnUnassign;

        public Startup_AssignString()
        {
            InitializeComponent();
            m_stringsAvailable = new List<Startup_BatteryStringData>();
            m_stringsAssigned = new List<Startup_BatteryStringData>();
            m_stringsAvailableSelectedIdx = -1;
            m_stringsAssignedSelectedIdx = -1;
            m_isDirty = false;
            EnableEvents(true);
        }

        private void InitializeComponent()
        {
            this.lblAvailable = new System.Windows.Forms.Label();
            this.lblAssigned = new System.Windows.Forms.Label();
            this.lstAvailable = new System.Windows.Forms.ListView();
            this.lstAssigned = new System.Windows.Forms.ListView();
            this.btnAssign = new System.Windows.Forms.Button();
            this.btnUnassign = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAvailable
            // 
            this.lblAvailable.AutoSize = true;
            this.lblAvailable.Location = new System.Drawing.Point(3, 3);
            this.lblAvailable.Name = "lblAvailable";
            this.lblAvailable.Text = "Available Battery Strings";
            // 
            // lblAssigned
            // 
            this.lblAssigned.AutoSize = true;
            this.lblAssigned.Location = new System.Drawing.Point(393, 3);
            this.lblAssigned.Name = "lblAssigned";
            this.lblAssigned.Text = "Battery Strings Already Assigned";
            // 
            // lstAvailable
            // 
            this.lstAvailable.Columns.Add("Battery", 120);
            this.lstAvailable.Columns.Add("String", 120);
            this.lstAvailable.Columns.Add("Points", 60);
            this.lstAvailable.FullRowSelect = true;
            this.lstAvailable.HideSelection = false;
            this.lstAvailable.Location = new System.Drawing.Point(3, 20);
            this.lstAvailable.MultiSelect = false;
            this.lstAvailable.Name = "lstAvailable";
            this.lstAvailable.Size = new System.Drawing.Size(300, 160);
            this.lstAvailable.TabIndex = 0;
            this.lstAvailable.View = System.Windows.Forms.View.Details;
            // 
            // lstAssigned
            // 
            this.lstAssigned.Columns.Add("Battery", 120);
            this.lstAssigned.Columns.Add("String", 120);
            this.lstAssigned.Columns.Add("UXSM", 60);
            this.lstAssigned.FullRowSelect = true;
            this.lstAssigned.HideSelection = false;
            this.lstAssigned.Location = new System.Drawing.Point(393, 20);
            this.lstAssigned.MultiSelect = false;
            this.lstAssigned.Name = "lstAssigned";
            this.lstAssigned.Size = new System.Drawing.Size(300, 160);
            this.lstAssigned.TabIndex = 3;
            this.lstAssigned.View = System.Windows.Forms.View.Details;
            // 
            // btnAssign
            // 
            this.btnAssign.ForeColor = System.Drawing.Color.Black;
            this.btnAssign.Location = new System.Drawing.Point(311, 60);
            this.btnAssign.Name = "btnAssign";
            this.btnAssign.Size = new System.Drawing.Size(75, 23);
            this.btnAssign.TabIndex = 1;
            this.btnAssign.Text = "Assign >>";
            this.btnAssign.Click += new System.EventHandler(this.btnAssign_Click);
            // 
            // btnUnassign
            // 
            this.btnUnassign.ForeColor = System.Drawing.Color.Black;
            this.btnUnassign.Location = new System.Drawing.Point(311, 100);
            this.btnUnassign.Name = "btnUnassign";
            this.btnUnassign.Size = new System.Drawing.Size(75, 23);
            this.btnUnassign.TabIndex = 2;
            this.btnUnassign.Text = "<< Unassign";
            this.btnUnassign.Click += new System.EventHandler(this.btnUnassign_Click);
            // 
            // Startup_AssignString
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.lblAvailable);
            this.Controls.Add(this.lblAssigned);
            this.Controls.Add(this.lstAvailable);
            this.Controls.Add(this.btnAssign);
            this.Controls.Add(this.btnUnassign);
            this.Controls.Add(this.lstAssigned);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_AssignString";
            this.Size = new System.Drawing.Size(700, 185);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region IStartup_AssignStringView Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Startup_BatteryStringData> StringsAvailable
        {
            get { return m_stringsAvailable; }
            set { m_stringsAvailable = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Startup_BatteryStringData> StringsAssigned
        {
            get { return m_stringsAssigned; }
            set { m_stringsAssigned = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int StringsAvailableSelectedIdx
        {
            get { return m_stringsAvailableSelectedIdx; }
            set { m_stringsAvailableSelectedIdx = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int StringsAssignedSelectedIdx
        {
            get { return m_stringsAssignedSelectedIdx; }
            set { m_stringsAssignedSelectedIdx = value; }
        }

        public event EventHandler OnAssignSelected;
        public event EventHandler OnUnassignSelected;
        public event EventHandler OnStringsAvailableSelected;
        public event EventHandler OnStringsAssignedSelected;

        #endregion

        #region IView Members

        public event EventHandler DataChangedEvent;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get { return m_isDirty; }
        }

        /// <summary>
        /// Rebuilds both lists from the data; an index past the end of its list selects nothing.
        /// </summary>
        public void UpdateView()
        {
            EnableEvents(false);
            Fill(lstAvailable, m_stringsAvailable, false, ref m_stringsAvailableSelectedIdx);
            Fill(lstAssigned, m_stringsAssigned, true, ref m_stringsAssignedSelectedIdx);
            m_isDirty = false;
            EnableEvents(true);
        }

        private static void Fill(ListView lst, List<Startup_BatteryStringData> strings, bool assigned, ref int selectedIdx)
        {
            lst.Items.Clear();
            foreach (Startup_BatteryStringData bs in strings)
            {
                lst.Items.Add(new ListViewItem(new string[]
                {
                    string.Format("{0} ({1})", bs.BatteryName, bs.BatteryID),
                    string.Format("{0} ({1})", bs.StringName, bs.StringID),
                    assigned ? bs.SamNodeIDAssigned.ToString() : bs.MeasurementPoints.ToString()
                }));
            }
            if (selectedIdx >= lst.Items.Count || selectedIdx < -1)
                selectedIdx = -1;
            if (selectedIdx > -1)
                lst.Items[selectedIdx].Selected = true;
        }

        public void UpdateData()
        {
            m_stringsAvailableSelectedIdx = (lstAvailable.SelectedIndices.Count > 0) ? lstAvailable.SelectedIndices[0] : -1;
            m_stringsAssignedSelectedIdx = (lstAssigned.SelectedIndices.Count > 0) ? lstAssigned.SelectedIndices[0] : -1;
        }

        /// <summary>
        /// Any selection is valid.
        /// </summary>
        public ViewValidationResult ValidateUserInput()
        {
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
            if (b_enabled)
            {
                lstAvailable.SelectedIndexChanged += lstAvailable_SelectedIndexChanged;
                lstAssigned.SelectedIndexChanged += lstAssigned_SelectedIndexChanged;
            }
            else
            {
                lstAvailable.SelectedIndexChanged -= lstAvailable_SelectedIndexChanged;
                lstAssigned.SelectedIndexChanged -= lstAssigned_SelectedIndexChanged;
            }
        }

        #endregion

        private void lstAvailable_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateData();
            if (null != OnStringsAvailableSelected) OnStringsAvailableSelected(this, EventArgs.Empty);
            DoDataChanged();
        }

        private void lstAssigned_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateData();
            if (null != OnStringsAssignedSelected) OnStringsAssignedSelected(this, EventArgs.Empty);
            DoDataChanged();
        }

        private void btnAssign_Click(object sender, EventArgs e)
        {
            if (null != OnAssignSelected) OnAssignSelected(this, EventArgs.Empty);
        }

        private void btnUnassign_Click(object sender, EventArgs e)
        {
            if (null != OnUnassignSelected) OnUnassignSelected(this, EventArgs.Empty);
        }

        private void DoDataChanged()
        {
            m_isDirty = true;
            if (null != DataChangedEvent) DataChangedEvent(this, EventArgs.Empty);
        }
    }
}
