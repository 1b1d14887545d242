/*
 * Shows one row per cell, sorted by cell number, and numbers in sequence the cells whose intertier
 * ID is nonzero. When assignment is enabled, it embeds a checkbox in each row for the assignment
 * flag. The caller sets IntertierAssignments and EnableInterTierAssignment, then calls UpdateView
 * to rebuild the list. Clicking a checkbox writes straight into the tagged data object, marks the
 * view dirty and raises DataChangedEvent, while UpdateData copies every checkbox state back in one
 * pass. The checkboxes are disabled when the active session's connection type is OfflineDatabase.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NewMiniBatteryExplorer.Controls.Views;
using System.Diagnostics;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    public partial class Startup_AssignIntertiers : UserControl, IStartup_AssignIntertier
    {
        /// <summary>
        /// Set by checkbox clicks. It is cleared in the constructor and at the end of every
        /// UpdateView, even one that failed.
        /// </summary>
        private bool m_isDirty; 

        /// <summary>
        /// The intertier assignments shown by this view
        /// </summary>
        private List<AssignIntertierViewData> m_intertierAssignments;
        /// <summary>
        /// The list is used by reference: UpdateView sorts it in place and the checkboxes write
        /// into its elements, so the caller's list sees both changes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<AssignIntertierViewData> IntertierAssignments { get { return m_intertierAssignments; } set { m_intertierAssignments = value; } }

        /// <summary>
        /// Turns the ability to assign intertiers on or off
        /// </summary>
        public bool EnableInterTierAssignment
        {
            get { return m_EnableInterTierAssignment; }
            set { m_EnableInterTierAssignment = value; }
        }

        /// <summary>
        /// Orders entries ascending by CellNumber, with equal numbers comparing as 0. List.Sort is
        /// not stable, so entries with the same cell number may end up in any order.
        /// </summary>
        private class CompareByCellID : IComparer<AssignIntertierViewData>
        {
            public int Compare(AssignIntertierViewData x, AssignIntertierViewData y)
            {
                int result = 0; 
                if (x.CellNumber < y.CellNumber)
                    result = -1;
                else if (x.CellNumber > y.CellNumber)
                    result = 1;
                else
                    result = 0;

                return result; 
            }
        }

        #region IView Members

        /// <summary>
        /// Initialize a new instance of the <see cref="T:Startup_AssignIntertiers"/> class.
        /// </summary>
        public Startup_AssignIntertiers()
        {
            InitializeComponent();

            // Attach event handlers 
            this.Load += new EventHandler(Startup_AssignIntertiers_Load);
            this.Leave += new EventHandler(Startup_AssignIntertiers_Leave);

            m_isDirty = false;

            m_intertierAssignments = new List<AssignIntertierViewData>();
        }

        #region IView Members

        public event EventHandler LoadEvent;
        public event EventHandler UnloadEvent;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ViewControl
        {
            get { return this; }
        }

        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        public event EventHandler DataChangedEvent;

        /// <summary>
        /// Rebuilds all rows from m_intertierAssignments, in order: clear the items and embedded
        /// controls, sort, add the rows, then apply enabling. Any exception is only written to
        /// debug output, which can leave the list partly built.
        /// </summary>
        public void UpdateView()
        {
            int iItem = 0;

            try
            {
                // Repopulate the lists based on data 
                CellListView.Items.Clear();
                CellListView.RemoveAllEmbeddedControls();

                // Sort by cell id 
                m_intertierAssignments.Sort(new CompareByCellID());
                // Intertier numbers come from position, not from the ID value. For sorted cells 1,
                // 2, 3 with IntertierID 0, 7, 5, the second column reads blank, 1, 2.
                int intertierCounter = 1; 

                // Create the items 
                foreach (AssignIntertierViewData bank_data in m_intertierAssignments)
                {
                    ListViewItem currentItem = new ListViewItem(bank_data.CellNumber.ToString(), 0);
                    string interTierNumber = " "; 

                    if (bank_data.IntertierID != 0)
                        interTierNumber = (intertierCounter++).ToString();

                    // Add the subitems
                    currentItem.SubItems.Add(interTierNumber);

                    CellListView.Items.Add(currentItem);

                    // With assignment off, no checkbox is embedded, so UpdateData and
                    // EnableUIFeatures find null in column 2 and skip that row.
                    if (EnableInterTierAssignment == true)
                    {
                        // Create checkbox to put into the list 
                        CheckBox assignIntertiereCheckBox = new CheckBox();
                        // The Tag links the checkbox back to its data object, which both the click
                        // handler and UpdateData read.
                        assignIntertiereCheckBox.Tag = bank_data;
                        assignIntertiereCheckBox.Checked = bank_data.IsIntertierAssigned;
                        assignIntertiereCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopCenter;

                        // Add click handler 
                        assignIntertiereCheckBox.Click += new EventHandler(checkbox_Click);
                        // Embed the control
                        CellListView.AddEmbeddedControl(assignIntertiereCheckBox, 2, iItem);
                    }
                    // iItem counts rows as they are added, so it matches the row index given to
                    // AddEmbeddedControl.
                    iItem++;
                }

                // Refresh the controls 
                CellListView.Update();

                EnableUIFeatures();
            }
            catch (Exception exc)
            {
                Debug.WriteLine("Error on Startup_AssignIntertiers.UpdateView() '" + exc.Message + "'");
            }
            finally
            {
                CellListView.Invalidate();
                m_isDirty = false;
            }
        }

        /// <summary>
        /// Sets Enabled on the column-2 checkbox of every row from the active session's connection
        /// type. Any exception is written to trace output and stops the loop, so later rows keep
        /// their previous state.
        /// </summary>
        private void EnableUIFeatures()
        {
            try
            {
                ConnectionTypeEnum connectionType = SystemController.SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType;
                // Editing is allowed for every connection type except OfflineDatabase.
                bool allow_writing = connectionType != ConnectionTypeEnum.OfflineDatabase;

                Control currentControl;
                int iItem;
                for (iItem = 0; iItem < CellListView.Items.Count; iItem++)
                {
                    // Check if the control exists 
                    currentControl = CellListView.GetEmbeddedControl(2, iItem);
                    if (currentControl != null)
                    {
                        currentControl.Enabled = allow_writing;
                    }
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine(exc.ToString());
            }
        }

        /// <summary>
        /// Copies each row's checked state into its tagged data object and skips rows without a
        /// checkbox. Unlike a click, it neither marks the view dirty nor raises DataChangedEvent.
        /// </summary>
        public void UpdateData()
        {
            int iItem = 0;

            // Get control to read values from  
            for (iItem = 0; iItem < CellListView.Items.Count; iItem++)
            {
                // Check if the control exists 
                CheckBox intertier = (CheckBox)CellListView.GetEmbeddedControl(2, iItem);

                if (intertier != null)
                {
                    // get the data object 
                    AssignIntertierViewData cdata = intertier.Tag as AssignIntertierViewData;
                    cdata.IsIntertierAssigned = intertier.Checked;
                }
            }
        }

        /// <summary>
        /// No input is checked here, and the result is always enPassed with empty texts.
        /// </summary>
        public ViewValidationResult ValidateUserInput()
        {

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

        #endregion
        #endregion

        #region Events

        /// <summary>
        /// Writes the new checked state into the data object right away, so the data changes even
        /// if UpdateData is never called. The data object, not this view, is passed as the sender
        /// of DataChangedEvent.
        /// </summary>
        private void checkbox_Click(object sender, EventArgs e)
        {
            m_isDirty = true;
            CheckBox checkbox = sender as CheckBox;
            AssignIntertierViewData viewData = checkbox.Tag as AssignIntertierViewData;
            viewData.IsIntertierAssigned = checkbox.Checked;

            if (DataChangedEvent != null)
                this.DataChangedEvent(viewData, System.EventArgs.Empty);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Re-raises Load as LoadEvent, with this view as sender.
        /// </summary>
        private void Startup_AssignIntertiers_Load(object sender, EventArgs e)
        {
            // Forward load event 
            if (LoadEvent != null)
                LoadEvent(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Leave fires when focus moves out of this control, and listeners receive it as
        /// UnloadEvent.
        /// </summary>
        private void Startup_AssignIntertiers_Leave(object sender, EventArgs e)
        {
            // Forward unload event 
            if (UnloadEvent != null)
                UnloadEvent(this, System.EventArgs.Empty);
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Only UpdateView reads this flag, so a change takes effect at the next rebuild.
        /// </summary>
        private bool m_EnableInterTierAssignment;
        #endregion
    }
}
