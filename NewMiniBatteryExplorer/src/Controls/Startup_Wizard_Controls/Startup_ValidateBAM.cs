using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

using BLayer.Misc;
using BLayer.UI;
using NewMiniBatteryExplorer.Controls.Views;
using SystemController;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    /// <summary>
    /// The BAM page of the string validation wizard, the counterpart of Startup_ValidateSAM: the
    /// device information, the cell checks the engineer confirms, one reading of each kind (cell
    /// voltage, cell temperature, intertier and intercell voltage) compared with the engineer's
    /// measurement, and the last resistance test results (a Startup_ResistanceTest).
    /// </summary>
    public partial class Startup_ValidateBAM : UserControl, IStartup_ValidateBAMView, IView
    {
        #region Fields

        private bool m_isDirty;
        private string m_ModelNumber;
        private string m_SerialNumber;
        private string m_BootFirmwareVersion;
        private string m_FlashFirmwareVersion;
        private string m_AddressID;
        private string m_HardwareRevision;
        private string m_TagID;
        private bool m_ActualCellsMonitoredCheck;
        private bool m_TotalCellCountCheck;
        private bool m_LastResistanceTestResultsCheck;
        private bool m_DetectedCellVoltageCheck;
        private int m_ActualCellsMonitoredFrom;
        private int m_ActualCellsMonitoredTo;
        private int m_TotalCellCount;
        private float m_DetectedCellVoltage;

        /// <summary>
        /// The four reading rows, in the order cell voltage, cell temperature, intertier voltage,
        /// intercell voltage.
        /// </summary>
        private ReadingRow[] m_rows;

        #endregion Fields

        /// <summary>
        /// One reading row of the page: the cell picked, the device's reading, the engineer's entry
        /// and the result.
        /// </summary>
        private class ReadingRow
        {
            public Label Title;
            public ComboBox CellNumber;
            public Label Reading;
            public TextBox User;
            public Label Result;
            public List<CBAMCellReadingDetail> Readings = new List<CBAMCellReadingDetail>();
            public int SelectedNum;
            public string Format;
            public Func<string> Units;
            public EventHandler Apply;

            public CBAMCellReadingDetail Selected
            {
                get { return Readings.Find(r => r.CellNumber == SelectedNum); }
            }
        }

        #region Constructor

        public Startup_ValidateBAM()
        {
            InitializeComponent();

            m_isDirty = false;
            m_ModelNumber = string.Empty;
            m_SerialNumber = string.Empty;
            m_BootFirmwareVersion = string.Empty;
            m_FlashFirmwareVersion = string.Empty;
            m_AddressID = string.Empty;
            m_HardwareRevision = string.Empty;
            m_TagID = string.Empty;

            m_rows = new ReadingRow[]
            {
                new ReadingRow { Title = lblCellVoltageTitle, CellNumber = cboCellVoltage, Reading = lblCellVoltage, User = txtCellVoltage, Result = lblCellVoltageResult,
                                 Format = "{0:0.000} {1}", Units = () => UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Voltage),
                                 Apply = (s, e) => { if (null != OnCellVoltageUserApply) OnCellVoltageUserApply(this, EventArgs.Empty); } },
                new ReadingRow { Title = lblCellTemperatureTitle, CellNumber = cboCellTemperature, Reading = lblCellTemperature, User = txtCellTemperature, Result = lblCellTemperatureResult,
                                 Format = "{0:0} {1}", Units = () => UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Temperature),
                                 Apply = (s, e) => { if (null != OnCellTemperatureUserApply) OnCellTemperatureUserApply(this, EventArgs.Empty); } },
                new ReadingRow { Title = lblITVoltageTitle, CellNumber = cboITVoltage, Reading = lblITVoltage, User = txtITVoltage, Result = lblITVoltageResult,
                                 Format = "{0:0.000} {1}", Units = () => UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Voltage),
                                 Apply = (s, e) => { if (null != OnITCellVoltageUserApply) OnITCellVoltageUserApply(this, EventArgs.Empty); } },
                new ReadingRow { Title = lblICVoltageTitle, CellNumber = cboICVoltage, Reading = lblICVoltage, User = txtICVoltage, Result = lblICVoltageResult,
                                 Format = "{0:0.000} {1}", Units = () => UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Voltage),
                                 Apply = (s, e) => { if (null != OnICCellVoltageUserApply) OnICCellVoltageUserApply(this, EventArgs.Empty); } },
            };

            Load += Startup_ValidateBAM_Load;
            EnableEvents(true);
        }

        /// <summary>
        /// The tag length comes from SystemController, which the forms designer does not have.
        /// </summary>
        void Startup_ValidateBAM_Load(object sender, EventArgs e)
        {
            if (null == GetService(typeof(IDesignerHost)))
            {
                txtTagID.MaxLength = SystemControllerClass.Instance.GuiStrLength_BAMEquipmentTagNumber;
            }
        }

        #endregion Constructor

        #region IStartup_ValidateBAMView Functions

        public void InitializeView()
        {
            startup_ResistanceTest1.InitializeView();
        }

        public void CleanupView()
        {
            startup_ResistanceTest1.CleanupView();
        }

        /// <summary>
        /// The status list with its icons is the resistance test control's, so the callback goes
        /// there.
        /// </summary>
        public void SetPopulateImageListCallback(fnPopulateImageListCallback callback)
        {
            startup_ResistanceTest1.SetPopulateImageListCallback(callback);
        }

        #endregion IStartup_ValidateBAMView Functions

        #region IStartup_ValidateBAMView Members

        public event EventHandler OnCellVoltageUserApply;
        public event EventHandler OnCellTemperatureUserApply;
        public event EventHandler OnITCellVoltageUserApply;
        public event EventHandler OnICCellVoltageUserApply;

        public bool IsVirtualNode { get; set; }

        public string ModelNumber
        {
            get { return m_ModelNumber; }
            set { m_ModelNumber = value; }
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string BootFirmwareVersion
        {
            get { return m_BootFirmwareVersion; }
            set { m_BootFirmwareVersion = value; }
        }

        public string FlashFirmwareVersion
        {
            get { return m_FlashFirmwareVersion; }
            set { m_FlashFirmwareVersion = value; }
        }

        public string AddressID
        {
            get { return m_AddressID; }
            set { m_AddressID = value; }
        }

        public string HardwareRevision
        {
            get { return m_HardwareRevision; }
            set { m_HardwareRevision = value; }
        }

        public string TagID
        {
            get { return m_TagID; }
            set { m_TagID = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CHardwareStatusItem> HardwareStatus
        {
            get { return startup_ResistanceTest1.HardwareStatus; }
            set { startup_ResistanceTest1.HardwareStatus = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CBAMResistanceTestData> ResistanceTestData
        {
            get { return startup_ResistanceTest1.ResistanceTestData; }
            set { startup_ResistanceTest1.ResistanceTestData = value; }
        }

        public bool ActualCellsMonitoredCheck
        {
            get { return m_ActualCellsMonitoredCheck; }
            set { m_ActualCellsMonitoredCheck = value; }
        }

        public bool TotalCellCountCheck
        {
            get { return m_TotalCellCountCheck; }
            set { m_TotalCellCountCheck = value; }
        }

        public bool LastResistanceTestResultsCheck
        {
            get { return m_LastResistanceTestResultsCheck; }
            set { m_LastResistanceTestResultsCheck = value; }
        }

        public bool DetectedCellVoltageCheck
        {
            get { return m_DetectedCellVoltageCheck; }
            set { m_DetectedCellVoltageCheck = value; }
        }

        public int ActualCellsMonitoredFrom
        {
            get { return m_ActualCellsMonitoredFrom; }
            set { m_ActualCellsMonitoredFrom = value; }
        }

        public int ActualCellsMonitoredTo
        {
            get { return m_ActualCellsMonitoredTo; }
            set { m_ActualCellsMonitoredTo = value; }
        }

        public int TotalCellCount
        {
            get { return m_TotalCellCount; }
            set { m_TotalCellCount = value; }
        }

        public float DetectedCellVoltage
        {
            get { return m_DetectedCellVoltage; }
            set { m_DetectedCellVoltage = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CBAMCellReadingDetail> VoltageReadings
        {
            get { return m_rows[0].Readings; }
            set { m_rows[0].Readings = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CBAMCellReadingDetail> TemeratureReadings
        {
            get { return m_rows[1].Readings; }
            set { m_rows[1].Readings = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CBAMCellReadingDetail> ITVoltageReadings
        {
            get { return m_rows[2].Readings; }
            set { m_rows[2].Readings = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CBAMCellReadingDetail> ICVoltageReadings
        {
            get { return m_rows[3].Readings; }
            set { m_rows[3].Readings = value; }
        }

        public int SelectedCellNumVoltageReading
        {
            get { return m_rows[0].SelectedNum; }
            set { m_rows[0].SelectedNum = value; }
        }

        public int SelectedCellNumTemperatureReading
        {
            get { return m_rows[1].SelectedNum; }
            set { m_rows[1].SelectedNum = value; }
        }

        public int SelectedITNumVoltageReading
        {
            get { return m_rows[2].SelectedNum; }
            set { m_rows[2].SelectedNum = value; }
        }

        public int SelectedICNumVoltageReading
        {
            get { return m_rows[3].SelectedNum; }
            set { m_rows[3].SelectedNum = value; }
        }

        #endregion IStartup_ValidateBAMView Members

        #region IView Members

        public event EventHandler DataChangedEvent;

        public bool IsDirty
        {
            get { return m_isDirty; }
        }

        public void UpdateView()
        {
            UpdateView(true);
        }

        /// <summary>
        /// Rewrites the page from the fields with events detached. Without includeUserInputFields
        /// the engineer's entries stay as typed and the page stays dirty.
        /// </summary>
        public void UpdateView(bool includeUserInputFields)
        {
            EnableEvents(false);

            lblModelNum.Text = m_ModelNumber;
            lblSerialNum.Text = m_SerialNumber;
            lblBootFirmwareVer.Text = m_BootFirmwareVersion;
            lblFlashFirmwareVer.Text = m_FlashFirmwareVersion;
            lblAddressID.Text = m_AddressID;
            lblHardwareRevision.Text = m_HardwareRevision;
            if (includeUserInputFields)
            {
                txtTagID.Text = m_TagID;
            }
            txtTagID.Enabled = !IsVirtualNode;

            chkActualCellsMonitored.Text = string.Format("Actual cells/jars monitored: {0} - {1}", m_ActualCellsMonitoredFrom, m_ActualCellsMonitoredTo);
            chkTotalCellCount.Text = string.Format("Total cell/jar count: {0}", m_TotalCellCount);
            chkDetectedCellVoltage.Text = string.Format("Detected cell/jar voltage: {0:0.00} {1}", m_DetectedCellVoltage, UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Voltage));
            chkActualCellsMonitored.Checked = m_ActualCellsMonitoredCheck;
            chkTotalCellCount.Checked = m_TotalCellCountCheck;
            chkDetectedCellVoltage.Checked = m_DetectedCellVoltageCheck;
            chkLastResistanceTestResults.Checked = m_LastResistanceTestResultsCheck;

            foreach (ReadingRow row in m_rows)
            {
                row.CellNumber.Items.Clear();
                foreach (CBAMCellReadingDetail detail in row.Readings)
                {
                    row.CellNumber.Items.Add(detail.CellNumber);
                }
                // An unknown number falls back to the first reading of the list.
                if (null == row.Selected && row.Readings.Count > 0)
                {
                    row.SelectedNum = row.Readings[0].CellNumber;
                }
                ShowRow(row, includeUserInputFields);
            }

            startup_ResistanceTest1.UpdateView();

            if (includeUserInputFields)
            {
                m_isDirty = false;
            }
            EnableEvents(true);
        }

        /// <summary>
        /// A row with no reading, or whose reading is Unavailable, shows N/A and takes no entry.
        /// </summary>
        private void ShowRow(ReadingRow row, bool includeUserInputFields)
        {
            CBAMCellReadingDetail detail = row.Selected;
            bool available = (null != detail && detail.ValidationResult != Enum_ValidationResult.Unavailable);

            row.CellNumber.SelectedIndex = (null != detail) ? row.Readings.IndexOf(detail) : -1;
            row.CellNumber.Enabled = available;
            row.User.Enabled = available;
            row.Title.Enabled = available;
            row.Reading.Enabled = available;

            if (!available)
            {
                row.Reading.Text = "N/A";
                row.User.Text = "N/A";
                row.Result.Text = Enum_ValidationResult.Unavailable.ToString();
                return;
            }

            row.Reading.Text = string.Format(row.Format, detail.DeviceReading, row.Units());
            if (includeUserInputFields)
            {
                row.User.Text = detail.UserReading.ToString("0.###");
            }
            row.Result.Text = detail.ValidationResult.ToString();
        }

        /// <summary>
        /// Copies the boxes back into the fields and the selected readings. Text that does not
        /// parse becomes 0.
        /// </summary>
        public void UpdateData()
        {
            m_TagID = txtTagID.Text;
            m_ActualCellsMonitoredCheck = chkActualCellsMonitored.Checked;
            m_TotalCellCountCheck = chkTotalCellCount.Checked;
            m_DetectedCellVoltageCheck = chkDetectedCellVoltage.Checked;
            m_LastResistanceTestResultsCheck = chkLastResistanceTestResults.Checked;

            foreach (ReadingRow row in m_rows)
            {
                CBAMCellReadingDetail detail = row.Selected;
                if (null != detail && row.User.Enabled)
                {
                    detail.UserReading = GetFloat(row.User.Text);
                }
            }
        }

        /// <summary>
        /// Checks the enabled entry boxes in screen order and stops at the first that is not a
        /// number.
        /// </summary>
        public ViewValidationResult ValidateUserInput()
        {
            ViewValidationResult result = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");

            float value;
            foreach (ReadingRow row in m_rows)
            {
                if (row.User.Enabled && !Single.TryParse(row.User.Text, out value))
                {
                    row.User.Focus();
                    result.FieldName = row.Title.Text;
                    result.Reason = row.Title.Text + " must be a numeric value";
                    result.ResultCode = ViewValidationResult.ResultEnum.enFailed;
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Attach and detach must stay paired, or one edit raises the events twice.
        /// </summary>
        public void EnableEvents(bool b_enabled)
        {
            UIHelper.AcceptEnterKey(txtTagID, b_enabled);
            if (b_enabled)
            {
                txtTagID.TextChanged += Input_Changed;
                chkActualCellsMonitored.CheckedChanged += Input_Changed;
                chkTotalCellCount.CheckedChanged += Input_Changed;
                chkDetectedCellVoltage.CheckedChanged += Input_Changed;
                chkLastResistanceTestResults.CheckedChanged += Input_Changed;
            }
            else
            {
                txtTagID.TextChanged -= Input_Changed;
                chkActualCellsMonitored.CheckedChanged -= Input_Changed;
                chkTotalCellCount.CheckedChanged -= Input_Changed;
                chkDetectedCellVoltage.CheckedChanged -= Input_Changed;
                chkLastResistanceTestResults.CheckedChanged -= Input_Changed;
            }

            foreach (ReadingRow row in m_rows)
            {
                UIHelper.AcceptEnterKey(row.User, b_enabled);
                if (b_enabled)
                {
                    row.User.TextChanged += Input_Changed;
                    row.User.Validated += row.Apply;
                    row.User.KeyPress += User_KeyPress;
                    row.CellNumber.SelectedIndexChanged += CellNumber_SelectedIndexChanged;
                }
                else
                {
                    row.User.TextChanged -= Input_Changed;
                    row.User.Validated -= row.Apply;
                    row.User.KeyPress -= User_KeyPress;
                    row.CellNumber.SelectedIndexChanged -= CellNumber_SelectedIndexChanged;
                }
            }
        }

        #endregion IView Members

        #region Private functions

        private void Input_Changed(object sender, EventArgs e)
        {
            DoDataChanged();
        }

        /// <summary>
        /// Enter applies the entry as leaving the box does.
        /// </summary>
        private void User_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Array.Find(m_rows, r => r.User == sender).Apply(sender, e);
            }
        }

        /// <summary>
        /// Picking another cell shows that cell's reading, entry and result.
        /// </summary>
        private void CellNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadingRow row = Array.Find(m_rows, r => r.CellNumber == sender);
            if (row.CellNumber.SelectedIndex < 0)
                return;

            row.SelectedNum = row.Readings[row.CellNumber.SelectedIndex].CellNumber;
            EnableEvents(false);
            ShowRow(row, true);
            EnableEvents(true);
            DoDataChanged();
        }

        float GetFloat(string str_value)
        {
            float val = 0;
            float.TryParse(str_value, out val);
            return val;
        }

        void DoDataChanged()
        {
            m_isDirty = true;

            if (null != DataChangedEvent)
            {
                DataChangedEvent(this, EventArgs.Empty);
            }
        }

        #endregion Private functions
    }
}
