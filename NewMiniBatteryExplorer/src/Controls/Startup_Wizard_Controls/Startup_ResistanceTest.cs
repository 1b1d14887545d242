/*
 * Shows the outcome of a resistance test as a WinForms control: a one-column status list on the
 * left and a per-cell data table on the right. The caller fills HardwareStatus and
 * ResistanceTestData, then calls UpdateView, which syncs each ListView to its list by index. Rows
 * are rebuilt only when a row count differs from its list's count; otherwise only changed cells
 * are rewritten. SetPopulateImageListCallback must be called before InitializeView, or the status
 * icons come from an image list that was never filled. Resizing the control splits each list's
 * width evenly across its columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using NewMiniBatteryExplorer.Controls.Views;
using BLayer.Misc;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    public partial class Startup_ResistanceTest : UserControl, IStartup_ResistanceTestView
    {
        /// <summary>
        /// Entry i drives row i of lstHardwareStatus, supplying its text and image key.
        /// </summary>
        private List<CHardwareStatusItem> m_HardwareStatus;
        /// <summary>
        /// Entry i drives row i of lstResistanceTestData, one value per column.
        /// </summary>
        private List<CBAMResistanceTestData> m_ResistanceTestData;
        /// <summary>
        /// Returned by IsDirty and cleared at the end of each UpdateView.
        /// </summary>
        private bool m_IsDirty;
        /// <summary>
        /// May stay null, in which case InitializeView attaches imageList1 as the designer left it.
        /// </summary>
        private fnPopulateImageListCallback m_PopulateImageListCallback;

        #region Creation & Initialization

        public Startup_ResistanceTest()
        {
            // Builds the child controls first, so the handlers attached below never see them
            // missing.
            InitializeComponent();

            // Both lists start empty rather than null, so UpdateView can read Count before either
            // setter is used.
            m_HardwareStatus = new List<CHardwareStatusItem>();
            m_ResistanceTestData = new List<CBAMResistanceTestData>();
            m_IsDirty = false;
            Load +=new EventHandler(Startup_ResistanceTest_Load);
            Resize += new EventHandler(Startup_ResistanceTest_Resize);
        }

        private void Startup_ResistanceTest_Load(object sender, EventArgs e)
        {
            // Clear any existing items in the list.
            lstHardwareStatus.Items.Clear();
            // Together with the line above, this drops the eleven sample status rows the designer
            // adds. The first UpdateView then rebuilds the rows whenever HardwareStatus is not
            // empty.
            lstResistanceTestData.Items.Clear();

            if (null == GetService(typeof(System.ComponentModel.Design.IDesignerHost)))
            {
            }
        }

        #endregion

        #region IStartupView Members
        public void InitializeView()
        {
            if (null != m_PopulateImageListCallback)
            {
                // Get the image list from the parent.
                m_PopulateImageListCallback(ref imageList1);
            }
            lstHardwareStatus.SmallImageList = imageList1;
            lstHardwareStatus.View = System.Windows.Forms.View.Details;
        }

        public void CleanupView()
        {
            
        }

        #region Callbacks

        public void SetPopulateImageListCallback(fnPopulateImageListCallback callback)
        {
            m_PopulateImageListCallback = callback;
        }

        #endregion
        #endregion

        private void Startup_ResistanceTest_Resize(object sender, EventArgs e)
        {
            // Resize the list columns to fill the empty space.
            int n_Width = lstResistanceTestData.ClientSize.Width;
            // Integer division leaves the remainder unused; a client width of 555 over the eight
            // designer columns gives 69 pixels each, with 3 left over.
            int n_ColWidth = n_Width / lstResistanceTestData.Columns.Count;
            for (int n_Index = 0; n_Index < lstResistanceTestData.Columns.Count; n_Index++)
            {
                lstResistanceTestData.Columns[n_Index].Width = n_ColWidth;
            }

            n_Width = lstHardwareStatus.ClientSize.Width;
            // The status list has a single column, so that column takes the whole client width.
            n_ColWidth = n_Width / lstHardwareStatus.Columns.Count;
            for (int n_Index = 0; n_Index < lstHardwareStatus.Columns.Count; n_Index++)
            {
                lstHardwareStatus.Columns[n_Index].Width = n_ColWidth;
            }
        }

        #region Properties

        /// <summary>
        /// Hidden keeps the designer from writing this list into InitializeComponent.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CHardwareStatusItem> HardwareStatus
        {
            get
            {
                return m_HardwareStatus;
            }
            set
            {
                // The list is stored by reference and the view does not refresh here; changes
                // appear on the next UpdateView.
                m_HardwareStatus = value;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CBAMResistanceTestData> ResistanceTestData
        {
            get
            {
                return m_ResistanceTestData;
            }
            set
            {
                m_ResistanceTestData = value;
            }
        }
        #endregion

        #region Events
        private EventHandler m_DataChangedEvent;
        /// <summary>
        /// Handlers are kept in m_DataChangedEvent through Delegate.Combine and Delegate.Remove;
        /// removing a handler that was never added leaves the field unchanged.
        /// </summary>
        public event EventHandler DataChangedEvent
        {
            add
            {
                m_DataChangedEvent = (EventHandler)Delegate.Combine(m_DataChangedEvent, value);
            }

            remove
            {
                m_DataChangedEvent = (EventHandler)Delegate.Remove(m_DataChangedEvent, value);
            }
        }

        #endregion

        #region Implementation
        #region IView Members

        public bool IsDirty
        {
            get
            {
                return m_IsDirty;
            }
        }

        public void UpdateView()
        {
            // Turn off all events before we do the update.  Otherwise,
            // we could be signaling that the data has changed when we
            // are just updating the view.
            EnableEvents(false);

            // Does the list have exactly the number of items in it?
            if (lstHardwareStatus.Items.Count != m_HardwareStatus.Count)
            {
                // For example, 11 status items against 3 rows clears the list and adds 11 blank
                // rows; the loop below then fills in their text and images.
                lstHardwareStatus.Items.Clear();

                // No, fill up the list with empty strings.
                string[] a_strItems = new string[1] { "" };
                for (int n_Index = 0; n_Index < m_HardwareStatus.Count; n_Index++)
                {
                    // Each row has a single column, so only Text and ImageKey are set later.
                    lstHardwareStatus.Items.Add(new ListViewItem(a_strItems));
                }
            }

            // Step through updating each menu item.  Otherwise a new image will
            // be created every time.
            for (int i = 0; i < m_HardwareStatus.Count; i++)
            {
                // Assigning only on a difference leaves untouched rows alone on repeated
                // refreshes.
                CHardwareStatusItem item = m_HardwareStatus[i];
                ListViewItem lvi = lstHardwareStatus.Items[i];

                // Is the name different?
                if (item.ParameterName != lvi.Text)
                {
                    lvi.Text = item.ParameterName;
                }

                if (item.ImageKey != lvi.ImageKey)
                {
                    // The key is looked up in SmallImageList; a key that is not in it shows no
                    // icon.
                    lvi.ImageKey = item.ImageKey;
                }
            }

            // Does the list have exactly the number of items in it?
            if (lstResistanceTestData.Items.Count != m_ResistanceTestData.Count)
            {
                // Headings are refreshed only when the row count changes. A unit preference
                // changed while the count stays the same keeps the old headings until the count
                // next differs.
                UserPreferences pref = UserPreferences.Instance;
                string str_Voltage = pref.GetTempUnitsString(EnumDataViewType.Voltage);
                string str_Temp = pref.GetTempUnitsString(EnumDataViewType.Temperature);
                string str_Resistance = pref.GetTempUnitsString(EnumDataViewType.CellResistance);
                string str_ICResistance = pref.GetTempUnitsString(EnumDataViewType.InterCellResistance);
                string str_ITResistance = pref.GetTempUnitsString(EnumDataViewType.InterTierResistance);
                string str_TestCurrent = pref.GetTempUnitsString(EnumDataViewType.CurrentAmps);

                // Indexes 0 to 7 assume the eight designer columns; fewer columns would make these
                // lines throw.
                lstResistanceTestData.Columns[0].Text = "Channel #";
                lstResistanceTestData.Columns[1].Text = "Cell/Jar #";
                lstResistanceTestData.Columns[2].Text = string.Format("Voltage ({0})", str_Voltage);
                lstResistanceTestData.Columns[3].Text = string.Format("Temp. ({0})", str_Temp);
                lstResistanceTestData.Columns[4].Text = string.Format("Res. ({0})", str_Resistance);
                lstResistanceTestData.Columns[5].Text = string.Format("IC Res. ({0})", str_ICResistance);
                lstResistanceTestData.Columns[6].Text = string.Format("IT Res. ({0})", str_ITResistance);
                lstResistanceTestData.Columns[7].Text = string.Format("Test Curr. ({0},DC)", str_TestCurrent);

                lstResistanceTestData.Items.Clear();

                // No, fill up the list with empty strings.
                for (int n_Index = 0; n_Index < m_ResistanceTestData.Count; n_Index++)
                {
                    // Eight slots make SubItems[0] to SubItems[7] exist for the update loop below.
                    string[] a_strItems = new string[8];
                    lstResistanceTestData.Items.Add(new ListViewItem(a_strItems));
                }
            }

            // Step through updating each menu item.  Otherwise a new image will
            // be created every time.
            for (int i = 0; i < m_ResistanceTestData.Count; i++)
            {
                CBAMResistanceTestData item = m_ResistanceTestData[i];
                ListViewItem lvi = lstResistanceTestData.Items[i];

                // Is the name different?
                string strItem = item.ChannelNum.ToString();
                // SubItems[0] is the row's own Text, so the channel number is the row label.
                if (lvi.SubItems[0].Text != strItem)
                {
                    lvi.SubItems[0].Text = strItem;
                }

                strItem = item.CellJarNum.ToString();
                if (lvi.SubItems[1].Text != strItem)
                {
                    lvi.SubItems[1].Text = strItem;
                }

                // Voltage keeps three decimals (2.1456 becomes "2.146"), temperature keeps one,
                // and resistances and test current are rounded to whole numbers (312.6 becomes
                // "313"). The current culture sets the decimal separator.
                strItem = item.Voltage.ToString("F3");
                if (lvi.SubItems[2].Text != strItem)
                {

                    lvi.SubItems[2].Text = strItem;
                }

                strItem = item.Temperature.ToString("F1");
                if (lvi.SubItems[3].Text != strItem)
                {
                    lvi.SubItems[3].Text = strItem;
                }

                strItem = item.Resistance.ToString("F0");
                if (lvi.SubItems[4].Text != strItem)
                {
                    lvi.SubItems[4].Text = strItem;
                }

                strItem = item.ICResistance.ToString("F0");
                if (lvi.SubItems[5].Text != strItem)
                {
                    lvi.SubItems[5].Text = strItem;
                }

                strItem = item.ITResistance.ToString("F0");
                if (lvi.SubItems[6].Text != strItem)
                {
                    lvi.SubItems[6].Text = strItem;
                }

                strItem = item.TestCurrent.ToString("F0");
                if (lvi.SubItems[7].Text != strItem)
                {
                    lvi.SubItems[7].Text = strItem;
                }
            }

            // The view is now all properly updated, so
            // the data is no longer dirty.
            m_IsDirty = false;

            // Turn events back on.
            EnableEvents(true);
        }

        public void UpdateData()
        {
        }

        public ViewValidationResult ValidateUserInput()
        {
            // With no input by the user, everything is always fine.
            ViewValidationResult Result = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");

            return Result;
        }

        public void EnableEvents(bool b_enabled)
        {
        }

        #endregion

        #endregion
    }
}
