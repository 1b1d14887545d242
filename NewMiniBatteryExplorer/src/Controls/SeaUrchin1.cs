/*
 * Draws one battery string's per-cell readings (voltage, temperature, cell resistance or
 * inter-cell resistance, chosen by ViewType) as a ring of bars on a ProEssentials polar chart,
 * with red and yellow threshold marks and a readout for the cell under the mouse. Assigning
 * CurrentString loads the string's cells, sets the point count and ring labels, and then calls
 * UpdateCellData. UpdateCellData computes min, max and average, sets the radial range, writes the
 * bars and marks as graph annotations, and stores each drawn cell's start and end angle. The mouse
 * handlers convert pixels to a chart angle and a radial value, map the angle to a cell through
 * GetCellIndex using those stored angles, and raise mouse-over or browse/trend events to
 * subscribers. Slice clicks first check that history has been downloaded.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using BLayer.Misc;
using BLayer.VOW.Entities;
using DataLayer;
using SystemController;

namespace NewMiniBatteryExplorer.Controls
{
    public partial class SeaUrchin1 : UserControl, ICloneable, IDisposable
    {
        /// <summary>
        /// Result of GetHistoryStatus. CellPieChart_Click uses it to choose between showing a wait
        /// message, showing a no-history message, or raising the slice-click event.
        /// </summary>
        private enum HistoryStatus
        {
            Downloading,
            NoHistory,
            HasHistory,
        }
        /// <summary>
        /// Static, so the counter is shared by every instance. Clone appends it to the copied Name
        /// and then increments it, so successive clones of a control named "SeaUrchin1" get
        /// "SeaUrchin10", "SeaUrchin11" and so on.
        /// </summary>
        static int NameIncrement = 0;

        private Pepso CellPieChart;

        float _OldHeight = 0;

        IContainer components = null;
        /// <summary>
        /// Disposes the designer container's components only on an explicit dispose, then lets the
        /// base class dispose the child controls, including CellPieChart.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } // Dispose(bool)

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CellPieChart = new Pepso();
            this.SuspendLayout();
            // 
            // CellPieChart
            // 
            this.CellPieChart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.CellPieChart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CellPieChart.Dock = DockStyle.Fill;
            this.CellPieChart.Location = new System.Drawing.Point(0, 0);
            this.CellPieChart.Name = "CellPieChart";
            this.CellPieChart.Size = new System.Drawing.Size(137, 145);
            this.CellPieChart.TabIndex = 0;
            this.CellPieChart.Text = "pepso1";
            this.CellPieChart.Click += new System.EventHandler(this.CellPieChart_Click);
            this.CellPieChart.MouseLeave += new System.EventHandler(this.CellPieChart_MouseLeave);
            this.CellPieChart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CellPieChart_MouseMove);
            // 
            // SeaUrchin1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.CausesValidation = false;
            this.Controls.Add(this.CellPieChart);
            this.DoubleBuffered = true;
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Name = "SeaUrchin1";
            this.Size = new System.Drawing.Size(137, 145);
            this.Resize += new System.EventHandler(this.SeaUrchin1_Resize);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// InitPieChart must run after InitializeComponent, because it configures the CellPieChart
        /// instance that InitializeComponent creates.
        /// </summary>
        public SeaUrchin1()
        {
            InitializeComponent();
            InitPieChart();
            _OldHeight = this.Height;
        }

        /// <summary>
        /// Builds a new control and copies layout, appearance, name, parent and global-threshold
        /// settings onto it. CurrentString is not copied, so the clone draws nothing until a string
        /// is assigned. IsInterCell, the threshold types and the individual enables keep their
        /// defaults. Assigning Parent adds the clone to the same parent's Controls collection.
        /// </summary>
        public object Clone()
        {
            SeaUrchin1 cM = new SeaUrchin1();
            /** UserControl Properties **/
            cM.Anchor = this.Anchor;
            cM.AutoScaleDimensions = this.AutoScaleDimensions;
            cM.AutoScaleMode = this.AutoScaleMode;
            cM.AutoScroll = this.AutoScroll;
            cM.AutoScrollMargin = this.AutoScrollMargin;
            cM.AutoScrollMinSize = this.AutoScrollMinSize;
            cM.AutoScrollOffset = this.AutoScrollOffset;
            cM.AutoScrollPosition = this.AutoScrollPosition;
            cM.AutoSize = this.AutoSize;
            cM.AutoSizeMode = this.AutoSizeMode;
            cM.AutoValidate = this.AutoValidate;
            cM.BackColor = this.BackColor;
            cM.BackgroundImage = this.BackgroundImage;
            cM.BackgroundImageLayout = this.BackgroundImageLayout;
            cM.BorderStyle = this.BorderStyle;
            cM.Bounds = this.Bounds;
            cM._bGlobalThresholdsEnable = this._bGlobalThresholdsEnable;
            cM._GlobalHighThreshold = this._GlobalHighThreshold;
            cM._GlobalLowThreshold = this._GlobalLowThreshold;
            cM._parent = this._parent;
            cM.ClientSize = this.ClientSize;
            cM.Dock = this.Dock;
            cM.DoubleBuffered = this.DoubleBuffered;
            cM.Enabled = this.Enabled;
            cM.Font = this.Font;
            cM.FontHeight = this.FontHeight;
            cM.ForeColor = this.ForeColor;
            cM.Height = this.Height;
            cM.Margin = this.Margin;
            cM.MaximumSize = this.MaximumSize;
            cM.MinimumSize = this.MinimumSize;
            // The clone's name uses the shared counter before it is incremented, so the name is
            // unique among clones made in this process.
            cM.Name = this.Name + NameIncrement;
            ++NameIncrement;
            cM.Padding = this.Padding;
            cM.Parent = this.Parent;
            cM.TextPieTitle = this.TextPieTitle;
            cM.Region = this.Region;
            cM.Size = this.Size;
            cM.ViewType = this.ViewType;
            cM.Cursor = this.Cursor;
            return cM;
        } // Clone()

        /// <summary>
        /// Read by the CurrentString setter. When true, the ring shows one point fewer than the
        /// string's measurement points.
        /// </summary>
        bool _IsInterCell = false;
        public bool IsInterCell
        {
            get
            {
                return _IsInterCell;
            }
            set
            {
                _IsInterCell = value;
            } // setter
        } // IsInterCell

      
        /// <summary>
        /// Copied into SelectedSliceArgs on each mouse-over change, so subscribers know which
        /// threshold kind the reported high value belongs to.
        /// </summary>
        EnumThresholdType _HighThresholdType = EnumThresholdType.IHT;
        public EnumThresholdType HighThresholdType
        {
            get
            {
                return _HighThresholdType;
            }
            set
            {
                _HighThresholdType = value;
            } // setter
        } // HighThresholdType

        EnumThresholdType _LowThresholdType = EnumThresholdType.ILT;
        public EnumThresholdType LowThresholdType
        {
            get
            {
                return _LowThresholdType;
            }
            set
            {
                _LowThresholdType = value;
            } // setter
        } // LowThresholdType

        /// <summary>
        /// The starting value -100000 lies below any real reading. Clone copies it, and it is
        /// otherwise only exposed through the property.
        /// </summary>
        float _GlobalHighThreshold = -100000;
        public float GlobalHighThreshold
        {
            get
            {
                return _GlobalHighThreshold;
            }
            set
            {
                _GlobalHighThreshold = value;
            } // setter
        } // GlobalHighThreshold

        float _GlobalLowThreshold = 100000;
        public float GlobalLowThreshold
        {
            get
            {
                return _GlobalLowThreshold;
            }
            set
            {
                _GlobalLowThreshold = value;
            } // setter
        } // GlobalLowThreshold

        /// <summary>
        /// Low starting sentinels for a maximum and high ones for a minimum, the same pattern
        /// UpdateCellData uses for _GlobalMaxValue and _GlobalMinValue.
        /// </summary>
        double _Lowest_HighThresholdValue = -100000;
        double _Lowest_LowThresholdValue = 100000;
        bool _IndividualHighThresholdEnable = false;
        public bool IndividualHighThresholdEnable
        {
            get
            {
                return _IndividualHighThresholdEnable;
            }
            set
            {
                _IndividualHighThresholdEnable = value;
            } // setter
        } // IndividualHighThresholdEnable

        bool _IndividualLowThresholdEnable = false;
        public bool IndividualLowThresholdEnable
        {
            get
            {
                return _IndividualLowThresholdEnable;
            }
            set
            {
                _IndividualLowThresholdEnable = value;
            } // setter
        } // IndividualLowThresholdEnable

        /// <summary>
        /// Filled by CalculateMinMaxAvg on every draw and reported to mouse-over subscribers. The
        /// ±100000 starting values let the first valid reading replace both extremes.
        /// </summary>
        double _GlobalMaxValue = -100000;
        uint _CellWithMaxValue = 0;
        double _GlobalMinValue = 100000;
        uint _CellWithMinValue = 0;
        double _GlobalAvgValue = 0;
        bool _bGlobalThresholdsEnable = true;

        /// <summary>
        /// Also pushes the count to the chart's point count. SetCellLabels, which runs after this
        /// in the CurrentString setter, may lower that point count again for more than 60 cells.
        /// UpdateCellData and GetCellIndex still loop over this full count.
        /// </summary>
        public int NumberOfCells
        {
            get
            {
                return _NumCells;
            }
            set
            {
                _NumCells = value;
                // NumberOfCells is used to index CellStartAngle and CellEndAngle, whose length is
                // Constants.MaxCellsInSystem. A larger count makes UpdateCellData throw
                // IndexOutOfRangeException.
                this.CellPieChart.PeData.Points = _NumCells;
            } // setter
        } // NumberOfCells

        /// <summary>
        /// Setting this does not redraw. UpdateCellData(viewType) both sets it and redraws.
        /// </summary>
        public EnumDataViewType ViewType
        {
            get
            {
                return _viewType;
            }
            set
            {
                _viewType = value;
            } // setter
        } // ViewType

        bool _bChartRings = true;

        /// <summary>
        /// Passed as the string name in the browse/trend and mouse-over event arguments. It is
        /// separate from the chart's MainTitle, which the CurrentString setter takes from the
        /// string data.
        /// </summary>
        public string TextPieTitle
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            } // setter
        } // TextPieTitle

        StringBO _currentString = null;
        public StringBO CurrentString
        {
            get { return _currentString; }
            // A null value is ignored, so the last string stays displayed. Otherwise the chart is
            // reset, the cells are reloaded, and the control redraws at once.
            set
            {
                if (value == null)
                {
                    return;
                }

                // Resetting the chart clears the previous string's title, data and annotation
                // settings before the new ones are written.
                InitPieChart();
                _vowCellBOs = null;
                _currentString = value;
                int BatteryID = _currentString.BatteryBOParent.Data.ID;
                
                int StringID = _currentString.Data.ID;
                // The cell list comes from the system controller's VOW store, looked up by
                // hardware, battery ID and string ID. GetCellValue and the threshold lookups index
                // this list by cell number.
                _vowCellBOs = SystemControllerClass.Instance.VOW.FindCells(_currentString.BatteryBOParent.HardwareBOParent, _currentString.Data.BatteryID, _currentString.Data.ID);
                if (IsInterCell)
                {
                    // For example, a string with 24 measurement points shows 23 positions when
                    // IsInterCell is set.
                    NumberOfCells = _currentString.Data.TotalMeasurementPoints - 1;
                    Debug.WriteLine("SeaUrchin1.CurrentString property: IsInterCell=True NumberOfCells=" + NumberOfCells);
                }
                else
                {
                    NumberOfCells = _currentString.Data.TotalMeasurementPoints;
                }
                // NumberOfCells has to be set before SetCellLabels and UpdateCellData, because
                // both read it to size the ring.
                this.CellPieChart.PeString.MainTitle = _currentString.Data.Name;
                LoadThresholdsEnables();
                SetCellLabels();
                UpdateCellData();
            }// setter
        }// CurrentString
        bool _LowGlobalThesholdEnable = false;
        bool _HighGlobalThesholdEnable = false;
        object _SetCurrentString = new object();
        object _ValueLock = new object();
        float G_LowThreshold = 0;
        float G_HighThreshold = 0;
        float I_LowThreshold = 0;
        float I_HighThreshold = 0;
        float[] dashValues = new float[] { 2, 1 };
        float[] RevdashValues = new float[] { 1, 1, 2 };

        /// <summary>
        /// Sets the two enable flags and, for each enabled direction, the matching global threshold
        /// value from the string's alarm data for the current view. A direction whose flag is off
        /// keeps its previous threshold value. An unknown view type leaves everything unchanged.
        /// Each flag counts as enabled for any state other than Disabled.
        /// </summary>
        void LoadThresholdsEnables()
        {
            if (_currentString == null) return;
            switch (_viewType)
            {
                case EnumDataViewType.Voltage:
                    _LowGlobalThesholdEnable = _currentString.AlarmData.LowCellVoltageIndividualThresholdEnable == EnumStringAlarmConfigState.Disabled ? false : true;
                    _HighGlobalThesholdEnable = _currentString.AlarmData.HighCellVoltageIndividualThresholdEnable == EnumStringAlarmConfigState.Disabled ? false : true;
                    if (_HighGlobalThesholdEnable) _HighThesholdValue = _currentString.AlarmData.CellVoltageHighGlobalThreshold;
                    if (_LowGlobalThesholdEnable) _LowThesholdValue = _currentString.AlarmData.CellVoltageLowGlobalThreshold;
                    break;
                case EnumDataViewType.Temperature:
                    _HighGlobalThesholdEnable = _currentString.AlarmData.HighAmbientTempratureIndividualThresholdEnable == EnumStringAlarmConfigState.Disabled ? false : true;
                    _LowGlobalThesholdEnable = _currentString.AlarmData.LowAmbientTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Disabled ? false : true;
                    if (_HighGlobalThesholdEnable) _HighThesholdValue = _currentString.AlarmData.CellTemperatureHighGlobalThreshold;
                    if (_LowGlobalThesholdEnable) _LowThesholdValue = _currentString.AlarmData.CellTemperatureLowGlobalThreshold;
                    break;
                // Inter-cell resistance has only a high threshold, so the low side is always
                // forced off and set to 0.
                case EnumDataViewType.InterCellResistance:
                    _HighGlobalThesholdEnable = _currentString.AlarmData.HighInterCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Disabled ? false : true;
                    if (_HighGlobalThesholdEnable) _HighThesholdValue = _currentString.AlarmData.IntercellResistanceHighGlobalThreshold;
                    _LowGlobalThesholdEnable = false;
                    _LowThesholdValue = 0;
                    break;
                case EnumDataViewType.CellResistance:
                    _HighGlobalThesholdEnable = _currentString.AlarmData.HighCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Disabled ? false : true;
                    _LowGlobalThesholdEnable = _currentString.AlarmData.LowCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Disabled ? false : true;
                    if (_HighGlobalThesholdEnable) _HighThesholdValue = _currentString.AlarmData.InternalResistanceHighGlobalThreshold;
                    if (_LowGlobalThesholdEnable) _LowThesholdValue = _currentString.AlarmData.InternalResistanceLowGlobalThreshold;
                    break;
            }
        }
        /// <summary>
        /// Returns true whenever a string is loaded, even for a view type that matches no case, in
        /// which case High stays 0. Returns false with High of 0 when no string is set.
        /// </summary>
        bool GetHighGlobalTheshold(out float High)
        {
            High = 0;
            if (_currentString == null) return false;
            switch (_viewType)
            {
                case EnumDataViewType.Voltage:
                    High = _currentString.AlarmData.CellVoltageHighGlobalThreshold;
                    break;
                case EnumDataViewType.Temperature:
                    High = _currentString.AlarmData.CellTemperatureHighGlobalThreshold;
                    break;
                case EnumDataViewType.CellResistance:
                    High = _currentString.AlarmData.InternalResistanceHighGlobalThreshold;
                    break;
                case EnumDataViewType.InterCellResistance:
                    High = _currentString.AlarmData.IntercellResistanceHighGlobalThreshold;
                    break;
            }
            return true;
        }
        /// <summary>
        /// Reads the per-cell thresholds from the VOW cell list. Both outputs stay 0 for a negative
        /// index, a missing or empty list, an index past the list's end, or an unmatched view type.
        /// CellPieChart_MouseMove calls this with -1 when the mouse leaves the cells, which yields
        /// zeros.
        /// </summary>
        void GetIndividualThesholds(int CellIndex, out float High, out float Low)
        {
            High = 0;
            Low = 0;
            if (CellIndex < 0) return;
            if (_vowCellBOs != null && _vowCellBOs.Count > 0
                && CellIndex < _vowCellBOs.Count)
            {
                switch (_viewType)
                {
                    case EnumDataViewType.Voltage:
                        High = _vowCellBOs[CellIndex].Data.CellVoltageHighThreshold;

                        Low = _vowCellBOs[CellIndex].Data.CellVoltageLowThreshold;

                        break;
                    case EnumDataViewType.Temperature:
                        High = _vowCellBOs[CellIndex].Data.CellTemperatureHighThreshold;

                        Low = _vowCellBOs[CellIndex].Data.CellTemperatureLowThreshold;

                        break;
                    case EnumDataViewType.CellResistance:
                        High = _vowCellBOs[CellIndex].Data.InternalResistanceHighThreshold;

                        Low = _vowCellBOs[CellIndex].Data.InternalResistanceLowThreshold;

                        break;
                    case EnumDataViewType.InterCellResistance:
                        High = _vowCellBOs[CellIndex].Data.InterCellResistanceHighThreshold;

                        Low = 0;

                        break;
                }
            }
        }// GetIndividualThesholds

        /// <summary>
        /// Same view-type mapping as GetIndividualThesholds, but it reads the string-level alarm
        /// data. Both outputs stay 0 when no string is loaded.
        /// </summary>
        void GetGlobalThesholds(int CellIndex, out float High, out float Low)
        {
            High = 0;
            Low = 0;

            if (_currentString != null)
            {
                switch (_viewType)
                {
                    case EnumDataViewType.Voltage:
                        High = _currentString.AlarmData.CellVoltageHighGlobalThreshold;

                        Low = _currentString.AlarmData.CellVoltageLowGlobalThreshold;
                        break;
                    case EnumDataViewType.Temperature:
                        High = _currentString.AlarmData.CellTemperatureHighGlobalThreshold;

                        Low = _currentString.AlarmData.CellTemperatureLowGlobalThreshold;
                        break;
                    case EnumDataViewType.CellResistance:
                        High = _currentString.AlarmData.InternalResistanceHighGlobalThreshold;

                        Low = _currentString.AlarmData.InternalResistanceLowGlobalThreshold;
                        break;
                    case EnumDataViewType.InterCellResistance:
                        High = _currentString.AlarmData.IntercellResistanceHighGlobalThreshold;
                        Low = 0;
                        break;
                }
            }
        }// GetGlobalThesholds

        /// <summary>
        /// Stores the owning panel. Clone copies it to the new control.
        /// </summary>
        public void SetParent(GraphicalStringPanel p)
        {
            _parent = p;
        }


        GraphicalStringPanel _parent = null;
        EnumDataViewType _viewType = EnumDataViewType.Voltage;
        List<CellBO> _vowCellBOs = null;
        /// <summary>
        /// Written by LoadThresholdsEnables only for directions whose enable flag is set.
        /// </summary>
        double _HighThesholdValue = 50;
        double _LowThesholdValue = 1;
        /// <summary>
        /// Minimum edge length in pixels that DoAdjustment accepts.
        /// </summary>
        int _MinControlDim = 220;

        public void UpdateCellData()
        {
            UpdateCellData(ViewType);
        }

        /// <summary>
        /// ViewType is stored before the early returns, so a later redraw uses the new view even if
        /// this call draws nothing. Nothing is drawn while the control is hidden, without a string,
        /// or with an empty cell list.
        /// </summary>
        public void UpdateCellData(EnumDataViewType viewType)
        {
            ViewType = viewType;
            if (!this.Visible) return;
            if (_currentString == null) return;
            if (_vowCellBOs == null) return;
            if (_vowCellBOs.Count == 0) return;

            // Each cell gets an equal slice of the ring. For 24 cells the slice is 15°, the bar
            // covers half of it (7.5°) and the threshold marks cover three quarters (11.25°).
            float cellWidth = 360f / NumberOfCells;
            float barWidth = cellWidth * 0.5f;
            float thresholdWidth = cellWidth * 0.75f;
            float cellAngle = 0;
            // Bars and marks are centred on the cell's angle. For 24 cells the first bar starts at
            // 356.25° and the first mark at 354.375°, so both straddle 0°.
            float barAngle = 360f - barWidth / 2f;
            float thresholdAngle = 360f - thresholdWidth / 2f;
            Color highColor = Color.Red;
            Color lowColor = Color.Yellow;
            // Reset before CalculateMinMaxAvg, which only moves these values toward the readings
            // it sees.
            _GlobalMaxValue = -100000;
            _GlobalMinValue = 100000;
            _GlobalAvgValue = 0;
            int index = 0;
            float mouseOverAngle = 0;
            // CalculateMinMaxAvg returns false when no cell has a usable reading. This includes
            // NumberOfCells of 0, so the else branch runs before the infinite cellWidth from 360/0
            // is ever used.
            if (CalculateMinMaxAvg())
            {
                CellPieChart.PeAnnotation.Graph.Show = true;
                CellPieChart.PeAnnotation.Show = true;
                // The bars start at 84% of the minimum reading, just outside the ring's inner edge
                // at 80%. For a minimum of 2.0 the inner edge is 1.6 and the bars start at 1.68. A
                // maximum of 2.2 gives an outer edge of 2.244.
                BottomStart_y = (float)(_GlobalMinValue * 0.8f + _GlobalMinValue * 0.8f * 0.05);
                CellPieChart.PeGrid.Configure.ManualMinY = (float)_GlobalMinValue * 0.8f;
                CellPieChart.PeGrid.Configure.ManualMaxY = _GlobalMaxValue * 1.02f;
                // Reloaded on every draw, so a threshold change in the string's alarm data shows
                // up the next time UpdateCellData runs.
                LoadThresholdsEnables();
                SharedChartMethods chartMethods = new SharedChartMethods();
                // Each drawn cell adds nine annotations: five for the bar outline and two each for
                // the high and low marks. Placeholders keep the count fixed when a mark is not
                // drawn.
                for (uint cell = 0; cell < NumberOfCells; ++cell)
                {
                    float value = GetCellValue(cell);
                    // Cells with no reading (NaN or 32767) get no bar, and their start and end
                    // angles are not updated, so hit-testing for that cell uses whatever angles
                    // were stored before. The ring position still advances past them.
                    if (float.IsNaN(value) || value == 32767f)
                    {
                        AdvanceToNextCell();
                        continue;
                    }

                    // The bar colour comes from the shared chart helper, based on the cell index
                    // and the current view.
                    Color cellColor = chartMethods.GetCellColorFromVOW((int)cell, ViewType);
                    // The slice is stored for hit-testing. With 24 cells, cell 0 runs from -7.5°
                    // (stored as 352.5°) to 7.5°, and cell 1 runs from 7.5° to 22.5°.
                    CellStartAngle[cell] = cellAngle - cellWidth / 2f;
                    if (CellStartAngle[cell] < 0)
                    {
                        CellStartAngle[cell] = 360f + CellStartAngle[cell];
                    }
                    // Out-of-range readings are pulled just inside the ring. With a range of 1.6
                    // to 2.244, a low value is drawn at 1.68 and a high value at 2.1318. These
                    // clamps only change how the bar is drawn.
                    if (value < CellPieChart.PeGrid.Configure.ManualMinY)
                    {
                        value = (float)CellPieChart.PeGrid.Configure.ManualMinY * 1.05f;
                    }
                    if (value > CellPieChart.PeGrid.Configure.ManualMaxY)
                    {
                        value = (float)CellPieChart.PeGrid.Configure.ManualMaxY * 0.95f;
                    }

                    // the bar of the cell
                    index = AddAnnotation(index, 74, barAngle, BottomStart_y, cellColor, "");
                    // The five points trace the bar: from the base up to the value at the left
                    // edge, across to the right edge, down to the base, and back to the start.
                    index = AddAnnotation(index, 75, barAngle, value, cellColor, "");
                    index = AddAnnotation(index, 75, barAngle + barWidth, value, cellColor, "");
                    index = AddAnnotation(index, 75, barAngle + barWidth, BottomStart_y, cellColor, "");
                    index = AddAnnotation(index, 76, barAngle, BottomStart_y, cellColor, "");

                    // Each enable flag picks between the G_ and I_ threshold fields.
                    float high = _HighGlobalThesholdEnable ? G_HighThreshold : I_HighThreshold;
                    float low = _LowGlobalThesholdEnable ? G_LowThreshold : I_LowThreshold;

                    // the high threshold mark
                    if (high < _GlobalMaxValue * 1.02f)
                    {
                        index = AddAnnotation(index, 74, thresholdAngle, high, highColor, "");
                        index = AddAnnotation(index, 77, thresholdAngle + thresholdWidth, high, highColor, "");
                    }
                    else
                    {
                        index = AddAnnotation(index, 0, 0, 0, highColor, "");
                        index = AddAnnotation(index, 0, 0, 0, highColor, "");
                    }

                    // the low threshold mark
                    if (low < CellPieChart.PeGrid.Configure.ManualMaxY * 0.95 && low > BottomStart_y)
                    {
                        index = AddAnnotation(index, 74, thresholdAngle, low, lowColor, "");
                        index = AddAnnotation(index, 77, thresholdAngle + thresholdWidth, low, lowColor, "");
                    }
                    else
                    {
                        index = AddAnnotation(index, 0, 0, 0, highColor, "");
                        index = AddAnnotation(index, 0, 0, 0, highColor, "");
                    }

                    // Keeps the bar angle of the hovered cell, so the readout below can be placed
                    // beside it.
                    if (cell == MouseOverCellNumber)
                    {
                        mouseOverAngle = barAngle;
                    }
                    CellEndAngle[cell] = cellAngle + cellWidth / 2f;
                    AdvanceToNextCell();
                }

                // A local function that shares the loop's angle variables. Skipped cells call it
                // too, so every cell keeps its position on the ring. Bar and mark angles wrap back
                // below 360° after passing it. cellAngle does not wrap, because CellStartAngle
                // handles the wrap itself.
                void AdvanceToNextCell()
                {
                    cellAngle += cellWidth;
                    barAngle += cellWidth;
                    if (barAngle > 360f)
                    {
                        barAngle -= 360f;
                    }
                    thresholdAngle += cellWidth;
                    if (thresholdAngle > 360f)
                    {
                        thresholdAngle -= 360f;
                    }
                }

                // the scale labels
                float range = (float)Math.Abs(CellPieChart.PeGrid.Configure.ManualMaxY - CellPieChart.PeGrid.Configure.ManualMinY);
                // Three scale labels are placed at 20%, 50% and 80% of the radial range along the
                // 90° line. With a range of 1.6 to 2.244 they read 1.7, 1.9 and 2.1.
                float gridValue = (float)CellPieChart.PeGrid.Configure.ManualMinY + 0.2f * range;
                index = AddAnnotation(index, 84, 90, gridValue, Color.Black, "");
                index = AddAnnotation(index, 85, 90, gridValue, Color.Black, gridValue.ToString("###.0"));
                index = AddAnnotation(index, 86, 90, gridValue, Color.Black, "");
                gridValue += 0.3f * range;
                index = AddAnnotation(index, 84, 90, 0, Color.Black, "");
                index = AddAnnotation(index, 85, 90, gridValue, Color.Black, gridValue.ToString("###.0"));
                index = AddAnnotation(index, 86, 90, gridValue, Color.Black, "");
                gridValue += 0.3f * range;
                index = AddAnnotation(index, 84, 90, gridValue, Color.Black, "");
                index = AddAnnotation(index, 85, 90, gridValue, Color.Black, gridValue.ToString("###.0"));
                index = AddAnnotation(index, 86, 90, gridValue, Color.Black, "");

                // the value of the cell under the mouse
                string mouseOverText;
                // The readout shows the cell's 1-based number and its raw value. For example,
                // index 3 with 2.134 gives "4 = 2.134" followed by a newline. With no hovered cell
                // the text is empty.
                if (MouseOverCellNumber > -1)
                {
                    float mouseOverValue = GetCellValue((uint)MouseOverCellNumber);
                    mouseOverText = ((uint)(MouseOverCellNumber + 1)).ToString("##0 = ") + mouseOverValue.ToString("##.##0") + '\n';
                }
                else
                {
                    mouseOverText = "";
                }
                // Any readout angle between 80° and 100° is moved to 80°, so the readout is not
                // placed on the 90° line that holds the scale labels.
                if (mouseOverAngle > 80f && mouseOverAngle < 100f)
                {
                    mouseOverAngle = 80f;
                }
                index = AddAnnotation(index, 84, 0, 0, Color.Black, mouseOverText);
                // The readout is anchored at the middle of the radial range, at the hovered bar's
                // angle, or at 0° when no cell is hovered.
                index = AddAnnotation(index, 86, mouseOverAngle,
                    CellPieChart.PeGrid.Configure.ManualMinY + (CellPieChart.PeGrid.Configure.ManualMaxY - CellPieChart.PeGrid.Configure.ManualMinY) / 2,
                    Color.Black, "");
            }
            else
            {
                // With no usable reading, all annotations are hidden, and min and max become 0.
                // Mouse-over events then report those zeros.
                CellPieChart.PeAnnotation.Graph.Show = false;
                CellPieChart.PeAnnotation.Show = false;
                _GlobalMaxValue = 0;
                _GlobalMinValue = 0;
            }
            // The chart is rebuilt and repainted so that the new annotation arrays and ranges take
            // effect.
            CellPieChart.PeFunction.ReinitializeResetImage();
            CellPieChart.Invalidate();
        }// UpdateCellData

        /// <summary>
        /// Writes one graph annotation into the chart's five parallel arrays at the given slot and
        /// returns the next slot. Callers pass that result on, so annotations fill slots in call
        /// order starting at 0.
        /// </summary>
        int AddAnnotation(int index, int type, double x, double y, Color color, string text)
        {
            CellPieChart.PeAnnotation.Graph.Type[index] = type;
            CellPieChart.PeAnnotation.Graph.X[index] = x;
            CellPieChart.PeAnnotation.Graph.Y[index] = y;
            CellPieChart.PeAnnotation.Graph.Color[index] = color;
            CellPieChart.PeAnnotation.Graph.Text[index] = text;
            return index + 1;
        }

        /// <summary>
        /// Labels the ring with at most 60 points. Above 60 cells every 2nd, 3rd or 4th cell number
        /// is shown. For example, 96 cells gives 48 points 7.5° apart labelled 1, 3, 5 and so on.
        /// For 130 cells integer division gives 43 points, labelled 1 to 127 in steps of 3.
        /// </summary>
        void SetCellLabels()
        {
            int count = 1;
            int los;
            int his;
            if (NumberOfCells <= 60)
            {
                los = NumberOfCells;
                his = 1;
            }
            else if (NumberOfCells <= 120)
            {
                los = NumberOfCells / 2;
                his = 2;
            }
            else if (NumberOfCells <= 180)
            {
                los = NumberOfCells / 3;
                his = 3;
            }
            else
            {
                los = NumberOfCells / 4;
                his = 4;
            }

            // This overrides the point count set by NumberOfCells, so the chart's axis points can
            // be fewer than the cells drawn by UpdateCellData.
            this.CellPieChart.PeData.Points = los;
            string number = count.ToString("##0");
            this.CellPieChart.PeString.PointLabels[0] = number;
            Debug.WriteLine("SetCellLabels: CellPieChart.PeString.PointLabels[0] = " + number);
            float width = 360 / (float)los;
            this.CellPieChart.PeGrid.Configure.ManualXAxisLine = width;
            this.CellPieChart.PeGrid.Configure.ManualXAxisTick = width;
            // Labels are written from the highest index downward, so label 3 goes into the last
            // slot, label 5 into the one before it, and so on. Each point's data is zeroed, so
            // only the labels and grid show for the points.
            for (int i = 1; i < los; i++)
            {
                count = count + his;
                string n = count.ToString("##0");
                this.CellPieChart.PeString.PointLabels[los - i] = n;
                this.CellPieChart.PeData.Y[0, i] = 0;
                this.CellPieChart.PeData.X[0, i] = 0;
            }

        }
        int _NumCells = 24;
        public void SetCellHighThreshold(int index, float Threshold)
        {
        }
        public void SetCellLowThreshold(int index, float Threshold)
        {
        }

        /// <summary>
        /// Makes the control square with the given edge. Values below _MinControlDim (220) are
        /// ignored, so the control keeps its current size. Errors from resizing are written to the
        /// console and not rethrown.
        /// </summary>
        public void DoAdjustment(int NewHeight)
        {
            try
            {
                if (NewHeight < _MinControlDim)
                {
                    return;
                }
                this.Width = NewHeight;
                this.Height = NewHeight;
            }
            catch (Exception e)
            {
                Console.WriteLine("DoAdjustment {0}", e.Message);
            }
        }// DoAdjustment

        /// <summary>
        /// Converts the click position to a chart angle and raises a slice-click event. When the
        /// click falls outside the graph rectangle, the event is still raised with cell index -1.
        /// Unlike CellPieChart_Click, this path does no history check and no radial test.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int x, y, d;
            double pixel = 0;
            double doubleClicked = 0;
            int mx = e.X;
            int my = e.Y;
            System.Drawing.Rectangle rectGraph = this.CellPieChart.PeFunction.GetRectGraph();
            int CellIndex = -1;
            if (mx > rectGraph.Left && mx < rectGraph.Right && my > rectGraph.Top && my < rectGraph.Bottom)
            {
                x = 0;
                y = mx;
                d = my;
                // The conversion fills pixel with the value that GetCellIndex treats as an angle.
                // doubleClicked is filled too, but this method does not use it.
                CellPieChart.PeFunction.ConvPixelToGraph(ref x, ref y, ref d,
                    ref pixel, ref doubleClicked, false, false, false);
                CellIndex = GetCellIndex((float)pixel);
            }
            bCenterFound = false;
            ActivateBrowerOrTrendGraphForm(BrowsingTrendEventArgs.EnumClickType.SliceClick, _Title, CellIndex);
        }// OnMouseClick(MouseEventArgs)

        /// <summary>
        /// Restores the chart to its base look: one subset, point labels, a grey theme, fixed
        /// fonts, a radial range of 1 to 5, and 0° at the 90° offset with an inverted angle axis.
        /// Exporting, help, customization and zooming are turned off. It runs in the constructor
        /// and on every CurrentString assignment.
        /// </summary>
        void InitPieChart()
        {
            CellPieChart.PeFunction.Reset();
            CellPieChart.PeData.Subsets = 1;
            CellPieChart.PePlot.SubsetForPointColors[0] = 1;
            CellPieChart.PePlot.Option.AllowDataLabels = AllowDataLabels.PointLabels;
            CellPieChart.PeColor.GraphBackground = Color.DimGray;
            CellPieChart.PeColor.GraphForeground = Color.White;
            CellPieChart.PeUserInterface.Cursor.MouseCursorControl = true;
            CellPieChart.PeUserInterface.Cursor.Hand = 0;
            CellPieChart.PeUserInterface.Allow.Exporting = false;
            CellPieChart.PeUserInterface.Allow.Help = false;
            CellPieChart.PeUserInterface.Allow.Customization = false;
            CellPieChart.PeConfigure.PrepareImages = true;
            CellPieChart.PeConfigure.BorderTypes = TABorder.DropShadow;
            CellPieChart.PeFont.FontSize = FontSize.Medium;
            CellPieChart.PeFont.SizeGlobalCntl = 1.2f;
            CellPieChart.PeFont.GraphAnnotationTextSize = 150;
            CellPieChart.PeFont.SizeTitleCntl = 1.4f;
            CellPieChart.PeFont.SizeGridNumberCntl = 1.2f;
            CellPieChart.PeGrid.Configure.ManualXAxisTicknLine = true;
            CellPieChart.PeGrid.Option.InvertedXAxis = true;
            CellPieChart.PeGrid.Configure.ZeroDegreeOffset = 90;
            CellPieChart.PeGrid.Option.ShowYAxis = ShowAxis.Empty;
            CellPieChart.PeLegend.Show = false;
            CellPieChart.PeUserInterface.Allow.Zooming = AllowZooming.None;
            CellPieChart.PeUserInterface.Allow.UserInterface = AllowUserInterface.All;
            CellPieChart.PeString.MainTitle = "";
            CellPieChart.PeString.SubTitle = "";
            CellPieChart.PeColor.Text = Color.White;
            CellPieChart.PeColor.GraphBackground = Color.DimGray;
            CellPieChart.BackColor = Color.FromArgb(77, 77, 77);
            CellPieChart.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
            CellPieChart.PeGrid.Configure.ManualMinY = 1;
            CellPieChart.PeGrid.Configure.ManualMaxY = 5;
            CellPieChart.PeAnnotation.Graph.Show = true;
        }// InitPieChart

        /// <summary>
        /// Returns the reading for one cell in the current view, or 0 when there is no cell list or
        /// the index is past its end. Any view other than voltage, temperature or inter-cell
        /// resistance reads the internal resistance. Callers may pass -1 cast to uint, which
        /// becomes 4294967295 and fails the range test, so the result is 0.
        /// </summary>
        private float GetCellValue(uint CellIndex)
        {
            float temp = 0;
            if (_vowCellBOs == null) return 0;
            if (CellIndex >= (uint)_vowCellBOs.Count || CellIndex < 0) return 0;
            switch (_viewType)
            {
                case EnumDataViewType.Voltage:
                    temp = (float)_vowCellBOs[(int)CellIndex].Data.Voltage;
                    break;
                case EnumDataViewType.Temperature:
                    temp = (float)_vowCellBOs[(int)CellIndex].Data.Temperature;
                    break;
                case EnumDataViewType.InterCellResistance:
                    temp = (float)_vowCellBOs[(int)CellIndex].Data.DiagIntercellResistance;
                    break;
                default:
                    temp = (float)_vowCellBOs[(int)CellIndex].Data.DiagInternalResistance;
                    break;
            }
            return temp;
        }
        float BottomStart_y;
        /// <summary>
        /// Start and end angles of each drawn cell's slice, written by UpdateCellData and read by
        /// GetCellIndex. A cell without a reading keeps the angles from an earlier draw, or 0 if
        /// none.
        /// </summary>
        float[] CellStartAngle = new float[Constants.MaxCellsInSystem];
        float[] CellEndAngle = new float[Constants.MaxCellsInSystem];

        /// <summary>
        /// Scans every cell's reading. It updates the shared max and min, the cells they belong to,
        /// and the average. It relies on the caller resetting _GlobalMaxValue and _GlobalMinValue
        /// first. It returns true when at least one reading passed the filter, including negative
        /// ones.
        /// </summary>
        bool CalculateMinMaxAvg()
        {
            double total = 0;
            int goodCount = 0;
            float temp;
            bool bFoundValueGreaterThanZero = false;
            // Values of NaN pass the 0.01 test as false and are left out. A reading of 32767 is
            // left out as well, as it is when drawing.
            for (uint i = 0; i < NumberOfCells; ++i)
            {
                temp = GetCellValue(i);
                // A reading of 0.005 counts as no reading, while -3 is kept. When several cells
                // share the maximum or minimum, the first of them is recorded, because the
                // comparison is strict.
                if (Math.Abs(temp) > 0.01 && temp != 32767f) //only add real values to the average
                {
                    if (temp > _GlobalMaxValue)
                    {
                        _GlobalMaxValue = temp;
                        _CellWithMaxValue = i;
                    }
                    if (temp < _GlobalMinValue)
                    {
                        _GlobalMinValue = temp;
                        _CellWithMinValue = i;
                    }
                    total += temp;
                    ++goodCount;
                    bFoundValueGreaterThanZero = true;
                }
            }//For
            // With no usable readings the average is left as it was. UpdateCellData sets it to 0
            // before calling this method.
            if (goodCount > 0)
            {
                _GlobalAvgValue = total / goodCount;
            }
            return bFoundValueGreaterThanZero;
        }

        static bool _bEnableLegend = true;

        int _margin = 20;
        bool bCenterFound = false;
        int _MouseX = 0;
        int _MouseY = 0;
        protected override void OnPaint(PaintEventArgs e)
        {

        }// OnPaint(PaintEventArgs)

        string _Title = "String 1";
        StringFormat fmt = new StringFormat();

        string _Field = string.Empty;
        string _Table = string.Empty;
        string _DataFilePath = string.Empty;
        string _ConnectionString = string.Empty;

        object _lock = new object();

        #region BrowseTrendEvent
        /// <summary>
        /// Backing delegate for _FireEvent, invoked by ActivateBrowerOrTrendGraphForm.
        /// </summary>
        SeaUrchinEventHandler cb;
        public event SeaUrchinEventHandler _FireEvent
        {
            // Lock-free add. The loop builds a combined delegate from the value it read and stores
            // it only if the field still holds that value. If another thread changed the field in
            // between, it retries, so concurrent subscriptions are not lost.
            add
            {
                SeaUrchinEventHandler handler = this.cb;
                SeaUrchinEventHandler temp2;
                do
                {
                    temp2 = handler;
                    SeaUrchinEventHandler event3 = (SeaUrchinEventHandler)Delegate.Combine(temp2, value);
                    handler = Interlocked.CompareExchange<SeaUrchinEventHandler>(ref this.cb, event3, temp2);
                }
                while (handler != temp2);
            }
            remove
            {
                // Same compare-and-swap retry as add, using Delegate.Remove. Removing a handler
                // that is not subscribed leaves the delegate unchanged.
                SeaUrchinEventHandler handler = this.cb;
                SeaUrchinEventHandler temp2;
                do
                {
                    temp2 = handler;
                    SeaUrchinEventHandler event3 = (SeaUrchinEventHandler)Delegate.Remove(temp2, value);
                    handler = Interlocked.CompareExchange<SeaUrchinEventHandler>(ref this.cb, event3, temp2);
                }
                while (handler != temp2);
            }
        }

        /// <summary>
        /// Packs the click kind, string name, cell count, clicked cell (-1 for none or center),
        /// current string and view into BrowsingTrendEventArgs, then calls the subscribers. Without
        /// subscribers nothing happens.
        /// </summary>
        private void ActivateBrowerOrTrendGraphForm(BrowsingTrendEventArgs.EnumClickType click, string StringName, int currentCellClicked)
        {
            BrowsingTrendEventArgs e = new BrowsingTrendEventArgs(click, StringName, NumberOfCells, currentCellClicked);
            e.CurrentString = this.CurrentString;
            e.ViewType = _viewType;
            if (this.cb != null)
                this.cb(this, e);
        }// ActivateBrowerOrTrendGraphForm

        /// <summary>
        /// Thin wrapper over the _FireEvent accessor. Adding the same handler twice makes it run
        /// twice per click.
        /// </summary>
        public void SetBrowseTrendHandler(SeaUrchinEventHandler Handler)
        {
            _FireEvent += Handler;
        }

        public void RemoveBrowseTrendHandler(SeaUrchinEventHandler Handler)
        {
            _FireEvent -= Handler;
        }
        #endregion

        #region MouseOver
        /// <summary>
        /// Backing delegate for _MouseOverFireEvent, invoked by CellPieChart_MouseMove when the
        /// hovered cell changes.
        /// </summary>
        SeaUrchinSelSliceHandler cc;

        public event SeaUrchinSelSliceHandler _MouseOverFireEvent
        {
            // Same compare-and-swap subscription loop as _FireEvent, applied to the cc field.
            add
            {
                SeaUrchinSelSliceHandler handler = this.cc;
                SeaUrchinSelSliceHandler temp2;
                do
                {
                    temp2 = handler;
                    SeaUrchinSelSliceHandler event3 = (SeaUrchinSelSliceHandler)Delegate.Combine(temp2, value);
                    handler = Interlocked.CompareExchange<SeaUrchinSelSliceHandler>(ref this.cc, event3, temp2);
                }
                while (handler != temp2);
            }
            remove
            {
                SeaUrchinSelSliceHandler handler = this.cc;
                SeaUrchinSelSliceHandler temp2;
                do
                {
                    temp2 = handler;
                    SeaUrchinSelSliceHandler event3 = (SeaUrchinSelSliceHandler)Delegate.Remove(temp2, value);
                    handler = Interlocked.CompareExchange<SeaUrchinSelSliceHandler>(ref this.cc, event3, temp2);
                }
                while (handler != temp2);
            }
        }

        public void SetMouseOverCellHandler(SeaUrchinSelSliceHandler Handler)
        {
            _MouseOverFireEvent += Handler;
        }

        public void RemoveMouseOverCellHandler(SeaUrchinSelSliceHandler Handler)
        {
            _MouseOverFireEvent -= Handler;
        }
        #endregion

        /// <summary>
        /// Tracks which cell is under the mouse. A position outside the graph rectangle, or beyond
        /// the ring's outer edge or inside the bar base, counts as no cell (-1). Only when the
        /// hovered cell changes does it raise the mouse-over event and redraw, so moving within one
        /// slice costs no redraw.
        /// </summary>
        void CellPieChart_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.Hand;
            int x, y, d;
            double pixel = 0;
            double doubleClicked = 0;
            System.Drawing.Rectangle rectGraph = this.CellPieChart.PeFunction.GetRectGraph();
            int top = rectGraph.Top;
            int left = rectGraph.Left;
            int right = rectGraph.Right;
            int MouseOverCellIndex = -1;

            int mx = e.X;
            int my = e.Y;
            if (mx > left && mx < right && my > top && my < rectGraph.Bottom)
            {
                x = 0;
                y = mx;
                d = my;
                CellPieChart.PeFunction.ConvPixelToGraph(ref x, ref y, ref d,
                    ref pixel, ref doubleClicked, false, false, false);

                // The radial value must lie between the bar base and the outer edge. Otherwise the
                // annotations are hidden and the mouse counts as off every cell.
                if (doubleClicked > CellPieChart.PeGrid.Configure.ManualMaxY || doubleClicked < BottomStart_y)
                {
                    MouseOverCellIndex = -1;
                    CellPieChart.PeAnnotation.Show = false;
                }
                else
                {
                    MouseOverCellIndex = GetCellIndex((float)pixel);
                    CellPieChart.PeAnnotation.Show = true;
                }
            }//if (mx > left && mx < right && my > top && my < Bottom)

            if (MouseOverCellIndex != MouseOverCellNumber)
            {
                MouseOverCellNumber = MouseOverCellIndex;

                float CellHighThreshold=0;
                float CellLowThreshold=0;
                float V;

                // When no cell is hovered, -1 cast to uint makes GetCellValue return 0, and
                // GetIndividualThesholds leaves both thresholds at 0.
                V = GetCellValue((uint)MouseOverCellNumber);
                GetIndividualThesholds(MouseOverCellNumber, out CellHighThreshold, out CellLowThreshold);
                SelectedSliceArgs fire = null;
                // The event carries the hovered cell and its value, together with the max, min and
                // average from the last draw and the cell's own thresholds.
                fire = new SelectedSliceArgs(_currentString,
                   _Title,
                   MouseOverCellNumber,
                   V,
                   _CellWithMaxValue,
                   _GlobalMaxValue,
                   _CellWithMinValue,
                   _GlobalMinValue,
                   _GlobalAvgValue
                   , CellHighThreshold,
                   CellLowThreshold);
                fire.HighThresholdType = _HighThresholdType;
                fire.LowThresholdType = _LowThresholdType;
                if (this.cc != null)
                    this.cc(this, fire);

                // Redraw so that the readout and its angle follow the newly hovered cell.
                UpdateCellData();

            }
        }// CellPieChart_MouseMove

        /// <summary>
        /// The Click event carries no coordinates, so the position is taken from the chart's last
        /// recorded mouse move. A click between the bar base and the outer edge on a known cell
        /// raises a slice click if history is ready. A click inside the bar base raises a center
        /// click. A click beyond the outer edge does nothing.
        /// </summary>
        void CellPieChart_Click(object sender, EventArgs e)
        {
            int x, y, d;
            double pixel = 0;
            double doubleClicked = 0;
            int temp_Xn, temp_Yn;
            Point lastCursor = this.CellPieChart.PeUserInterface.Cursor.LastMouseMove;
            temp_Xn = lastCursor.X;
            temp_Yn = lastCursor.Y;
            System.Drawing.Rectangle rectGraph = this.CellPieChart.PeFunction.GetRectGraph();
            int Top = rectGraph.Top;
            int Bottom = rectGraph.Bottom;
            int Left = rectGraph.Left;
            int Right = rectGraph.Right;

            int mx = temp_Xn;
            int my = temp_Yn;
            int CellIndex = -1;
            if (mx > Left && mx < Right && my > Top && my < Bottom) //the mouse is truly in the client area of the LB Chart
            {
                x = 0;
                y = mx;
                d = my;
                CellPieChart.PeFunction.ConvPixelToGraph(ref x, ref y, ref d,
                    ref pixel, ref doubleClicked, false, false, false);

                if (doubleClicked < CellPieChart.PeGrid.Configure.ManualMaxY &&
                    doubleClicked > BottomStart_y)
                {
                    CellIndex = GetCellIndex((float)pixel);
                    if (CellIndex > -1)
                    {
                        // The slice click is raised only when history is available. Otherwise an
                        // error box explains why, and the method returns without reaching the
                        // bCenterFound reset below.
                        HistoryStatus s = GetHistoryStatus();
                        switch (s)
                        {
                            case HistoryStatus.Downloading:
                                DisplayErrorMessageBox("History is downloading, please wait.");
                                return;
                            case HistoryStatus.NoHistory:
                                DisplayErrorMessageBox("No history data available.  Please download history and try again.");
                                return;                                
                            default:
                                ActivateBrowerOrTrendGraphForm(BrowsingTrendEventArgs.EnumClickType.SliceClick, _Title, CellIndex);
                                break;
                        }
                    }
                }
                else
                {
                    // A click beyond ManualMaxY also lands in this else branch, but only values
                    // below the bar base reach the center-click event.
                    if (doubleClicked < BottomStart_y)
                    {
                        //When the user clicks the very center then activate the trend form
                        ActivateBrowerOrTrendGraphForm(BrowsingTrendEventArgs.EnumClickType.CenterClick, _Title, -1);
                    }
                }
            }
            bCenterFound = false;
        }// CellPieChart_Click

        /// <summary>
        /// Shows the themed message box with an OK button and an error icon, owned by this control.
        /// </summary>
        private void DisplayErrorMessageBox(string msg)
        {
            var error = new CustomUIControls1.Form_ThemeMessageBox();
            error.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.OK;
            error.ICON = CustomUIControls1.Form_ThemeMessageBox.IconEnum.ICON_ERROR;
            error.StatusText = msg;
            error.Show(this);
        }

        /// <summary>
        /// Checks history for the application's session string, not for this control's
        /// CurrentString. The selected real-time tab decides the kind. Cell and inter-cell tabs
        /// need resistance history, voltage and temperature tabs need string history. Returns
        /// HasHistory when downloaded, Downloading when the matching file is queued, and otherwise
        /// NoHistory.
        /// </summary>
        private HistoryStatus GetHistoryStatus()
        {
            EnumFileToDownload HistoryFileToCheckFor;
            bool IsReady = false;
            // With no session string there is nothing to look up, so the result is NoHistory.
            if (null == BLayer.Misc.App.Instance.UserSessions.CurrentString)
            {
                return HistoryStatus.NoHistory;
            }
            string stringID = BLayer.Misc.App.Instance.UserSessions.CurrentString.Data.ID.ToString();
            string batteryID = BLayer.Misc.App.Instance.UserSessions.CurrentString.BatteryBOParent.Data.ID.ToString();

            // The tab name comes from the main form's real-time tab panel, so this method depends
            // on that form existing.
            string tabName = MainApplicationForm.currentInstance.ThreePanePanel.realTimeTabPanel1.SelectedTabName;
            if (tabName == "CellPage" || tabName == "IcPage")
            {
                HistoryFileToCheckFor = EnumFileToDownload.ResistanceHistory;
                IsReady = DataTableMethods.HasCellResistanceHistoryBeenDownloaded(batteryID, stringID);
            }
            else if (tabName == "CellVoltagePage" || tabName == "CellTempPage")
            {
                HistoryFileToCheckFor = EnumFileToDownload.StringHistory;
                IsReady = DataTableMethods.HasCellHistoryBeenDownloaded(batteryID, stringID);
            }
            else
            {
                // For any other tab, IsReady stays false, so the result depends only on whether a
                // NotDefined_Last download is queued.
                HistoryFileToCheckFor = EnumFileToDownload.NotDefined_Last;
            }
            if (!IsReady)
            {
                if (SystemControllerClass.Instance.HistoryFiles_AlreadyQueued(HistoryFileToCheckFor))
                {
                    return HistoryStatus.Downloading;
                }
            }
            else
            {
                return HistoryStatus.HasHistory;
            }
            return HistoryStatus.NoHistory;
        }

        /// <summary>
        /// Clears the hovered cell without redrawing or raising the mouse-over event. The readout
        /// disappears on the next UpdateCellData.
        /// </summary>
        private void CellPieChart_MouseLeave(object sender, System.EventArgs e)
        {
            MouseOverCellNumber = -1;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Picks one of three font sets by width: below 200, below 350, or wider. The font set from
        /// InitPieChart applies only until the first resize.
        /// </summary>
        private void SeaUrchin1_Resize(object sender, EventArgs e)
        {
            if (this.Width < 200)
            {
                CellPieChart.PeFont.FontSize = FontSize.Small;
                CellPieChart.PeFont.SizeGlobalCntl = 0.85f;
                CellPieChart.PeFont.GraphAnnotationTextSize = 100;
                CellPieChart.PeFont.SizeTitleCntl = 1.2f;
                CellPieChart.PeFont.SizeGridNumberCntl = .85f;
            }
            else if (this.Width < 350)
            {
                CellPieChart.PeFont.FontSize = FontSize.Medium;
                CellPieChart.PeFont.SizeGlobalCntl = 1.1f;
                CellPieChart.PeFont.GraphAnnotationTextSize = 125;
                CellPieChart.PeFont.SizeTitleCntl = 1.2f;
                CellPieChart.PeFont.SizeGridNumberCntl = 1.0f;
            }
            else
            {
                CellPieChart.PeFont.FontSize = FontSize.Medium;
                CellPieChart.PeFont.SizeGlobalCntl = 1.2f;
                CellPieChart.PeFont.GraphAnnotationTextSize = 140;
                CellPieChart.PeFont.SizeTitleCntl = 1.2f;
                CellPieChart.PeFont.SizeGridNumberCntl = 1.1f;
            }
        }


        /// <summary>
        /// Index of the cell under the mouse, or -1 when there is none.
        /// </summary>
        int MouseOverCellNumber = -1;
        /// <summary>
        /// Maps a chart angle to a cell using the slice bounds saved in the last UpdateCellData.
        /// Cell 0 is tested with OR when its slice wraps across 0° or fills the whole ring. Returns
        /// -1 when no slice matches.
        /// </summary>
        int GetCellIndex(float graphangle)
        {
            int CellIndex = -1;
            // For 24 cells, cell 0 is stored as 352.5° to 7.5°. Its start is greater than its end,
            // so the OR test applies: 355° and 3° both hit cell 0. An angle of 10° fails that
            // test, and the loop then finds cell 1 (7.5° to 22.5°). A shared boundary such as 7.5°
            // goes to the lower-numbered cell, because the tests are inclusive.
            if ((CellStartAngle[0] > CellEndAngle[0] || 1 == NumberOfCells)
                ? (graphangle >= CellStartAngle[0] || graphangle <= CellEndAngle[0])
                : (graphangle >= CellStartAngle[0] && graphangle <= CellEndAngle[0]))
            {
                CellIndex = 0;
            }
            else
            {
                // The remaining cells are tested in order, and the first slice that contains the
                // angle wins.
                for (int i = 1; i < NumberOfCells; ++i)
                {
                    if (graphangle >= CellStartAngle[i] && graphangle <= CellEndAngle[i])
                    {
                        CellIndex = i;
                        break;
                    }
                }
            }

            return CellIndex;
        }// GetCellIndex
        double CalculateMaxValueForCells()
        {
            return 0;
        }
        double CalculateMinValueForCells()
        {
            return 0;
        }
    }
}
