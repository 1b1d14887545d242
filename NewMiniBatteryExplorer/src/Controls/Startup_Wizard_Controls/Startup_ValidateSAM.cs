/*
 * Shows a wizard page with device identity, a hardware-status list and five reading checks:
 * string, ripple and float current and two ambient temperatures. Each check pairs a device value,
 * a user-entered value and a validation result. A caller sets the properties and then calls
 * UpdateView, which copies the fields into the controls. UpdateData copies the edited text back
 * into the fields, and ValidateUserInput checks that each enabled input parses as a number. Typing
 * raises DataChangedEvent and sets IsDirty; leaving a reading box or pressing Enter in it raises
 * that reading's apply event.
 */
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
    public partial class Startup_ValidateSAM : UserControl, IStartup_ValidateSAMView, IView
    {
        #region Fields

        /// <summary>
        /// Number of reading rows that UpdateView can mark inactive. AllFieldsAreInactive compares
        /// the counter against this, so adding or removing a reading row means changing it.
        /// </summary>
        private const int totalFields = 5;

        /// <summary>
        /// Set by DoDataChanged on any edit and cleared only by UpdateView(true), which overwrites
        /// the user inputs.
        /// </summary>
        private bool m_isDirty;
        private string m_ModelNumber;
        private string m_SerialNumber;
        private string m_BootFirmwareVersion;
        private string m_FlashFirmwareVersion;
        private string m_AddressID;
        private string m_HardwareRevision;
        private string m_TagID;
        /// <summary>
        /// Read by index in UpdateView, where entry i drives list row i. Replacing or resizing this
        /// list takes effect only on the next UpdateView.
        /// </summary>
        private List<CHardwareStatusItem> m_HardwareStatus;
        private float m_StringCurrentFromDevice;
        private float m_StringCurrentUser;
        private Enum_ValidationResult m_StringCurrentResult;
        private float m_RippleCurrentFromDevice;
        private float m_RippleCurrentUser;
        private Enum_ValidationResult m_RippleCurrentResult;
        private float m_FloatCurrentFromDevice;
        private float m_FloatCurrentUser;
        private Enum_ValidationResult m_FloatCurrentResult;
        private float m_AmbientTemperature1FromDevice;
        private float m_AmbientTemperature1User;
        private Enum_ValidationResult m_AmbientTemperature1Result;
        private float m_AmbientTemperature2FromDevice;
        private float m_AmbientTemperature2User;
        private Enum_ValidationResult m_AmbientTemperature2Result;
        /// <summary>
        /// Exposed through the Frequency properties; UpdateView and ValidateUserInput do not read
        /// these three fields.
        /// </summary>
        private int m_FrequencyIndexFromDevice;
        private int m_FrequencyIndexFromUser;
        private Enum_ValidationResult m_FrequencyValidationResult;
        /// <summary>
        /// Gates the second temperature row in UpdateView, UpdateData, ValidateUserInput and
        /// EnableEvents. The constructor sets it true, and it must not change between paired
        /// EnableEvents calls, or handlers would be attached without being detached.
        /// </summary>
        private bool m_AmbientTemperature2Enabled;
        /// <summary>
        /// Set through SetPopulateImageListCallback; it is invoked only from InitializeView, so it
        /// must be set before that call to have any effect.
        /// </summary>
        private fnPopulateImageListCallback m_PopulateImageListCallback;
        /// <summary>
        /// Recomputed from zero on every UpdateView, with one count per row whose result is
        /// Unavailable; for example, three Unavailable rows leave it at 3.
        /// </summary>
        private int fieldsThatAreInactive = 0;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Builds the controls and seeds every field with empty strings, zeros and Unchecked
        /// results, then attaches the input handlers.
        /// </summary>
        public Startup_ValidateSAM()
        {
            // Must run first, because EnableEvents and the Resize handler reach the text boxes and
            // list view that it creates.
            InitializeComponent();
            Resize += Startup_ValidateSAM_Resize;
            Load += Startup_ValidateSAM_Load;

            m_isDirty = false;
            m_ModelNumber = string.Empty;
            m_SerialNumber = string.Empty;
            m_BootFirmwareVersion = string.Empty;
            m_FlashFirmwareVersion = string.Empty;
            m_AddressID = string.Empty;
            m_HardwareRevision = string.Empty;
            m_TagID = string.Empty;
            m_HardwareStatus = new List<CHardwareStatusItem>();
            m_StringCurrentFromDevice = 0.0f;
            m_StringCurrentUser = 0.0f;
            m_StringCurrentResult = Enum_ValidationResult.Unchecked;
            m_RippleCurrentFromDevice = 0.0f;
            m_RippleCurrentUser = 0.0f;
            m_RippleCurrentResult = Enum_ValidationResult.Unchecked;
            m_FloatCurrentFromDevice = 0.0f;
            m_FloatCurrentUser = 0.0f;
            m_FloatCurrentResult = Enum_ValidationResult.Unchecked;
            m_AmbientTemperature1FromDevice = 0.0f;
            m_AmbientTemperature1User = 0.0f;
            m_AmbientTemperature1Result = Enum_ValidationResult.Unchecked;
            m_AmbientTemperature2FromDevice = 0.0f;
            m_AmbientTemperature2User = 0.0f;
            m_AmbientTemperature2Result = Enum_ValidationResult.Unchecked;
            m_AmbientTemperature2Enabled = true;

            // Attaches the handlers once here; from then on UpdateView detaches and reattaches
            // them in pairs, keeping exactly one subscription per event.
            EnableEvents(true);
        }

        /// <summary>
        /// Runs when the control first loads and overrides the designer's tag length limit of 30
        /// with a limit from the system controller.
        /// </summary>
        void Startup_ValidateSAM_Load(object sender, EventArgs e)
        {
            // When hosted in a designer, GetService returns an IDesignerHost; the controller
            // singleton is then skipped so the designer can show the control.
            if (null == GetService(typeof (IDesignerHost))) {
                SetupUserInputMaxLengths();
            }
        }

        #endregion Constructor

        #region IStartup_ValidateSAMView Functions

        /// <summary>
        /// Attaches the image list to the status list before the callback fills it, so the image
        /// keys set by UpdateView can resolve to icons.
        /// </summary>
        public void InitializeView()
        {
            lstHardwareStatus.SmallImageList = imageList1;
            lstHardwareStatus.View = View.Details;

            // The callback is optional; without it, the list keeps whatever images imageList1
            // already has, which is none from the designer.
            if (null != m_PopulateImageListCallback) {
                m_PopulateImageListCallback(ref imageList1);
            }
        }

        public void CleanupView()
        {
            ///> there is nothing to cleanup here ...
        }

        /// <summary>
        /// Only stores the callback; InitializeView is what calls it.
        /// </summary>
        public void SetPopulateImageListCallback(fnPopulateImageListCallback callback)
        {
            m_PopulateImageListCallback = callback;
        }

        #endregion IStartup_ValidateSAMView Functions

        #region Private functions

        /// <summary>
        /// Stretches the single Parameter column to the list's client width on every resize, so the
        /// column always fills the visible area.
        /// </summary>
        void Startup_ValidateSAM_Resize(object sender, EventArgs e)
        {
            int nWidth = lstHardwareStatus.ClientSize.Width;
            lstHardwareStatus.Columns[0].Width = nWidth;
        }

        /// <summary>
        /// Called only outside the designer, from the Load handler.
        /// </summary>
        void SetupUserInputMaxLengths()
        {
            txtTagID.MaxLength = SystemControllerClass.Instance.GuiStrLength_SAMEquipmentTagNumber;
        }

        /// <summary>
        /// Each TextChanged handler only marks the page dirty and notifies listeners. None of them
        /// parses the text; parsing happens later in UpdateData and ValidateUserInput.
        /// </summary>
        private void txtTagID_TextChanged(object sender, EventArgs e)
        {
            DoDataChanged();
        }

        private void txtStringCurrent_TextChanged(object sender, EventArgs e)
        {
            DoDataChanged();
        }

        private void txtRippleCurrent_TextChanged(object sender, EventArgs e)
        {
            DoDataChanged();
        }

        private void txtFloatCurrent_TextChanged(object sender, EventArgs e)
        {
            DoDataChanged();
        }

        private void txtAmbientTemperature1_TextChanged(object sender, EventArgs e)
        {
            DoDataChanged();
        }

        private void txtAmbientTemperature2_TextChanged(object sender, EventArgs e)
        {
            DoDataChanged();
        }

        /// <summary>
        /// Raised when focus leaves the box after validation, and also from the matching KeyPress
        /// handler on Enter, so one edit can raise the event twice.
        /// </summary>
        private void txtAmbientTemperature2_Validated(object sender, EventArgs e)
        {
            if (null != OnAmbientTemperature2UserApply) {
                OnAmbientTemperature2UserApply(this, EventArgs.Empty);
            }
        }

        private void txtAmbientTemperature1_Validated(object sender, EventArgs e)
        {
            if (null != OnAmbientTemperature1UserApply) {
                OnAmbientTemperature1UserApply(this, EventArgs.Empty);
            }
        }

        private void txtFloatCurrent_Validated(object sender, EventArgs e)
        {
            if (null != OnFloatCurrentUserApply) {
                OnFloatCurrentUserApply(this, EventArgs.Empty);
            }
        }

        private void txtRippleCurrent_Validated(object sender, EventArgs e)
        {
            if (null != OnRippleCurrentUserApply) {
                OnRippleCurrentUserApply(this, EventArgs.Empty);
            }
        }

        private void txtStringCurrent_Validated(object sender, EventArgs e)
        {
            if (null != OnStringCurrentUserApply) {
                OnStringCurrentUserApply(this, EventArgs.Empty);
            }
        }

        #endregion // Private functions

        #region IStartup_ValidateSAMView Members

        /// <summary>
        /// One apply event per reading row, raised with this control as sender and empty arguments.
        /// Subscribers must read the typed value themselves, for example after calling UpdateData.
        /// </summary>
        public event EventHandler OnStringCurrentUserApply;
        public event EventHandler OnRippleCurrentUserApply;
        public event EventHandler OnFloatCurrentUserApply;
        public event EventHandler OnAmbientTemperature1UserApply;
        public event EventHandler OnAmbientTemperature2UserApply;

        /// <summary>
        /// A plain store with no control behind it; the value is kept only for callers.
        /// </summary>
        public Enum_ValidationResult FrequencyResult
        {
            get { return m_FrequencyValidationResult; }
            set { m_FrequencyValidationResult = value; }
        }

        public int FrequencyIndexUser
        {
            get { return m_FrequencyIndexFromUser; }
            set { m_FrequencyIndexFromUser = value; }
        }

        public int FrequencyIndexFromDevice
        {
            get { return m_FrequencyIndexFromDevice; }
            set { m_FrequencyIndexFromDevice = value; }
        }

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

        /// <summary>
        /// Hidden from designer serialization, so the list set at run time is not written into the
        /// designer file.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CHardwareStatusItem> HardwareStatus
        {
            get { return m_HardwareStatus; }
            set { m_HardwareStatus = value; }
        }

        public float StringCurrentFromDevice
        {
            get { return m_StringCurrentFromDevice; }
            set { m_StringCurrentFromDevice = value; }
        }

        public float StringCurrentUser
        {
            get { return m_StringCurrentUser; }
            set { m_StringCurrentUser = value; }
        }

        public Enum_ValidationResult StringCurrentResult
        {
            get { return m_StringCurrentResult; }
            set { m_StringCurrentResult = value; }
        }

        public float RippleCurrentFromDevice
        {
            get { return m_RippleCurrentFromDevice; }
            set { m_RippleCurrentFromDevice = value; }
        }

        public float RippleCurrentUser
        {
            get { return m_RippleCurrentUser; }
            set { m_RippleCurrentUser = value; }
        }

        public Enum_ValidationResult RippleCurrentResult
        {
            get { return m_RippleCurrentResult; }
            set { m_RippleCurrentResult = value; }
        }

        public float FloatCurrentFromDevice
        {
            get { return m_FloatCurrentFromDevice; }
            set { m_FloatCurrentFromDevice = value; }
        }

        public float FloatCurrentUser
        {
            get { return m_FloatCurrentUser; }
            set { m_FloatCurrentUser = value; }
        }

        public Enum_ValidationResult FloatCurrentResult
        {
            get { return m_FloatCurrentResult; }
            set { m_FloatCurrentResult = value; }
        }

        public float AmbientTemperature1FromDevice
        {
            get { return m_AmbientTemperature1FromDevice; }
            set { m_AmbientTemperature1FromDevice = value; }
        }

        /// <summary>
        /// Auto-properties with no effect inside this control; the second temperature row is gated
        /// by m_AmbientTemperature2Enabled instead.
        /// </summary>
        public bool AmbTemp1Enabled { get; set; }
        public bool AmbTemp2Enabled { get; set; }

        public float AmbientTemperature1User
        {
            get { return m_AmbientTemperature1User; }
            set { m_AmbientTemperature1User = value; }
        }

        public Enum_ValidationResult AmbientTemperature1Result
        {
            get { return m_AmbientTemperature1Result; }
            set { m_AmbientTemperature1Result = value; }
        }

        public float AmbientTemperature2FromDevice
        {
            get { return m_AmbientTemperature2FromDevice; }
            set { m_AmbientTemperature2FromDevice = value; }
        }

        public float AmbientTemperature2User
        {
            get { return m_AmbientTemperature2User; }
            set { m_AmbientTemperature2User = value; }
        }

        public Enum_ValidationResult AmbientTemperature2Result
        {
            get { return m_AmbientTemperature2Result; }
            set { m_AmbientTemperature2Result = value; }
        }

        /// <summary>
        /// Read by UpdateView, which makes the Tag ID box read-only in effect by disabling it when
        /// this is true.
        /// </summary>
        public bool IsVirtualNode { get; set; }
        /// <summary>
        /// True only when all five rows were Unavailable at the last UpdateView; it stays false
        /// before the first UpdateView, because the counter starts at 0.
        /// </summary>
        public bool AllFieldsAreInactive
        {
            get { return (fieldsThatAreInactive == totalFields ? true : false); }
        }

        public event EventHandler DataChangedEvent;

        /// <summary>
        /// There is no setter; callers clear the flag only by calling UpdateView() or
        /// UpdateView(true).
        /// </summary>
        public bool IsDirty
        {
            get { return m_isDirty; }
        }

        /// <summary>
        /// Full refresh that also overwrites the user input boxes and clears IsDirty.
        /// </summary>
        public void UpdateView()
        {
            UpdateView(true);
        }

        /// <summary>
        /// With includeUserInputFields false, the device values, results and enabled states
        /// refresh, but typed text is kept and IsDirty is left alone. Even then, a row whose result
        /// is Unavailable gets "N/A" written into its box.
        /// </summary>
        public void UpdateView(bool includeUserInputFields)
        {
            // Detaches the handlers so the Text assignments below do not raise DataChangedEvent or
            // mark the page dirty; EnableEvents(true) at the end reattaches them.
            EnableEvents(false);

            lblModelNum.Text = m_ModelNumber;
            lblSerialNum.Text = m_SerialNumber;
            lblBootFirmwareVer.Text = m_BootFirmwareVersion;
            lblFlashFirmwareVer.Text = m_FlashFirmwareVersion;
            lblAddressID.Text = m_AddressID;
            lblHardwareRevision.Text = m_HardwareRevision;

            // The tag box is written on every call, even when includeUserInputFields is false.
            txtTagID.Text = m_TagID;
            txtTagID.Enabled = (IsVirtualNode ? false : true);

            // Rebuilds the rows only when the count differs, using blank placeholders; the loop
            // below fills in text and icons. For example, 3 rows and 4 items give 4 new blank
            // rows, while 3 and 3 reuse the existing rows.
            if (lstHardwareStatus.Items.Count != m_HardwareStatus.Count) {
                lstHardwareStatus.Items.Clear();
                string[] str = { "" };
                for (int i = 0; i < m_HardwareStatus.Count; i++) {
                    lstHardwareStatus.Items.Add(new ListViewItem(str));
                }
            }

            for (int i = 0; i < m_HardwareStatus.Count; i++) {
                CHardwareStatusItem item = m_HardwareStatus[i];
                ListViewItem li = lstHardwareStatus.Items[i];

                // The text is set only when the name changes; the image key on every pass, so a
                // status item that keeps its name but changes its ImageKey shows its new icon.
                if (item.ParameterName != li.Text) {
                    li.Text = item.ParameterName;
                }
                li.ImageKey = item.ImageKey;
            }

            // Reset here so the Unavailable checks below count only this call's state.
            fieldsThatAreInactive = 0;

            string units = string.Empty;
            string str_units = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Temperature);
            units = "Amps DC";
            // "#0" rounds to a whole number with at least one digit: 12.6 shows "13 Amps DC", and
            // 0.4 shows "0 Amps DC".
            lblStringCurrent.Text = String.Format("{0:#0} {1}", m_StringCurrentFromDevice, units);
            if (includeUserInputFields) {
                txtStringCurrent.Text = String.Format("{0:#0}", m_StringCurrentUser);
            }
            // Math.Abs of any float other than NaN is at least 0, so the box is enabled unless the
            // device value is NaN; the Unavailable check below can still disable it.
            txtStringCurrent.Enabled = Math.Abs(m_StringCurrentFromDevice) >= 0.0f ? true : false;
            lblStringCurrentResult.Text = m_StringCurrentResult.ToString();
            // Unavailable overrides the formatted text with "N/A", disables the input and counts
            // the row as inactive. After this, ValidateUserInput skips the row, and UpdateData
            // reads "N/A" as 0.
            if (m_StringCurrentResult == Enum_ValidationResult.Unavailable) {
                lblStringCurrent.Text = "N/A";
                txtStringCurrent.Text = "N/A";
                txtStringCurrent.Enabled = false;
                fieldsThatAreInactive++;
            }
            // The title and value labels copy the input box's final enabled state, so a disabled
            // row looks greyed out as a whole.
            lblStringCurrentTitle.Enabled = txtStringCurrent.Enabled;
            lblStringCurrent.Enabled = lblStringCurrentTitle.Enabled;

            units = "Amps AC";
            lblRippleCurrent.Text = String.Format("{0:#0} {1}", m_RippleCurrentFromDevice, units);
            if (includeUserInputFields) {
                txtRippleCurrent.Text = String.Format("{0:#0}", m_RippleCurrentUser);
            }
            txtRippleCurrent.Enabled = Math.Abs(m_RippleCurrentFromDevice) >= 0.0f ? true : false;
            lblRippleCurrentResult.Text = m_RippleCurrentResult.ToString();
            if (m_RippleCurrentResult == Enum_ValidationResult.Unavailable) {
                lblRippleCurrent.Text = "N/A";
                txtRippleCurrent.Text = "N/A";
                txtRippleCurrent.Enabled = false;
                fieldsThatAreInactive++;
            }
            lblRippleCurrentTitle.Enabled = txtRippleCurrent.Enabled;
            lblRippleCurrent.Enabled = lblRippleCurrentTitle.Enabled;

            units = "mA DC";
            lblFloatCurrent.Text = String.Format("{0:#0} {1}", m_FloatCurrentFromDevice, units);
            if (includeUserInputFields) {
                txtFloatCurrent.Text = String.Format("{0:#0}", m_FloatCurrentUser);
            }
            txtFloatCurrent.Enabled = Math.Abs(m_FloatCurrentFromDevice) >= 0.0f ? true : false;
            lblFloatCurrentResult.Text = m_FloatCurrentResult.ToString();
            if (m_FloatCurrentResult == Enum_ValidationResult.Unavailable) {
                lblFloatCurrent.Text = "N/A";
                txtFloatCurrent.Text = "N/A";
                txtFloatCurrent.Enabled = false;
                fieldsThatAreInactive++;
            }
            lblFloatCurrentTitle.Enabled = txtFloatCurrent.Enabled;
            lblFloatCurrent.Enabled = lblFloatCurrentTitle.Enabled;

            // Reloads preferences on every refresh, so a change to the temperature unit is seen at
            // the next UpdateView.
            BLayer.Misc.UserPreferences.Instance.LoadPreferences();

            // Used only to adjust the user temperature defaults below. The unit suffix comes from
            // str_units, which was read earlier in this method.
            bool isCelsius = BLayer.Misc.UserPreferences.Instance.UserPreference.TemperatureSelection == EnumUserPreferencesTemperature.Celcius;

            // A NaN device temperature shows "N/A" but leaves the input enabled state to the
            // checks below.
            if (Single.IsNaN(m_AmbientTemperature1FromDevice)) {
                lblAmbientTemperature1.Text = "N/A";
            }
            else {
                lblAmbientTemperature1.Text = String.Format("{0:0} {1}",
                                                            m_AmbientTemperature1FromDevice,
                                                            str_units);
            }
            if (includeUserInputFields) {
                // A stored user value of exactly 32 becomes 0 when Celsius is selected; the field
                // itself changes, not only the text. For example, 32 shows "0", and 25.4 shows
                // "25" with the field unchanged.
                if (m_AmbientTemperature1User == 32.0f && isCelsius) {
                    m_AmbientTemperature1User = 0.0f;
                }

                txtAmbientTemperature1.Text = m_AmbientTemperature1User.ToString("0");
            }
            txtAmbientTemperature1.Enabled = Math.Abs(m_AmbientTemperature1FromDevice) >= 0.0f ? true : false;
            lblAmbientTemperature1Result.Text = m_AmbientTemperature1Result.ToString();
            if (m_AmbientTemperature1Result == Enum_ValidationResult.Unavailable) {
                lblAmbientTemperature1.Text = "N/A";
                txtAmbientTemperature1.Text = "N/A";
                txtAmbientTemperature1.Enabled = false;
                fieldsThatAreInactive++;
            }
            lblAmbientTemperature1Title.Enabled = txtAmbientTemperature1.Enabled;
            lblAmbientTemperature1.Enabled = lblAmbientTemperature1Title.Enabled;


            // When the second temperature row is off, its labels and box keep their designer
            // values; its Unavailable check below still applies.
            if (m_AmbientTemperature2Enabled) {
                if (Single.IsNaN(m_AmbientTemperature2FromDevice)) {
                    lblAmbientTemperature2.Text = "N/A";
                }
                else {
                    lblAmbientTemperature2.Text = String.Format("{0:0} {1}",
                                                                m_AmbientTemperature2FromDevice,
                                                                str_units);
                }
                if (includeUserInputFields) {
                    if (m_AmbientTemperature2User == 32.0f && isCelsius) {
                        m_AmbientTemperature2User = 0.0f;
                    }

                    txtAmbientTemperature2.Text = m_AmbientTemperature2User.ToString("0");
                }
                txtAmbientTemperature2.Enabled = Math.Abs(m_AmbientTemperature2FromDevice) >= 0.0f ? true : false;
                lblAmbientTemperature2Result.Text = m_AmbientTemperature2Result.ToString();
            }
            // This check sits outside the enabled block, so an Unavailable second temperature
            // still shows "N/A" and adds to the inactive count.
            if (m_AmbientTemperature2Result == Enum_ValidationResult.Unavailable) {
                lblAmbientTemperature2.Text = "N/A";
                txtAmbientTemperature2.Text = "N/A";
                txtAmbientTemperature2.Enabled = false;
                fieldsThatAreInactive++;
            }
            lblAmbientTemperature2Title.Enabled = txtAmbientTemperature2.Enabled;
            lblAmbientTemperature2.Enabled = lblAmbientTemperature2Title.Enabled;

            // Clears the flag only when the user inputs were overwritten; a partial refresh leaves
            // unsaved edits marked dirty.
            if (includeUserInputFields) {
                m_isDirty = false;
            }
            // Must pair with the EnableEvents(false) above; an early return between them would
            // leave the inputs without handlers.
            EnableEvents(true);
        }

        /// <summary>
        /// Copies the box text into the user fields without validating it. Text that does not parse
        /// becomes 0 through GetFloat, so "N/A" or "" stores 0. Calling ValidateUserInput first is
        /// what reports bad entries.
        /// </summary>
        public void UpdateData()
        {
            m_TagID = txtTagID.Text;
            // The device and result fields are never written here; only the user-entered values
            // move back.
            m_StringCurrentUser = GetFloat(txtStringCurrent.Text);
            m_RippleCurrentUser = GetFloat(txtRippleCurrent.Text);
            m_FloatCurrentUser = GetFloat(txtFloatCurrent.Text);
            m_AmbientTemperature1User = GetFloat(txtAmbientTemperature1.Text);
            // With the second row disabled, its stored user value keeps whatever it held before.
            if (m_AmbientTemperature2Enabled) {
                m_AmbientTemperature2User = GetFloat(txtAmbientTemperature2.Text);
            }
        }

        /// <summary>
        /// Checks the rows in a fixed order: string, ripple and float current, then temperature 1
        /// and temperature 2. It returns at the first enabled box whose text fails Single.TryParse,
        /// focuses that box, and names it in the result. Disabled boxes pass whatever they hold.
        /// Empty text fails the parse, so a cleared enabled box is reported.
        /// </summary>
        public ViewValidationResult ValidateUserInput()
        {
            // One result object starts as passed. A failing branch changes its fields and returns
            // it; if no branch fails, it is returned as passed.
            ViewValidationResult resultPassed = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");

            float value;
            bool result;
            // The parsed value is not kept; only whether parsing succeeded matters here.
            result = Single.TryParse(txtStringCurrent.Text, out value);
            if (txtStringCurrent.Enabled && !result) {
                txtStringCurrent.Focus();
                resultPassed.FieldName = "StringCurrent";
                resultPassed.Reason = "String Current must be a numeric value";
                resultPassed.ResultCode = ViewValidationResult.ResultEnum.enFailed;
                return resultPassed;
            }

            value = 0.0f;
            result = Single.TryParse(txtRippleCurrent.Text, out value);
            if (txtRippleCurrent.Enabled && !result) {
                txtRippleCurrent.Focus();
                resultPassed.FieldName = "RippleCurrent";
                resultPassed.Reason = "Ripple Current must be a value numeric value";
                resultPassed.ResultCode = ViewValidationResult.ResultEnum.enFailed;
                return resultPassed;
            }

            value = 0.0f;
            result = Single.TryParse(txtFloatCurrent.Text, out value);
            if (txtFloatCurrent.Enabled && !result) {
                txtFloatCurrent.Focus();
                resultPassed.FieldName = "FloatCurrent";
                resultPassed.Reason = "Float Current must be a numeric value";
                resultPassed.ResultCode = ViewValidationResult.ResultEnum.enFailed;
                return resultPassed;
            }

            value = 0.0f;
            result = Single.TryParse(txtAmbientTemperature1.Text, out value);
            if (txtAmbientTemperature1.Enabled && !result) {
                txtAmbientTemperature1.Focus();
                resultPassed.FieldName = "AmbientTemperature1";
                resultPassed.Reason = "Ambient Temperature 1 must be a numeric value";
                resultPassed.ResultCode = ViewValidationResult.ResultEnum.enFailed;
                return resultPassed;
            }

            if (m_AmbientTemperature2Enabled) {
                value = 0.0f;
                result = Single.TryParse(txtAmbientTemperature2.Text, out value);
                if (txtAmbientTemperature2.Enabled && !result) {
                    txtAmbientTemperature2.Focus();
                    resultPassed.FieldName = "AmbientTemperature2";
                    resultPassed.Reason = "Ambient Temperature 2 must be a numeric value";
                    resultPassed.ResultCode = ViewValidationResult.ResultEnum.enFailed;
                    return resultPassed;
                }
            }
            // Reached only when every enabled box parsed, for example "12", "-3" or "0.5".
            return resultPassed;
        }

        #endregion IStartup_ValidateSAMView Members

        #region IView Members

        /// <summary>
        /// Attaches the handlers when b_enabled is true and detaches them when it is false. Each
        /// true call adds another subscription, so calls must alternate, as the constructor and
        /// UpdateView do. Besides the handlers, it switches Enter-key acceptance on each box
        /// through UIHelper.
        /// </summary>
        public void EnableEvents(bool b_enabled)
        {
            if (b_enabled) {
                // TextChanged is wired here rather than in InitializeComponent, so the text the
                // designer assigns during construction does not mark the page dirty.
                UIHelper.AcceptEnterKey(txtTagID, true);
                txtTagID.TextChanged += txtTagID_TextChanged;

                UIHelper.AcceptEnterKey(txtStringCurrent, true);
                txtStringCurrent.TextChanged += txtStringCurrent_TextChanged;
                txtStringCurrent.Validated += txtStringCurrent_Validated;
                txtStringCurrent.KeyPress += txtStringCurrent_Keypress;

                UIHelper.AcceptEnterKey(txtRippleCurrent, true);
                txtRippleCurrent.TextChanged += txtRippleCurrent_TextChanged;
                txtRippleCurrent.Validated += txtRippleCurrent_Validated;
                txtRippleCurrent.KeyPress += txtRippleCurrent_Keypress;

                UIHelper.AcceptEnterKey(txtFloatCurrent, true);
                txtFloatCurrent.TextChanged += txtFloatCurrent_TextChanged;
                txtFloatCurrent.Validated += txtFloatCurrent_Validated;
                txtFloatCurrent.KeyPress += txtFloatCurrent_Keypress;

                UIHelper.AcceptEnterKey(txtAmbientTemperature1, true);
                txtAmbientTemperature1.TextChanged += txtAmbientTemperature1_TextChanged;
                txtAmbientTemperature1.Validated += txtAmbientTemperature1_Validated;
                txtAmbientTemperature1.KeyPress += txtAmbientTemperature1_Keypress;

                if (m_AmbientTemperature2Enabled) {
                    UIHelper.AcceptEnterKey(txtAmbientTemperature2, true);
                    txtAmbientTemperature2.TextChanged += txtAmbientTemperature2_TextChanged;
                    txtAmbientTemperature2.Validated += txtAmbientTemperature2_Validated;
                    txtAmbientTemperature2.KeyPress += txtAmbientTemperature2_Keypress;
                }
            }
            else {
                UIHelper.AcceptEnterKey(txtTagID, false);
                txtTagID.TextChanged -= txtTagID_TextChanged;

                UIHelper.AcceptEnterKey(txtStringCurrent, false);
                txtStringCurrent.TextChanged -= txtStringCurrent_TextChanged;
                txtStringCurrent.Validated -= txtStringCurrent_Validated;
                txtStringCurrent.KeyPress -= txtStringCurrent_Keypress;

                UIHelper.AcceptEnterKey(txtRippleCurrent, false);
                txtRippleCurrent.TextChanged -= txtRippleCurrent_TextChanged;
                txtRippleCurrent.Validated -= txtRippleCurrent_Validated;
                txtRippleCurrent.KeyPress -= txtRippleCurrent_Keypress;

                UIHelper.AcceptEnterKey(txtFloatCurrent, false);
                txtFloatCurrent.TextChanged -= txtFloatCurrent_TextChanged;
                txtFloatCurrent.Validated -= txtFloatCurrent_Validated;
                txtFloatCurrent.KeyPress -= txtFloatCurrent_Keypress;

                UIHelper.AcceptEnterKey(txtAmbientTemperature1, false);
                txtAmbientTemperature1.TextChanged -= txtAmbientTemperature1_TextChanged;
                txtAmbientTemperature1.Validated -= txtAmbientTemperature1_Validated;
                txtAmbientTemperature1.KeyPress -= txtAmbientTemperature1_Keypress;

                if (m_AmbientTemperature2Enabled) {
                    UIHelper.AcceptEnterKey(txtAmbientTemperature2, false);
                    txtAmbientTemperature2.TextChanged -= txtAmbientTemperature2_TextChanged;
                    txtAmbientTemperature2.Validated -= txtAmbientTemperature2_Validated;
                    txtAmbientTemperature2.KeyPress -= txtAmbientTemperature2_Keypress;
                }
            }
        }

        /// <summary>
        /// Enter ('\r') raises the same apply event as leaving the box, without waiting for focus
        /// to move. The KeyPressEventArgs is passed as the EventArgs, and the handler ignores it.
        /// </summary>
        private void txtStringCurrent_Keypress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                txtStringCurrent_Validated(sender, e);
            }
        }

        private void txtRippleCurrent_Keypress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                txtRippleCurrent_Validated(sender, e);
            }
        }

        private void txtFloatCurrent_Keypress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                txtFloatCurrent_Validated(sender, e);
            }
        }

        private void txtAmbientTemperature1_Keypress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                txtAmbientTemperature1_Validated(sender, e);
            }
        }

        private void txtAmbientTemperature2_Keypress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                txtAmbientTemperature2_Validated(sender, e);
            }
        }

        /// <summary>
        /// Returns 0 when parsing fails or the text is out of range; for example, "70000" and "-1"
        /// both give 0.
        /// </summary>
        ushort GetUShort(string str_value)
        {
            ushort val = 0;
            ushort.TryParse(str_value, out val);
            return val;
        }

        /// <summary>
        /// TryParse leaves val at 0 on failure, so "abc", "" and "N/A" all become 0 instead of
        /// throwing.
        /// </summary>
        float GetFloat(string str_value)
        {
            float val = 0;
            float.TryParse(str_value, out val);
            return val;
        }

        /// <summary>
        /// Marks the page dirty before notifying listeners, so a DataChangedEvent handler that
        /// reads IsDirty sees true.
        /// </summary>
        void DoDataChanged()
        {
            m_isDirty = true;

            if (null != DataChangedEvent) {
                DataChangedEvent(this, EventArgs.Empty);
            }
        }

        #endregion //IView Members
    }
}
