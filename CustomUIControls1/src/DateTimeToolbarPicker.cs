/*
 * A toolbar control pairs a drop-down of timestamps with left and right arrow buttons that step
 * through the list and wrap around at either end. Callers fill it through LoadDateTimeSelector,
 * which moves the call to the UI thread; FillDates then puts optional live and latest label
 * entries first, adds one SelString per time, selects the first entry and raises
 * OnDateTimesLoaded. Arrow clicks move _CurrentIndexSelected, set the drop-down to it and raise
 * OnArrowButtonClick with the chosen time. The index-changed handler treats a change as a
 * drop-down pick only while _CurrentButtonClick is NONE; an arrow click sets an arrow value and a
 * click or press on the box resets it. A label entry is reported as DateTime.MinValue, and a
 * drop-down pick also sets App.Instance.HistoricalView.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using BLayer.Misc;
using BLayer;

namespace CustomUIControls1
{
    public class DateTimeToolbarPicker : UserControl 
    {
        /// <summary>
        /// These texts are shown as items and also matched by value in the loops and switch below,
        /// so editing one changes both what is displayed and what is recognised.
        /// </summary>
        private const string _CurrentResistanceString = "Current Resistance";
        private const string _LatestResistanceString = "Latest Resistance";
        private const string _CurrentTemperatureString = "Current Temperature";
        private const string _CurrentVoltageString = "Current Voltage";

        private bool _bEnabled = true;
        /// <summary>
        /// When false, FillDates still fills the list but skips raising OnDateTimesLoaded.
        /// </summary>
        private bool _bFireDateTimesLoadedEvents = true;
        private DateTime _CurrentDate;
        /// <summary>
        /// Holds the last non-empty list given to FillDates; an empty load leaves the earlier list
        /// in place, and UpdateSelChangedSelectedDate does nothing while this is empty.
        /// </summary>
        private List<DateTime> SavedNewTimes = new List<DateTime>();
        /// <summary>
        /// Cached item count, refreshed by SetCurrentTotalItems before each step and after each
        /// fill.
        /// </summary>
        private int _TotalCurrentListViewItems = 0;
        /// <summary>
        /// The position the arrows step from; reset to 0 on every fill and copied from the
        /// drop-down after a pick from it.
        /// </summary>
        private int _CurrentIndexSelected = 0;
        /// <summary>
        /// Tells the index-changed handler whether a selection change came from an arrow or from
        /// the drop-down itself.
        /// </summary>
        private DateTimeToolbarPickerArgs.EnumButtonClickType _CurrentButtonClick = DateTimeToolbarPickerArgs.EnumButtonClickType.NONE;

        /// <summary>
        /// These four are raised with this control as sender, passing on the drop-down's own event
        /// arguments.
        /// </summary>
        public EventHandler OnDateTimeSelectedIndexChangedCtrl = null;
        public EventHandler OnDateTimeSelectionValueChangedCtrl = null;
        public EventHandler OnValueMemberChangedCtrl = null;
        public EventHandler OnTextUpdatedCtrl = null;
        public EventHandler<DateTimeToolbarPickerLoadArgs> OnDateTimesLoaded = null;
        public EventHandler<DateTimeToolbarPickerArgs> OnArrowButtonClick = null;

        /// <summary>
        /// Set when focus enters the control; only the DateTimeToolbarPickerVisited setter clears
        /// it.
        /// </summary>
        bool _visited = false;

        public DateTimeToolbarPicker()
        {
            InitializeComponent();
            this.BackgroundImage = (CustomTheme.GetToolBarBackgroundImage());
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// Disabling greys out only the drop-down and repaints the control and its children; the
        /// arrow buttons stay clickable, but their handlers return early.
        /// </summary>
        public bool bEnabled
        {
            set
            {
                _bEnabled = value;
                comboBoxDateTime.Enabled = _bEnabled;
                comboBoxDateTime.Update();
                this.Invalidate(true);
            }
            get { return _bEnabled; }
        }

        public bool bFireDateTimesLoadedEvents {
            set { _bFireDateTimesLoadedEvents = value; }
            get { return _bFireDateTimesLoadedEvents; }
        }

        /// <summary>
        /// From a worker thread the call is posted with BeginInvoke and returns before the list is
        /// filled, and NewTimes is read later on the UI thread.
        /// </summary>
        public void LoadDateTimeSelector(UInt32 BatteryID, UInt32 StringID, List<DateTime> NewTimes, bool AddLiveDataEntry, bool AddLatestDataEntry, EnumDataViewType view) 
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(() => LoadDateTimeSelector(BatteryID, StringID, NewTimes, AddLiveDataEntry, AddLatestDataEntry, view)));
            }
            else
            {
                FillDates(BatteryID, StringID, NewTimes, AddLiveDataEntry, AddLatestDataEntry, view);
            }         
        }

        /// <summary>
        /// Only the Current Resistance label is matched, not the temperature or voltage ones; with
        /// no match the selection is unchanged. Setting SelectedIndex raises SelectedIndexChanged
        /// and goes through the drop-down path.
        /// </summary>
        public void SetIndexToLiveDataEntry()
        {
            int nIndex = 0;
            foreach (var item in comboBoxDateTime.Items)
            {
                var name = item as string;
                if (!string.IsNullOrEmpty(name) &&
                    name.Equals(_CurrentResistanceString)) {
                    this.comboBoxDateTime.SelectedIndex = nIndex;
                }

                nIndex++;
            }
        }

        /// <summary>
        /// Relabels the existing entry in place: Current becomes Latest when no test is running on
        /// the current string, and Latest becomes Current when one is. Other entries are left as
        /// they are.
        /// </summary>
        public void UpdateDateTimeListLatestLiveEntries(bool resistanceTestRunningOnCurrentString)
        {
            if (this.comboBoxDateTime.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(() => UpdateDateTimeListLatestLiveEntries(resistanceTestRunningOnCurrentString)));
            }
            else
            {
                for (var i = 0; i < this.comboBoxDateTime.Items.Count; i++)
                {
                    var item = comboBoxDateTime.Items[i] as string;

                    if (!(string.IsNullOrEmpty(item)) &&
                        item.Equals(_CurrentResistanceString) &&
                        !resistanceTestRunningOnCurrentString)
                    {
                        this.comboBoxDateTime.Items[i] = _LatestResistanceString;
                    }
                    else if (!string.IsNullOrEmpty(item) &&
                        item.Equals(_LatestResistanceString) &&
                        resistanceTestRunningOnCurrentString)
                    {
                        this.comboBoxDateTime.Items[i] = _CurrentResistanceString;
                    }
                }
            }
        }

        private void FillDates(UInt32 BatteryID, UInt32 StringID, List<DateTime> NewTimes, bool AddLiveDataEntry, bool AddLatestDataEntry, EnumDataViewType view)
        {
            comboBoxDateTime.SuspendLayout();
            // Clearing removes every entry, labels included, so each load rebuilds the whole list.
            comboBoxDateTime.Items.Clear();

            if (AddLiveDataEntry) 
            {
                // A view not listed here adds no live entry even when AddLiveDataEntry is true.
                switch (view)
                {
                    case EnumDataViewType.InterCellResistance:
                    case EnumDataViewType.CellResistance:
                    case EnumDataViewType.InterTierResistance:
                        comboBoxDateTime.Items.Add(_CurrentResistanceString);
                        break;
                    case EnumDataViewType.Temperature:
                        comboBoxDateTime.Items.Add(_CurrentTemperatureString);
                        break;
                    case EnumDataViewType.Voltage:
                        comboBoxDateTime.Items.Add(_CurrentVoltageString);
                        break;
                }
            }

            if (AddLatestDataEntry)
            {
                // The latest entry is always the resistance label, whatever the view, and follows
                // any live entry.
                comboBoxDateTime.Items.Add(_LatestResistanceString);
            }

            if (NewTimes == null || NewTimes.Count == 0)
            {
                comboBoxDateTime.Update();
            }
            else
            {
                // Keeps a reference to the caller's list, not a copy.
                SavedNewTimes = NewTimes;
                DateTime[] dtArray = NewTimes.ToArray();

                for (int i = 0; i < NewTimes.Count; i++)
                {
                    var tm = NewTimes[i];

                    // UTC times are shown in local time. Local and Unspecified times are shown
                    // unchanged.
                    if (tm.Kind == DateTimeKind.Utc)
                    {
                        tm = tm.ToLocalTime();
                    }

                    // The SelString keeps the converted value, so a later TimeStamp read returns
                    // local time rather than the caller's UTC value.
                    SelString time = new DateTimeToolbarPicker.SelString(tm);
                    this.comboBoxDateTime.Items.Add(time);
                }
            }

            SetCurrentTotalItems();
            // The arrows step on from the first entry of the new list.
            _CurrentIndexSelected = 0;

            // Setting index 0 raises SelectedIndexChanged, which can raise OnArrowButtonClick
            // before OnDateTimesLoaded below.
            if (this.comboBoxDateTime.Items.Count > 0)
                comboBoxDateTime.SelectedIndex = 0;

            if (OnDateTimesLoaded != null && _bFireDateTimesLoadedEvents)
            {
                // The arguments carry the caller's list as passed, not the local-time values
                // shown.
                DateTimeToolbarPickerLoadArgs Arg = new DateTimeToolbarPickerLoadArgs(BatteryID, StringID, NewTimes);
                OnDateTimesLoaded(this, Arg);
            }

            comboBoxDateTime.Update();
            comboBoxDateTime.ResumeLayout();
        }

        private int SetCurrentTotalItems()
        {
            _TotalCurrentListViewItems = comboBoxDateTime.Items.Count;                        
            return _TotalCurrentListViewItems;
        }

        /// <summary>
        /// With 5 items at index 0, Left gives -1, which wraps to 4; Right from 4 gives 5, which
        /// wraps to 0. Any other button type re-applies the current index unchanged.
        /// </summary>
        private void UpdateSelectedDate(DateTimeToolbarPickerArgs.EnumButtonType Arrow)
        {
            if (this.SetCurrentTotalItems() == 0) return;
 
            if (Arrow == DateTimeToolbarPickerArgs.EnumButtonType.LeftArrow)
            {
                this._CurrentIndexSelected--;
                if (this._CurrentIndexSelected < 0)
                {
                    this._CurrentIndexSelected = this._TotalCurrentListViewItems - 1;
                }
            }
            else if (Arrow == DateTimeToolbarPickerArgs.EnumButtonType.RightArrow)
            {
                this._CurrentIndexSelected++;
                if (this._CurrentIndexSelected >= this._TotalCurrentListViewItems)
                {
                    this._CurrentIndexSelected = 0;
                }
            }
            
            // This raises SelectedIndexChanged, so the index-changed handler runs before the
            // caller sets _CurrentButtonClick.
            comboBoxDateTime.SelectedIndex = this._CurrentIndexSelected;
            // Processes queued window messages, repaint included, before the selected item is
            // read; other handlers can run during this call.
            Application.DoEvents();

            // Reading the item rather than the index keeps label entries from being treated as
            // timestamps.
            if (comboBoxDateTime.SelectedItem is SelString)
            {
                _CurrentDate = ((SelString)comboBoxDateTime.SelectedItem).TimeStamp;
            }
            else
            {
                // A live or latest label, as a pick from the drop-down takes it.
                _CurrentDate = DateTime.MinValue;
            }

            comboBoxDateTime.Update();
            comboBoxDateTime.Invalidate();
        }

        /// <summary>
        /// Copies the drop-down's index into _CurrentIndexSelected so that the arrows continue from
        /// a manual pick.
        /// </summary>
        private void UpdateSelChangedSelectedDate()
        {
            if (this.SetCurrentTotalItems() == 0) return;

            this._CurrentIndexSelected = comboBoxDateTime.SelectedIndex;
            try
            {
                Application.DoEvents();
            }
            catch (Exception e)
            {
                Debug.WriteLine("comboBoxDateTime.SelectedItem:" + comboBoxDateTime.SelectedItem);
                Debug.WriteLine("current string = " + App.Instance.UserSessions.CurrentString);
                Debug.WriteLine(e);
                Debug.WriteLine(e.Message);
            }

            if (SavedNewTimes.Count > 0)
            {
                // Label entries are plain strings and timestamp entries are SelString, so the
                // item's type decides live versus historical.
                if (comboBoxDateTime.SelectedItem is string)
                {
                    string selectedBitem = (string) comboBoxDateTime.SelectedItem;
                    switch (selectedBitem)
                    {
                        case _CurrentResistanceString:
                        case _LatestResistanceString:
                        case _CurrentTemperatureString:
                        case _CurrentVoltageString:
                            _CurrentDate = DateTime.MinValue;
                            App.Instance.HistoricalView = false;
                            break;
                        // An unrecognised string leaves _CurrentDate and HistoricalView as they
                        // were.
                        default:
                            Debug.WriteLine("ERROR! Cannot determine chosen timepicker value");
                            break;
                    }
                }
                else {
                    // Any non-string item here is assumed to be a SelString, the only other type
                    // FillDates adds.
                    SelString time = (SelString)comboBoxDateTime.SelectedItem;
                    _CurrentDate = time.TimeStamp;
                    App.Instance.HistoricalView = true;
                }
                comboBoxDateTime.Update();
                comboBoxDateTime.Invalidate();
            }
        }

        public int TotalCurrentListViewItems
        {
            get
            {
                return _TotalCurrentListViewItems;
            }
        }

        /// <summary>
        /// Wired to both MouseClick and MouseDown, so touching the box marks the next index change
        /// as a drop-down pick.
        /// </summary>
        private void OnMouseClickSelBox(object sender, MouseEventArgs e)
        {
            _CurrentButtonClick = DateTimeToolbarPickerArgs.EnumButtonClickType.NONE;
        }

        private void OnDateTimeSelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes made while an arrow value is recorded are not reported again here, because
            // the arrow handler raises its own event.
            if (_CurrentButtonClick == DateTimeToolbarPickerArgs.EnumButtonClickType.NONE)
            {
                // With no subscriber, this path does not run at all, so _CurrentDate and
                // _CurrentIndexSelected are not updated from the drop-down either.
                if (OnArrowButtonClick != null)
                {
                    this.UpdateSelChangedSelectedDate();
                    DateTimeToolbarPickerArgs Arg = new DateTimeToolbarPickerArgs();
                    Arg.ArrowClickType = _CurrentButtonClick;
                    Arg.ArrowType = DateTimeToolbarPickerArgs.EnumButtonType.NoneDropdownChange;
                    Arg.DateTimeSelected = _CurrentDate;
                    OnArrowButtonClick(this, Arg);
                 }
            }
        }

        private void OnDateTimeSelectionValueChanged(object sender, EventArgs e)
        {
            if (OnDateTimeSelectionValueChangedCtrl != null)
                OnDateTimeSelectionValueChangedCtrl(this, e);
        }

        private void OnValueMemberChanged(object sender, EventArgs e)
        {
            if (OnValueMemberChangedCtrl != null)
                OnValueMemberChangedCtrl(this, e);
        }

        private void OnTextUpdated(object sender, EventArgs e)
        {
            if (OnTextUpdatedCtrl != null)
                OnTextUpdatedCtrl(this, e);
        }

        private void OnMouseClickLeftButton(object sender, MouseEventArgs e)
        {
            // The index moves before the click type is recorded, so the index change this step
            // causes is seen under the previous click value.
            if (!_bEnabled) return;

            this.UpdateSelectedDate(DateTimeToolbarPickerArgs.EnumButtonType.LeftArrow);
            if (OnArrowButtonClick != null)
            {
                DateTimeToolbarPickerArgs Arg = new DateTimeToolbarPickerArgs();
                // Recorded only when a subscriber exists; it stays set until the drop-down is
                // clicked or pressed.
                _CurrentButtonClick = DateTimeToolbarPickerArgs.EnumButtonClickType.LeftArrowDown;
                Arg.ArrowClickType = _CurrentButtonClick;
                Arg.ArrowType = DateTimeToolbarPickerArgs.EnumButtonType.LeftArrow;
                Arg.DateTimeSelected = _CurrentDate;
                OnArrowButtonClick(this, Arg);
            }
        }

        private void OnMouseClickRightButton(object sender, MouseEventArgs e)
        {
            if (!_bEnabled) return;

            // Same sequence as the left button, stepping forward and wrapping to the first entry.
            this.UpdateSelectedDate(DateTimeToolbarPickerArgs.EnumButtonType.RightArrow);
            if (OnArrowButtonClick != null)
            {
                DateTimeToolbarPickerArgs Arg = new DateTimeToolbarPickerArgs();
                _CurrentButtonClick = DateTimeToolbarPickerArgs.EnumButtonClickType.RightArrowBtnDown;
                Arg.ArrowClickType = _CurrentButtonClick;
                Arg.ArrowType = DateTimeToolbarPickerArgs.EnumButtonType.RightArrow;
                Arg.DateTimeSelected = _CurrentDate;
                OnArrowButtonClick(this, Arg);
            }
        }

        private void OnMouseEnterRightButton(object sender, EventArgs e)
        {
        }

        private void OnMouseLeaveRightButton(object sender, EventArgs e)
        {
        }

        private void DateTimeToolbarPicker_Leave(object sender, EventArgs e)
        {          
        }

        private void DateTimeToolbarPicker_Enter(object sender, EventArgs e)
        {
            _visited = true;
        }

        public bool DateTimeToolbarPickerVisited {
            get {
                return _visited;
            }
            set {
                _visited = value;
            }
        }

        /// <summary>
        /// Only the items are removed; the cached count, the index and SavedNewTimes keep their
        /// values until the next fill or arrow step.
        /// </summary>
        public void ClearDateTimeSelector()
        {
            this.comboBoxDateTime.Items.Clear();
        }

        /// <summary>
        /// This is the item type for timestamp entries. The drop-down displays ToString, which
        /// returns the text formatted at construction or on the last TimeStamp set.
        /// </summary>
        public class SelString
        {
            private DateTime _timeStamp;
            private string _SelString;

            public SelString(DateTime tm)
            {
                this._timeStamp = tm;
                this.FormatTm();
            }

            public string TimeString
            {
                get
                {
                    return _SelString;
                }
            }

            public DateTime TimeStamp
            {
                get
                {
                    return _timeStamp;
                }
                set
                {
                    _timeStamp = value;
                    // Reformatting on every set keeps the displayed text matching the stored time.
                    this.FormatTm();
                }
            }

            private string FormatTm()
            {
                // This is the short date followed by the long time, both in the current culture
                // when it runs; a later culture change is not picked up until TimeStamp is set
                // again.
                this._SelString = _timeStamp.ToShortDateString() + " " + _timeStamp.ToLongTimeString();
                return _SelString;
            }

            public override string ToString()
            {
                return _SelString;
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// This is public, so callers can change items or selection directly, bypassing the cached
        /// count and index kept here.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxDateTime;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Button btnRight;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child controls added to Controls are disposed by the base class; only components is
            // disposed here.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxDateTime = new System.Windows.Forms.ComboBox();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnRight = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBoxDateTime
            // 
            this.comboBoxDateTime.BackColor = System.Drawing.Color.White;
            this.comboBoxDateTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDateTime.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxDateTime.FormattingEnabled = true;
            this.comboBoxDateTime.ItemHeight = 11;
            this.comboBoxDateTime.Location = new System.Drawing.Point(3, 3);
            this.comboBoxDateTime.Margin = new System.Windows.Forms.Padding(3, 3, 1, 3);
            this.comboBoxDateTime.Name = "comboBoxDateTime";
            this.comboBoxDateTime.Size = new System.Drawing.Size(144, 19);
            this.comboBoxDateTime.TabIndex = 0;
            this.comboBoxDateTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseClickSelBox);
            // Mono raises no MouseClick for a drop-down list, only MouseDown.
            this.comboBoxDateTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseClickSelBox);
            this.comboBoxDateTime.SelectedIndexChanged += new System.EventHandler(this.OnDateTimeSelectedIndexChanged);
            this.comboBoxDateTime.ValueMemberChanged += new System.EventHandler(this.OnValueMemberChanged);
            this.comboBoxDateTime.SelectedValueChanged += new System.EventHandler(this.OnDateTimeSelectionValueChanged);
            this.comboBoxDateTime.TextUpdate += new System.EventHandler(this.OnTextUpdated);
            // 
            // btnLeft
            // 
            this.btnLeft.BackColor = System.Drawing.Color.Gray;
            this.btnLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLeft.Location = new System.Drawing.Point(149, 2);
            this.btnLeft.Margin = new System.Windows.Forms.Padding(0);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(22, 22);
            this.btnLeft.TabIndex = 6;
            this.btnLeft.Text = "<";
            this.btnLeft.UseVisualStyleBackColor = false;
            this.btnLeft.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseClickLeftButton);
            // 
            // btnRight
            // 
            this.btnRight.BackColor = System.Drawing.Color.Gray;
            this.btnRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRight.Location = new System.Drawing.Point(173, 2);
            this.btnRight.Margin = new System.Windows.Forms.Padding(0);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(22, 22);
            this.btnRight.TabIndex = 7;
            this.btnRight.Text = ">";
            this.btnRight.UseVisualStyleBackColor = false;
            this.btnRight.MouseLeave += new System.EventHandler(this.OnMouseLeaveRightButton);
            this.btnRight.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseClickRightButton);
            this.btnRight.MouseEnter += new System.EventHandler(this.OnMouseEnterRightButton);
            // 
            // DateTimeToolbarPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.comboBoxDateTime);
            this.Name = "DateTimeToolbarPicker";
            this.Size = new System.Drawing.Size(198, 27);
            this.Leave += new System.EventHandler(this.DateTimeToolbarPicker_Leave);
            this.Enter += new System.EventHandler(this.DateTimeToolbarPicker_Enter);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
