/*
 * Shows a list of watched cells, each row holding a one-based cell number and that cell's value
 * formatted to two decimals. The value is read from CellBoList by ViewType: temperature for
 * Temperature, voltage for anything else. Callers set CellBoList, add cells with AddCellToWatch
 * using zero-based indices, then call UpdateCellsToWatch repeatedly to refresh the values. On each
 * refresh, rows whose shown text changed turn red and unchanged rows turn black. A shared lock
 * object guards the list view and cell list, and the deleting and clearing flags make refresh and
 * close return early while a delete or clear runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BLayer;
using BLayer.Misc;
using BLayer.VOW.Entities;
using BLayer.VOW;
using Gigasoft.ProEssentials;

namespace NewMiniBatteryExplorer.Controls
{
    public partial class RtCellWatchControl : UserControl
    {
        CustomUIControls1.ThemeButton CloseButton = null;
        CustomUIControls1.ThemeButton ClearButton = null;
        CustomUIControls1.ThemeButton DeleteButton = null;

        private StringBO _currentString = null;
        private List<CellBO> _CellBoList = null;
        private ListViewPanelClose _ClosePanel = null;

        /// <summary>
        /// Starts as Voltage, so a new control shows voltages until ViewType is set.
        /// </summary>
        EnumDataViewType _viewType = EnumDataViewType.Voltage;

        /// <summary>
        /// Every public reader and writer of the list view or cell list takes this lock.
        /// </summary>
        object _lock = new object();

        /// <summary>
        /// These are set only while the lock is held, but refresh and close read them without
        /// locking, so they return at once instead of waiting for the delete or clear.
        /// </summary>
        bool _bDeleting = false;
        bool _bClearing = false;

        public RtCellWatchControl()
        {
            InitializeComponent();

            // Must come after InitializeComponent, because the picture boxes wrapped here are
            // created there.
            CloseButton = new CustomUIControls1.ThemeButton(pictureBoxClose, "Close", true);
            ClearButton = new CustomUIControls1.ThemeButton(pictureBoxClear, "Clear", true);
            DeleteButton = new CustomUIControls1.ThemeButton(pictureBoxDelete, "Delete", true);
        }

        #region event handler
        // cell list panel closing handler
        private void OnCloseCellWatchPanel(object sender, EventArgs e)
        {
            // Close is ignored while a delete or clear is in progress.
            if (_bDeleting) return;
            if (_bClearing) return;

            // With no handler registered the button does nothing and the rows are kept.
            if (_ClosePanel != null)
            {
                listView1.Items.Clear();
                _ClosePanel(this, e);
            }
        }

        // add a event to know about the close button press event
        public void AddClosePanelHandler(ListViewPanelClose handler)
        {
            // Only one handler is held, so a second call replaces the first rather than adding to
            // it.
            _ClosePanel = handler;
        }

        // remove event handler when the panel close button pressed
        public void RemoveClosePanelHandler()
        {
            _ClosePanel = null;
        }
        #endregion

        public List<CellBO> CellBoList
        {
            get { return this._CellBoList; }
            set { this._CellBoList = value; }
        }
        public StringBO CurrentString
        {
            get { return _currentString; }
            set { _currentString = value; }
        }

        // add individual cell
        public void AddCellToWatch(int CellNumber)
        {
            bool bFound = false;
            short iout = -1;
            bool flag;
            float fValue = 0.0f;
            string strValue;

            // lock the access
            lock (_lock)
            {
                // go through the items to find duplicate
                foreach (ListViewItem lvitem in listView1.Items)
                {
                    // Row text is the one-based cell number, so CellNumber 4 matches a row reading
                    // "5". Rows whose text does not parse to a positive short are skipped.
                    flag = Int16.TryParse(lvitem.Text, out iout);
                    if ((iout > 0) && (flag == true))
                    {
                        if (iout == (CellNumber + 1))
                        {
                            bFound = true;
                            break;
                        }
                    }
                    else
                    {
                        bFound = false;
                    }

                }

                // so, if we find the cell not exists in the listview,
                // we add it
                if (!bFound)
                {
                    // Reads with the zero-based index. A null list or an index past the end gives
                    // 0, shown as "0.00".
                    fValue = GetCellValue((uint)(CellNumber));
                    strValue = string.Format("{0:F2}", fValue);

                    ListViewItem item = new ListViewItem();
                    // Stored one-based, so index 0 appears as "1". UpdateCellsToWatch subtracts
                    // one to get the index back.
                    item.Text = string.Format("{0}", CellNumber +1);
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, strValue));

                    listView1.Items.Add(item);
                }
            }
        }

        // which type of data it is going to display
        public EnumDataViewType ViewType
        {
            get { return _viewType; }
            set { _viewType = value; }
        }

        public void UpdateCellsToWatch()
        {
            if (_bClearing) return;
            if (_bDeleting) return;

            short iout = -1;
            float fValue = 0.0f;
            string strValue = "", strOldValue="";
            bool flag;

            try
            {
                lock (_lock)
                {
                    for (int i = 0; i < listView1.Items.Count; i++)
                    {
                        ListViewItem lvitem = listView1.Items[i];

                        // Rows with non-numeric or non-positive text are left untouched.
                        flag = Int16.TryParse(lvitem.Text, out iout);
                        if ((iout > 0) && (flag == true))
                        {
                            iout--; // due to indexing

                            fValue = GetCellValue((uint)iout);
                            strValue = string.Format("{0:F2}", fValue);

                            // Subitem 1 is the value column added in AddCellToWatch. The old text
                            // is kept only for the change test below.
                            strOldValue = lvitem.SubItems[1].Text;
                            lvitem.SubItems[1].Text = strValue;

                            // Compares formatted strings, so changes lost in rounding count as
                            // unchanged: 3.701 and 3.704 both show "3.70" and stay black.
                            if (strOldValue.CompareTo(strValue) == 0)
                            {
                                lvitem.SubItems[0].ForeColor = Color.Black;
                                lvitem.SubItems[1].ForeColor = Color.Black;
                                // just updating the values
                                listView1.Update();
                                listView1.Invalidate();
                            }
                            else
                            {
                                lvitem.SubItems[0].ForeColor = Color.Red;
                                lvitem.SubItems[1].ForeColor = Color.Red;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends this refresh pass, and rows after the failing one keep their
                // old values and colours.
                System.Console.WriteLine("rtCellWatchControll::UpdateCellsToWatch: " + ex.Message);
            }
        }

        // get current cell based on view type
        public float GetCellValue(uint CellIndex)
        {
            float retvalue = 0.0f;

            if (_CellBoList == null) return 0.0f;
            // An index at or beyond Count yields 0, the same as a missing list.
            if ((CellIndex >= _CellBoList.Count) || (CellIndex < 0)) return 0.0f;

            // Callers such as AddCellToWatch already hold this lock. A C# lock is re-entrant on
            // the same thread, so taking it again does not block.
            lock (_lock)
            {
                switch (_viewType)
                {
                    case EnumDataViewType.Temperature:
                        retvalue = _CellBoList[(int)CellIndex].Data.Temperature;
                        break;
                    case EnumDataViewType.Voltage:
                        retvalue = _CellBoList[(int)CellIndex].Data.Voltage;
                        break;
                    default:
                        retvalue = _CellBoList[(int)CellIndex].Data.Voltage;
                        break;

                }
            }
            return retvalue;
        }

        // setting the cell value based on view type
        public void SetCellValue(uint CellIndex, Single value)
        {
            // Writes into the CellBO data of the shared list, chosen by the same view type rule as
            // GetCellValue. A null list or an out-of-range index is silently ignored.
            if (_CellBoList == null) return;
            if ((CellIndex >= _CellBoList.Count) || (CellIndex < 0)) return;

            lock (_lock)
            {
                switch (_viewType)
                {
                    case EnumDataViewType.Temperature:
                        _CellBoList[(int)CellIndex].Data.Temperature = value;
                        break;
                    case EnumDataViewType.Voltage:
                        _CellBoList[(int)CellIndex].Data.Voltage = value;
                        break;
                    default:
                        _CellBoList[(int)CellIndex].Data.Voltage = value;
                        break;

                }
            }
        }

        private void OnItemDelete(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection ListIndices = null;
            ArrayList arrList = null;
            int i = 0, iItem = 0;

            lock (_lock)
            {
                try
                {
                    _bDeleting = true;

                    ListIndices = listView1.SelectedIndices;
                    arrList = new ArrayList(ListIndices.Count);
                    arrList.AddRange(ListIndices);
                    // to delete multiple items 
                    arrList.Sort(); arrList.Reverse();

                    for (i = 0; i < arrList.Count; i++)
                    {
                        iItem = (int)arrList[i];
                        listView1.Items.RemoveAt(iItem);
                    }

                    _bDeleting = false;
                }
                catch (Exception ex)
                {
                    // Failures are only written to the console, and the remaining selected rows
                    // are not removed.
                    System.Console.WriteLine("rtCellWatchControll::OnItemDelete: " + ex.Message);
                }
            }

        }

        void OnClearList(object sender, EventArgs e)
        {
            lock (_lock)
            {
                // The flag is held while the rows are cleared, so a concurrent close or refresh
                // returns early instead of working on a half-cleared list.
                _bClearing = true;

                listView1.Items.Clear();
                _bClearing = false;
            }
        }
    }
}
