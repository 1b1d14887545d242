/*
 * Shows a list of alarms two ways: a bar chart with one bar per alarm type and its count, and a
 * table with one row per alarm, limited to the alarm type chosen on the chart. The caller sets
 * AlarmsInfo, the titles and ViewMode, then calls UpdateView, which builds the chart from a
 * per-type count and fills the table from m_filteredAlarmsInfo. UpdateData later maps the selected
 * rows back to alarms through that same filtered list, so it must run against the list the last
 * grid update built. Clicking a bar changes the chosen type, raises OnSelectedAlarmType and
 * redraws only the table. Right-clicking a bar or a row opens a small menu whose help item opens
 * the topic that SetHelpTopicIdByEvent last stored. The toolbar buttons only raise events for the
 * host to handle.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using CustomUIControls1;
using BLayer;
using BLayer.Misc;
using BLayer.VOW.Entities;
using System.Diagnostics;
using System.IO;
using Dundas.Charting.WinControl;
using SystemController;
using NewMiniBatteryExplorer.User_Interface;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls
{
    public class Alarms_Panel : UserControl, IAlarms_Active
    {
        /// <summary>
        /// Title for the Y axis, applied once in the constructor.
        /// </summary>
        const string _YTitle = "Number of Alarms";

        /// <summary>
        /// Set through IsDirty and cleared at the end of an UpdateView that finishes without an
        /// exception.
        /// </summary>
        private bool m_isDirty = false;
        /// <summary>
        /// The full alarm list from the caller. Both the chart summary and the table filter read
        /// it, and nothing in this class changes it.
        /// </summary>
        List<CAlarmInfo> m_alarmsInfo;
        /// <summary>
        /// Rebuilt by FilterByAlarmType on each grid update. Table row i is filled from element i,
        /// and UpdateData indexes into it by the number shown in the Alarm # column.
        /// </summary>
        List<CAlarmInfo> m_filteredAlarmsInfo;
        /// <summary>
        /// Filled only by UpdateData, from the table rows that are currently selected.
        /// </summary>
        List<CAlarmInfo> m_selectedAlarmsInfo;
        /// <summary>
        /// AllAlarms means no filter. Any other value limits the table to alarms of that type.
        /// </summary>
        Enum_EventIdentifier m_selectedAlarmType;
        string m_chartTitle;
        string m_gridTitle;
        /// <summary>
        /// Alarm type to count. It is cleared and refilled on each chart update, and bars are added
        /// in the order the dictionary returns its entries.
        /// </summary>
        Dictionary<Enum_EventIdentifier, int> m_alarmsSummary;
        int m_sortColumn;
        /// <summary>
        /// The order last chosen by a column click, applied again by UpdateView together with
        /// m_sortColumn.
        /// </summary>
        SortOrder m_sortOrder;
        /// <summary>
        /// The constructor sets this field directly rather than through ViewMode, so the table
        /// starts with every designer column until ViewMode is assigned.
        /// </summary>
        Enum_AlarmsViewMode m_viewMode;

        /// <summary>
        /// Selects what UpdateView redraws. A chart click uses GridOnly, so the bars, and the
        /// highlight just drawn on one of them, are not rebuilt.
        /// </summary>
        enum Enum_ViewUpdateElements { All, ChartOnly, GridOnly }

        /// <summary>
        /// Replaced by each ShowContextMenu call, together with contextMenuStrip1.
        /// </summary>
        private MenuTheme _menuTheme = null;
        ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds one help keyword for the panel itself. Row and bar clicks change it, and
        /// ContextMenu_HelpOnAlarm and F1 read it.
        /// </summary>
        private HelpProvider HelpProviderAlarmsPanel;

        /// <summary>
        /// InitializeComponent has to run first, because every line after it uses the designer's
        /// controls.
        /// </summary>
        public Alarms_Panel()
        {
            InitializeComponent();

            this.Load += new EventHandler(Alarms_Panel_Load);

            this.lstAlarmTypesTable.ColumnClick += new ColumnClickEventHandler(lstAlarmTypesTable_ColumnClick);
            // -1 means no column sort has been chosen yet, so UpdateView skips re-sorting.
            m_sortColumn = -1;
            this.lstAlarmTypesTable.MouseClick += new MouseEventHandler(lstAlarmTypesTable_MouseClick);
            // The lists start empty rather than null, so an UpdateView before AlarmsInfo is set
            // shows "NO Alarms" and an empty table.
            m_viewMode = Enum_AlarmsViewMode.ActiveStringAlarms;
            m_alarmsInfo = new List<CAlarmInfo>();
            m_filteredAlarmsInfo = new List<CAlarmInfo>();
            m_selectedAlarmsInfo = new List<CAlarmInfo>();
            m_selectedAlarmType = Enum_EventIdentifier.AllAlarms;
            m_alarmsSummary = new Dictionary<Enum_EventIdentifier, int>();

            // The same dark grey that InitializeComponent sets, applied again at runtime so the
            // toolbar can copy it below.
            this.BackColor = Color.FromArgb(77, 77, 77);

            // Zooming, scrolling, cursors, background and text X labels on the chart are set up by
            // shared theme helpers. The arguments are passed as they stand.
            CustomizeChartsTheme.SetupZooming(this.chart1, true);
            CustomizeChartsTheme.SetupScrollbars(this.chart1);
            CustomizeChartsTheme.SetupCursors(this.chart1);
            CustomizeChartsTheme.SetChartBackgroundTheme(chart1);
            CustomizeChartsTheme.SetupXAxisLabelsForText(this.chart1);
            CustomizeChartsTheme.AlignmentEx(this.chart1, 90f, 95f);
            this.chart1.ChartAreas[0].AxisY.Title = _YTitle;

            // The toolbar takes the panel's colours and gets a stretched themed background image.
            this.toolStrip1.BackColor = this.BackColor;
            this.toolStrip1.ForeColor = this.ForeColor;
            this.toolStrip1.BackgroundImage = CustomTheme.GetToolBarBackgroundImage();
            this.toolStrip1.BackgroundImageLayout = ImageLayout.Stretch;
            this.tbtn_ackActiveAlarm.Image = CustomTheme.GetAlarmAcknowledgeImage();
            // Both button handlers only raise an event. The panel's own data is not changed here.
            this.tbtn_ackActiveAlarm.Click += new EventHandler(tbtn_ackActiveAlarm_Click);
            this.tbtn_resetAllActiveAlarms.Image = CustomTheme.GetAlarmResetImage();
            this.tbtn_resetAllActiveAlarms.Click += new EventHandler(tbtn_resetAllActiveAlarms_Click);
            this.chart1.MouseMove += new MouseEventHandler(chart1_MouseMove);
            this.chart1.Click += new EventHandler(chart1_Click);

            // The strip and theme built here are used only until the first ShowContextMenu call
            // replaces them.
            this.contextMenuStrip1 = new ContextMenuStrip();
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // This strip is replaced by ShowContextMenu before it is shown.
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            _menuTheme = new MenuTheme(true);
            _menuTheme.SetMainMenuStrip(this.contextMenuStrip1, this);
            _menuTheme.SetTopMenuMouseImages(CustomTheme.GetTopMenuImage_ButtonDown(), CustomTheme.GetTopMenuImage_ButtonUp());
            _menuTheme.SetDropMenuMouseImages(CustomTheme.GetDropMenuImage_ButtonDown(), CustomTheme.GetDropMenuImage_ButtonUp());

            // The help file is expected in the application's startup folder. With
            // HelpNavigator.Topic, the keyword is read as the name of a topic page inside that
            // file.
            HelpProviderAlarmsPanel = new HelpProvider();
            HelpProviderAlarmsPanel.HelpNamespace = System.IO.Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            HelpProviderAlarmsPanel.SetHelpNavigator(this, HelpNavigator.Topic);
            // Default topic for the whole panel. Each row click restores it before choosing a
            // type-specific topic.
            HelpProviderAlarmsPanel.SetHelpKeyword(this, "BEH_SETUP_BAT_STRING_FILTER_SET.htm");
        }

        /// <summary>
        /// Sets up the row icons once the panel loads, unless it is being hosted by a designer.
        /// </summary>
        private void Alarms_Panel_Load(object sender, EventArgs e)
        {
            // Images are attached only at runtime; in the designer no ImageList is set.
            if(null == GetService(typeof(System.ComponentModel.Design.IDesignerHost)))
            {
                // The keys "critical" and "maintenance" must match the ImageKey values that
                // UpdateView assigns, or rows show no icon.
                ImageList imageList1 = new ImageList();
                imageList1.Images.Add("critical", CustomUIControls1.CustomTheme.GetAlarmStateImage(CustomTheme.Enum_AlarmStateImage.Critical));
                imageList1.Images.Add("maintenance", CustomUIControls1.CustomTheme.GetAlarmStateImage(CustomTheme.Enum_AlarmStateImage.Maintenance));
                this.lstAlarmTypesTable.SmallImageList = imageList1;
                this.lstAlarmTypesTable.View = View.Details;
            }
        }

        /// <summary>
        /// Reads the alarm type of the selected row, points help at that type's topic, and opens
        /// the help menu on a right-click.
        /// </summary>
        private void lstAlarmTypesTable_MouseClick(object sender, MouseEventArgs e)
        {
            Enum_EventIdentifier alarmType = Enum_EventIdentifier.AllAlarms;

            // The keyword is reset to the panel default first, so a type without a topic does not
            // keep the previous type's help page.
            this.HelpProviderAlarmsPanel.SetHelpKeyword(this, "BEH_SETUP_BAT_STRING_FILTER_SET.htm");

            // Nothing is done when no row is selected. The keyword has already been reset to the
            // default by this point.
            ListViewItem itemSelected;
            if(0 < lstAlarmTypesTable.SelectedItems.Count)
            {
                itemSelected = lstAlarmTypesTable.SelectedItems[0];
            }
            else
                return;

            // UpdateView stores the alarm type in each filled row's Tag. A row without a Tag
            // leaves the default keyword in place.
            if(null != itemSelected.Tag)
                alarmType = (Enum_EventIdentifier)itemSelected.Tag;
            else
                return;

			bool found = false;
			string alarmText = string.Empty;
			// Only alarm types with a help topic get a menu. The help keyword is also set on a
			// left click, which leaves F1 help pointing at the last clicked type.
			if( (found = SetHelpTopicIdByEvent(HelpProviderAlarmsPanel, this, alarmType, out alarmText)) && e.Button == MouseButtons.Right)
			{
                // No alarm text is set when no topic is found, but that case never reaches here,
                // because found must be true.
                if(alarmText == string.Empty)
                {
                    alarmText = AddSpacing(alarmType.ToString());
                }
                // The click point is given relative to the list, while the menu is shown relative
                // to the panel, so the splitter distances are added to shift it into the table
                // area.
                int x = e.X + this.splitContainerVertical.SplitterDistance;
                int y = e.Y + this.splitContainerHorizontal.SplitterDistance;

                ShowContextMenu(x, y, alarmText);
            }
        }

        /// <summary>
        /// Shows a menu at (x, y) relative to the panel, with a Cancel item and a "Help On" item
        /// for alarmText.
        /// </summary>
        private void ShowContextMenu(int x, int y, string alarmText)
        {
            // A new strip and theme are built on each call so the menu holds only the items for
            // this alarm; the previous strip is dropped without being disposed.
            this.contextMenuStrip1 = new ContextMenuStrip();
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            _menuTheme = new MenuTheme(true);
            _menuTheme.SetMainMenuStrip(this.contextMenuStrip1, this);
            _menuTheme.SetTopMenuMouseImages(CustomTheme.GetTopMenuImage_ButtonDown(), CustomTheme.GetTopMenuImage_ButtonUp());
            _menuTheme.SetDropMenuMouseImages(CustomTheme.GetDropMenuImage_ButtonDown(), CustomTheme.GetDropMenuImage_ButtonUp());

            // The first argument is the key of the item and the second is its text. Cancel has no
            // click handler attached here.
            _menuTheme.AddMenuTopItems("Cancel", "Cancel");
            _menuTheme.AddMenuTopItems("HelpOnAlarm", "Help On " + alarmText);
            // The handler is looked up by the same key, "HelpOnAlarm", that was used when the item
            // was added.
            _menuTheme.MenuItemClickHandler_Add("HelpOnAlarm", new EventHandler(ContextMenu_HelpOnAlarm));

            this.contextMenuStrip1.Show(this, new Point(x, y));
        }

        /// <summary>
        /// Puts a space before each capital except the first, turning "HighCellVoltage" into "High
        /// Cell Voltage".
        /// </summary>
        private string AddSpacing(string p)
		{
            // An empty input gives an empty string. Every capital after the first gets its own
            // space, so "ACVoltage" becomes "A C Voltage".
            string str = string.Empty;
            for(int i = 0; i < p.Length; i++)
            {
                if (i != 0 && char.IsUpper(p[i]))
                    str += " ";
                str += p[i];
            }
            return str;
        }

        /// <summary>
        /// Shows the help page that was last set by SetHelpTopicIdByEvent for this panel.
        /// </summary>
        private void ContextMenu_HelpOnAlarm(Object Sender, EventArgs e)
        {
            // No keyword is passed in: the page is whatever the help provider holds at click time,
            // normally set by the click that opened this menu.
            string a;
            HelpNavigator n;

            a = HelpProviderAlarmsPanel.GetHelpKeyword(this);
            n = HelpProviderAlarmsPanel.GetHelpNavigator(this);
            // Opens that page in the panel's help file, using the navigator stored for the panel.
            Help.ShowHelp(this, HelpProviderAlarmsPanel.HelpNamespace, n, a);
        }

        /// <summary>
        /// Example: clicking column 3 sorts it ascending and clicking it again sorts it descending.
        /// Clicking column 5 after that starts column 5 ascending again.
        /// </summary>
        private void lstAlarmTypesTable_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A new column starts in ascending order; clicking the same column again toggles the
            // order.
            if (e.Column != m_sortColumn)
            {
                // Stored so that a second click on the same column toggles the order, and so that
                // UpdateView sorts by it again later.
                m_sortColumn = e.Column;
                lstAlarmTypesTable.Sorting = SortOrder.Ascending;
            }
            else
            {
                if (lstAlarmTypesTable.Sorting == SortOrder.Ascending)
                {
                    lstAlarmTypesTable.Sorting = SortOrder.Descending;
                }
                else
                {
                    lstAlarmTypesTable.Sorting = SortOrder.Ascending;
                }
            }
            // The order is kept so UpdateView can sort again after it rewrites the rows.
            m_sortOrder = lstAlarmTypesTable.Sorting;

            // Create an instance of a ListView column sorter and assign it 
            // to the ListView control.
            lstAlarmTypesTable.ListViewItemSorter = new ListViewItemComparer(e.Column,
                                                              lstAlarmTypesTable.Sorting);
            // Call the sort method to manually sort.
            lstAlarmTypesTable.Sort();
        }

        /// <summary>
        /// The hand cursor appears over bars and tick marks, the places where a click selects a
        /// type.
        /// </summary>
        void chart1_MouseMove(object sender, MouseEventArgs e)
        {
            // The hit test uses coordinates relative to chart1, which are the ones MouseEventArgs
            // carries here.
            HitTestResult result = chart1.HitTest(e.X, e.Y);
            if (result.ChartElementType == ChartElementType.DataPoint ||
                result.ChartElementType == ChartElementType.TickMarks)
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles a chart click: a bar picks its alarm type, and a click anywhere else picks
        /// AllAlarms; then the table is redrawn.
        /// </summary>
        void chart1_Click(object sender, EventArgs e)
        {
            // For mouse clicks WinForms passes MouseEventArgs. Any other EventArgs gives null, and
            // the click is ignored.
            MouseEventArgs mouseEventArgs = e as MouseEventArgs;

            if (mouseEventArgs == null) return;

            HitTestResult result = chart1.HitTest(mouseEventArgs.X, mouseEventArgs.Y);

            Enum_EventIdentifier alarmType = Enum_EventIdentifier.AllAlarms;
            if (result.ChartElementType == ChartElementType.DataPoint)
            {
                bool found = false;
                // Reads back the integer text that UpdateView stored on the point under
                // "alarmType".
                string alarmText = result.Series.Points[result.PointIndex].GetAttribute("alarmType");
                int alarmTypeFound;
                string alarmString = string.Empty;

                // A point without a parseable "alarmType" attribute leaves the type as AllAlarms,
                // so the grid then shows every alarm.
                if(int.TryParse(alarmText, out alarmTypeFound))
				{
                    alarmType = (BLayer.VOW.Entities.Enum_EventIdentifier)alarmTypeFound;
					// found is true only for the types listed in SetHelpTopicIdByEvent. The help
					// keyword changes only in that case.
					found = SetHelpTopicIdByEvent(HelpProviderAlarmsPanel, this, alarmType, out alarmString);
                }
                // A left click highlights the chosen bar by resetting every border to the default
                // dark grey and marking only this one.
                if (mouseEventArgs.Button == MouseButtons.Left)
				{

					// Borders are reset on the same series that was hit, so only one bar is marked
					// at a time.
					for (int i = 0; i < result.Series.Points.Count; i++)
					{
						result.Series.Points[i].BorderColor = Color.FromArgb(255, 64, 64, 64);
					}
					// set the clicked on point border color
					result.Series.Points[result.PointIndex].BorderColor = Color.LightBlue;
				}
                else if (found)
                {
                    // A click with a button other than left on a bar with a help topic opens the
                    // menu and leaves the filter unchanged. Without a topic, that click falls
                    // through and filters just as a left click does.
                    ShowContextMenu(mouseEventArgs.X, mouseEventArgs.Y, alarmString);
                    return;
                }
            }
            // A click outside any bar also reaches here with AllAlarms and clears the filter.
            m_selectedAlarmType = alarmType;
            // Listeners run before the table is redrawn. They can read the new SelectedAlarmType,
            // but the rows still hold the old filter.
            if (OnSelectedAlarmType != null)
            {
                OnSelectedAlarmType(this, System.EventArgs.Empty);
            }
            // GridOnly keeps the chart as it is, including the highlight set above.
            this.UpdateView(Enum_ViewUpdateElements.GridOnly);

        }

        /// <summary>
        /// Sets the F1 help keyword on ctl for alarmType and returns true with a display name. For
        /// types not listed, or listed with no topic, it returns false with an empty name and
        /// leaves the current keyword unchanged.
        /// </summary>
        public static bool SetHelpTopicIdByEvent(HelpProvider helpProvider, Control ctl, Enum_EventIdentifier selectedAlarmType, out string AlarmString)
        {
            // Types that reach no case, such as AllAlarms or BatteryDischarge, return false with
            // an empty AlarmString.
            bool returnValue = false;
            AlarmString = string.Empty;
            // Some cases share one topic. HighAmbientTemperature and HighCellTemperature, for
            // example, both give "High Ambient Or Cell Temperature" and the same page.
            switch (selectedAlarmType)
            {
                case Enum_EventIdentifier.HighAmbientTemperature:
                case Enum_EventIdentifier.HighCellTemperature:
                    AlarmString = "High Ambient Or Cell Temperature"; returnValue = true; helpProvider.SetHelpKeyword(ctl, "BEH_HIGH_CELL_OR_AMBIENT_TEMPERATURE.htm"); break;
                case Enum_EventIdentifier.HighCellVoltage:
                    AlarmString = "High Cell Voltage"; returnValue = true; helpProvider.SetHelpKeyword(ctl, "BEH_HIGH_CELL_VOLTAGE.htm"); break;
                case Enum_EventIdentifier.HighFloatCurrent:
                    AlarmString = "High Float Current"; returnValue = true; helpProvider.SetHelpKeyword(ctl, "BEH_HIGH_FLOAT_CURRENT.htm"); break;
                case Enum_EventIdentifier.HighInterCellResistance:
                case Enum_EventIdentifier.HighIntertierResistance:
                    AlarmString = "High Intercell/Intertier Resistance"; returnValue = true; helpProvider.SetHelpKeyword(ctl, "BEH_HIGH_INTERCELL_INTERTIER_RESIST.htm"); break;

                case Enum_EventIdentifier.HighInternalResistance:
                    returnValue = true; AlarmString = "High Internal Cell Resistance"; helpProvider.SetHelpKeyword(ctl, "BEH_HIGH_INTERNAL_CELL_RESISTANCE.htm"); break;
                case Enum_EventIdentifier.HighOverallVoltage:
                    returnValue = true; AlarmString = "High Overall Voltage"; helpProvider.SetHelpKeyword(ctl, "BEH_HIGH_OVERALL_VOLTAGE.htm"); break;
                case Enum_EventIdentifier.HighRippleCurrent:
                    returnValue = true; AlarmString = "High Ripple Current"; helpProvider.SetHelpKeyword(ctl, "BEH_HIGH_RIPPLE_CURRENT.htm"); break;

                case Enum_EventIdentifier.LowAmbientTemperature:
                case Enum_EventIdentifier.LowCellTemperature:
                    returnValue = true; AlarmString = "Low Cell Or Ambient Temperature"; helpProvider.SetHelpKeyword(ctl, "BEH_LOW_CELL_OR_AMBIENT_TEMPERATURE.htm"); break;
                case Enum_EventIdentifier.LowCellVoltage:
                    AlarmString = "Low Cell Voltage"; returnValue = true; helpProvider.SetHelpKeyword(ctl, "BEH_LOW_CELL_VOLTAGE.htm"); break;
                case Enum_EventIdentifier.LowFloatCurrent:
                    returnValue = true; AlarmString = "Low Float Current"; helpProvider.SetHelpKeyword(ctl, "BEH_LOW_FLOAT_CURRENT.htm"); break;
                case Enum_EventIdentifier.LowInternalResistance:
                    returnValue = true; AlarmString = "Low Internal Cell Resistance"; helpProvider.SetHelpKeyword(ctl, "BEH_LOW_INTERNAL_CELL_RESISTANCE.htm"); break;

                case Enum_EventIdentifier.LowOverallVoltage:
                    returnValue = true; AlarmString = "Low Overall Voltage"; helpProvider.SetHelpKeyword(ctl, "BEH_LOW_OVERALL_VOLTAGE.htm"); break;

                case Enum_EventIdentifier.StringEqualizeMode:
                    returnValue = true; AlarmString = "Equalize Mode"; helpProvider.SetHelpKeyword(ctl, "BEH_EQUALIZE_MODE.htm"); break;
                // All five thermal runaway variants open the same "Thermal Runaway" topic.
                case Enum_EventIdentifier.StringThermalRunawayDetected:
                case Enum_EventIdentifier.StringThermalRunawayCellToCellTemperature:
                case Enum_EventIdentifier.StringThermalRunawayCellToAmbientTemperature:
                case Enum_EventIdentifier.StringThermalRunawayChargerCurrentLevel1:
                case Enum_EventIdentifier.StringThermalRunawayChargerCurrentLevel2:
                    returnValue = true; AlarmString = "Thermal Runaway"; helpProvider.SetHelpKeyword(ctl, "BEH_THERMAL_RUNAWAY.htm"); break;
            }

		   return returnValue;
		    
		}

        /// <summary>
        /// Raises OnResetAllActiveAlarms only. Nothing is reset here, and AlarmsInfo and the view
        /// are left unchanged.
        /// </summary>
        private void tbtn_resetAllActiveAlarms_Click(object sender, EventArgs e)
        {
            if (OnResetAllActiveAlarms != null)
            {
                OnResetAllActiveAlarms(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Raises OnAcknowledgeAlarm only. The handler is not told which rows are selected; it can
        /// call UpdateData and read SelectedAlarmsInfo.
        /// </summary>
        private void tbtn_ackActiveAlarm_Click(object sender, System.EventArgs e)
        {
            if (OnAcknowledgeAlarm != null)
            {
                OnAcknowledgeAlarm(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised by chart1_Click after m_selectedAlarmType has changed.
        /// </summary>
        public event EventHandler OnSelectedAlarmType;
        public event EventHandler OnAcknowledgeAlarm;
        public event EventHandler OnResetAllActiveAlarms;
        public event EventHandler OnViewTrend;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Enum_AlarmsViewMode ViewMode
        {
            get { return m_viewMode; }
            // Changing the mode adds or removes table columns, which changes the column indices.
            // Rows built under the old layout keep their sub-item count, so UpdateView must
            // rebuild them before it fills cells.
            set
            {
                // The mode is stored before the columns change, because UpdateView also reads it
                // to decide whether row icons are set.
                m_viewMode = value;
                // Historical mode hides the toolbar, shows Peak Value and Event Time, and removes
                // Battery String and Actual Value.
                if (m_viewMode == Enum_AlarmsViewMode.HistoricalStringAlarms)
                {
                    toolStrip1.Visible = false;
                    // colThreshold is never removed, so colThreshold.Index + 1 is always a valid
                    // place to insert.
                    if (this.lstAlarmTypesTable.Columns.IndexOf(this.colPeakValue) < 0)
                    {
                        // The peak column is placed right after the threshold column.
                        this.lstAlarmTypesTable.Columns.Insert(this.colThreshold.Index + 1, this.colPeakValue);
                    }
                    if (this.lstAlarmTypesTable.Columns.IndexOf(this.colBatteryString) >= 0)
                    {
                        this.lstAlarmTypesTable.Columns.Remove(this.colBatteryString);
                    }
                    if (this.lstAlarmTypesTable.Columns.IndexOf(this.colActualValue) >= 0)
                    {
                        Debug.WriteLine("ViewMode:remove actual value column");
                        this.lstAlarmTypesTable.Columns.Remove(this.colActualValue);
                    }
                    if (this.lstAlarmTypesTable.Columns.IndexOf(this.colEventTime) < 0)
                    {
                        // The event time column is placed right after the severity column.
                        this.lstAlarmTypesTable.Columns.Insert(this.colSeverity.Index + 1, this.colEventTime);
                    }
                }
                else if (m_viewMode == Enum_AlarmsViewMode.ActiveStringAlarms)
                {
                    // Active string mode shows the toolbar and Actual Value, and removes Peak
                    // Value, Battery String and Event Time.
                    toolStrip1.Visible = true;
                    if (this.lstAlarmTypesTable.Columns.IndexOf(this.colPeakValue) >= 0)
                    {
                        this.lstAlarmTypesTable.Columns.Remove(this.colPeakValue);
                    }
                    if (this.lstAlarmTypesTable.Columns.IndexOf(this.colBatteryString) >= 0)
                    {
                        this.lstAlarmTypesTable.Columns.Remove(this.colBatteryString);
                    }
                    if (this.lstAlarmTypesTable.Columns.IndexOf(this.colEventTime) >= 0)
                    {
                        this.lstAlarmTypesTable.Columns.Remove(this.colEventTime);
                    }
                    if (this.lstAlarmTypesTable.Columns.IndexOf(this.colActualValue) < 0)
                    {
                        Debug.WriteLine("ViewMode:enable actual value column");
                        this.lstAlarmTypesTable.Columns.Insert(this.colThreshold.Index + 1, this.colActualValue);
                    }
                }
                else if (m_viewMode == Enum_AlarmsViewMode.ActiveBatteryAlarms)
                {
                    // Battery mode removes only Peak Value and Event Time and leaves the other
                    // columns as they are. After Historical, for example, Actual Value and Battery
                    // String both stay out of the table.
                    toolStrip1.Visible = true;
                    if (this.lstAlarmTypesTable.Columns.IndexOf(this.colPeakValue) >= 0)
                    {
                        this.lstAlarmTypesTable.Columns.Remove(this.colPeakValue);
                    }
                    if (this.lstAlarmTypesTable.Columns.IndexOf(this.colEventTime) >= 0)
                    {
                        this.lstAlarmTypesTable.Columns.Remove(this.colEventTime);
                    }
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CAlarmInfo> AlarmsInfo
        {
            // The setter keeps the list reference without copying it. Later changes to that list
            // appear at the next UpdateView, and a null list makes UpdateView's loops throw, which
            // its catch block swallows.
            get { return m_alarmsInfo; }
            set { m_alarmsInfo = value; }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Enum_EventIdentifier SelectedAlarmType
        {
            // Setting this redraws nothing and raises no event. It takes effect at the next
            // UpdateView.
            get { return m_selectedAlarmType; }
            set { m_selectedAlarmType = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CAlarmInfo> SelectedAlarmsInfo
        {
            // UpdateData clears this list in place, so a list passed in through the setter is
            // emptied and refilled.
            get { return m_selectedAlarmsInfo; }
            set { m_selectedAlarmsInfo = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ChartTitle
        {
            // Copied to lblChartTitle only when UpdateView redraws the chart.
            get { return m_chartTitle; }
            set { m_chartTitle = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string GridTitle
        {
            // Copied to lblAlarmsTableTitle only when UpdateView redraws the grid.
            get { return m_gridTitle; }
            set { m_gridTitle = value; }
        }

        public event EventHandler LoadEvent;

        public event EventHandler UnloadEvent;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ViewControl
        {
            // Returns the panel itself as the control the host places on screen.
            get { return this; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            set { m_isDirty = value; }
            get { return m_isDirty; }
        }

        public event EventHandler DataChangedEvent;

        /// <summary>
        /// Redraws both the chart and the table from the current AlarmsInfo, filter, sort and view
        /// mode.
        /// </summary>
        public void UpdateView()
        {
            UpdateView(Enum_ViewUpdateElements.All);
        }

        /// <summary>
        /// Steps in order: save the selection by row position, rebuild the chart, fill the table,
        /// sort again, restore the selection, enable the buttons, then clear the dirty flag.
        /// </summary>
        private void UpdateView(Enum_ViewUpdateElements updateElements)
        {
            ListViewItem item;
            string[] itemSubItems;
            CAlarmInfo alarmInfo;
            String text;
            String unitString;
            Series series;
            int count;
            string label;
            int columnIndex;

            try
            {
                EnableEvents(false);
                // Layout is suspended and BeginUpdate is called here, and the finally block
                // resumes and ends them, so the controls recover even after an exception.
                this.chart1.SuspendLayout();
                this.lstAlarmTypesTable.SuspendLayout();
                this.lstAlarmTypesTable.BeginUpdate();

                // Selection is saved by row position, not by alarm, so after re-filtering or
                // re-sorting the same row numbers are reselected even if they now hold different
                // alarms.
                Dictionary<int, bool> listSelections = new Dictionary<int, bool>();

                //save alarms table selection
                for(int i = 0; i < this.lstAlarmTypesTable.Items.Count; i++)
                {
                    // Row positions are taken before the table is cleared or rewritten. The map is
                    // reapplied to whatever rows exist at the end.
                    listSelections.Add(i, this.lstAlarmTypesTable.Items[i].Selected);
                }

                if (updateElements == Enum_ViewUpdateElements.All ||
                    updateElements == Enum_ViewUpdateElements.ChartOnly)
                {
                    // Only the first series is used. Its points are dropped and rebuilt on every
                    // chart update.
                    series = chart1.Series[0];
                    series.Points.Clear();

                    // Only types present in AlarmsInfo get a summary entry, so every bar here has
                    // a count of at least 1 and an empty list leaves the series with no points.
                    int totalAlarms = GetAlarmsSummary(ref m_alarmsSummary);

                    // The bar's X value is its position in the summary, so bars are spaced one
                    // unit apart in enumeration order.
                    int i = 0;
                    foreach (KeyValuePair<Enum_EventIdentifier, int> kv in m_alarmsSummary)
                    {
                        count = kv.Value;
                        DataPoint point;
                        if(count > 0)
						{
                            point = new DataPoint(i, count);
                        }
						else
						{
							// A zero count is drawn as 0.001 so that the point keeps a hit-test
							// area and an axis label; its tooltip then reads "0.001 ... alarm(s)".
							point = new DataPoint(i, 0.001f);
						}

                        // Each bar is coloured by its alarm type through the shared chart theme.
                        CustomizeChartsTheme.SetDataPointColorForAlarm(point, kv.Key);

                        series.Points.Add(point);

                        label = CAlarmInfo.GetAlarmTypeText(kv.Key);
                        // The alarm type is stored as its integer value so chart1_Click can parse
                        // it back into Enum_EventIdentifier.
                        point.SetAttribute("alarmType", ((int)kv.Key).ToString());
                        point.AxisLabel = string.Format("{0}", label);
                        // Example: three HighCellVoltage alarms give a tooltip of "3" followed by
                        // the type label and "alarm(s)".
                        point.ToolTip = string.Format("{0} {1} alarm(s)", point.YValues[0], label);

                        i++;
                    }

                    this.lblChartTitle.Text = m_chartTitle;

                    // Titles are cleared first, so a "NO Alarms" title from an earlier update goes
                    // away once alarms appear.
                    chart1.Titles.Clear();
                    // With no points the chart area is hidden and a title is shown instead of an
                    // empty axis.
                    if (chart1.Series[0].Points.Count < 1)
                    {
                        chart1.Titles.Add("NO Alarms");
                        this.chart1.ChartAreas[0].Visible = false;
                    }
                    else
                    {
                        this.chart1.ChartAreas[0].Visible = true;
                    }
                }

                if (updateElements == Enum_ViewUpdateElements.All ||
                    updateElements == Enum_ViewUpdateElements.GridOnly)
                {
                    // Applies the chosen type filter to AlarmsInfo. A chart update does not reset
                    // the filter.
                    this.FilterByAlarmType(this.m_selectedAlarmType, ref this.m_filteredAlarmsInfo);

                    //if item not same as the number of filtered alarms, clear the list, then draw only the filtered alarms
                    if (this.lstAlarmTypesTable.Items.Count != this.m_filteredAlarmsInfo.Count ||
                        (this.lstAlarmTypesTable.Items.Count > 0 &&
                         this.lstAlarmTypesTable.Items[0].SubItems.Count < this.lstAlarmTypesTable.Columns.Count))
                    {
                        // Rows are cleared only when the count changed or the columns grew.
                        // Otherwise the rows are reused and each cell is rewritten only when its
                        // text differs. For example, five rows with a new filter that also yields
                        // five alarms are kept and overwritten.
                        this.lstAlarmTypesTable.Items.Clear();
                        if (this.m_filteredAlarmsInfo.Count > 0)
                        {
                            ListViewItem[] itemArray;
                            // One item is made for each filtered alarm and added in a single
                            // AddRange call.
                            itemArray = new ListViewItem[this.m_filteredAlarmsInfo.Count];

                            for (int i = 0; i < itemArray.Length; i++)
                            {
                                // Each new row gets one blank sub-item per current column, so
                                // every column index used below is in range until ViewMode changes
                                // the columns.
                                itemSubItems = new String[this.lstAlarmTypesTable.Columns.Count];
                                item = new ListViewItem(itemSubItems);
                                itemArray[i] = item;
                            }

                            this.lstAlarmTypesTable.Items.AddRange(itemArray);
                        }
                    }

                    // Cell i is always written from filtered alarm i, so any order left from an
                    // earlier sort is replaced here and set again further down.
                    for (int i = 0; i < this.m_filteredAlarmsInfo.Count; i++)
                    {
                        alarmInfo = this.m_filteredAlarmsInfo[i];

                        item = this.lstAlarmTypesTable.Items[i];
                        Debug.WriteLine("    ");

                        // The alarm number is the zero-based position in the filtered list, stored
                        // as text, so sorting on this column compares it as text.
                        text = i.ToString();
						columnIndex = this.colAlarmNo.Index;
                        if (text != item.SubItems[columnIndex].Text)
						{
                            item.SubItems[columnIndex].Text = text;
                        }

						// Historical mode shows no severity icon; rows reused from an earlier mode
						// keep the icon they already had.
						if (this.m_viewMode != Enum_AlarmsViewMode.HistoricalStringAlarms)
						{
							if (alarmInfo.alarmSeverity == CAlarmInfo.Enum_Severity.Critical)
							{
								item.ImageKey = "critical";
							}
							else
							{
								item.ImageKey = "maintenance";
							}
						}

						// The type text matches the bar's axis label, because both come from
						// CAlarmInfo.GetAlarmTypeText.
						text = CAlarmInfo.GetAlarmTypeText(alarmInfo.alarmType);
						columnIndex = this.colAlarmType.Index;
                        if(text != item.SubItems[columnIndex].Text)
						{
                            item.SubItems[columnIndex].Text = text;
                        }
                        // The Tag holds the alarm type so that a right-click on the row can choose
                        // the matching help topic.
                        item.Tag = alarmInfo.alarmType;

                        // The battery string cell is filled only while colBatteryString is in the
                        // table.
                        text = alarmInfo.batteryStringName;
                        columnIndex = colBatteryString.Index;
                        // Index is -1 while the column is removed from the table, so the cell is
                        // skipped.
                        if (columnIndex >= 0)
						{
                            if (text != item.SubItems[columnIndex].Text)
                            {
                                item.SubItems[columnIndex].Text = text;
                            }
                        }

                        // A cell number of 0 or the unavailable marker means the alarm does not
                        // belong to a single cell, so the cell is left blank.
                        if (alarmInfo.cellNumber == 0 || alarmInfo.cellNumber == (ushort)Constants.UnavailableFieldValue)
                        {
                            text = "";
                        }
                        else
                        {
                            text = alarmInfo.cellNumber.ToString();
                        }
						// Cell, Status and Severity are never removed by ViewMode, so their
						// indices are always valid here.
						columnIndex = this.colCell.Index;
                        if(text != item.SubItems[columnIndex].Text)
						{
                            item.SubItems[columnIndex].Text = text;
                        }

						text = alarmInfo.GetAlarmStatusString();
						columnIndex = this.colStatus.Index;
                        if(text != item.SubItems[columnIndex].Text)
						{
                            item.SubItems[columnIndex].Text = text;
                        }

						// Severity is shown as the enum member's name.
						text = alarmInfo.alarmSeverity.ToString();
						columnIndex = this.colSeverity.Index;
                        if(text != item.SubItems[columnIndex].Text)
						{
                            item.SubItems[columnIndex].Text = text;
                        }

                        // Event Time is in the table only in historical mode, or before ViewMode
                        // is first set.
                        if (this.lstAlarmTypesTable.Columns.IndexOf(this.colEventTime) >= 0)
                        {
                            // The start time is shown in local time; an unset time gives an empty
                            // cell.
                            text = GetDateTimeString(alarmInfo.startTime, DateTimeKind.Local);
                            columnIndex = this.colEventTime.Index;
                            if (text != item.SubItems[columnIndex].Text)
                            {
                                item.SubItems[columnIndex].Text = text;
                            }
                        }

                        // One unit string is shared by the threshold, peak and actual value cells
                        // of the row.
                        unitString = GetUnitString(alarmInfo);

                        // The number format depends on the alarm, so each type keeps its own count
                        // of decimal places.
                        text = alarmInfo.threshold.ToString(alarmInfo.GetNumberFormatString());
                        columnIndex = this.colThreshold.Index;
                        // An invalid threshold always overwrites the cell with "N/A", because the
                        // compared text is the formatted number and would never equal "N/A".
                        if (isInvalidValue(alarmInfo.threshold, alarmInfo.alarmType))
                        {
                            item.SubItems[columnIndex].Text = "N/A";
                        }
                        else if (text != item.SubItems[columnIndex].Text)
                        {
                            // The comparison is against the number without the unit, so a valid
                            // threshold cell is rewritten on every update.
                            item.SubItems[columnIndex].Text = text + " " + unitString;
                        }

                        // Unlike the threshold, the peak text is complete before the comparison,
                        // so an unchanged peak cell is not rewritten.
                        if (isInvalidValue(alarmInfo.peakValue, alarmInfo.alarmType))
                        {
                            text = "N/A";
                        }
                        else
                        {
                            text = alarmInfo.peakValue.ToString(alarmInfo.GetNumberFormatString()) + " " + unitString;
                        }
                        // Index is -1 in the active modes, where Peak Value has been removed.
                        columnIndex = this.colPeakValue.Index;
                        if (columnIndex >= 0)
						{
                            if (text != item.SubItems[columnIndex].Text)
                            {
                                item.SubItems[columnIndex].Text = text;
                            }
                        }

                        // Actual Value is in the table in active string mode. In battery mode it
                        // stays as an earlier mode left it.
                        columnIndex = colActualValue.Index;
                        if (columnIndex >= 0)
						{
                            // The text is formatted before the invalid check, so the check runs
                            // only when the cell text differs; a cell already showing "N/A" is
                            // rewritten with "N/A" each pass.
                            text = alarmInfo.actualValue.ToString(alarmInfo.GetNumberFormatString()) + " " + unitString;
                            if (text != item.SubItems[columnIndex].Text)
                            {
                                if (isInvalidValue(alarmInfo.actualValue, alarmInfo.alarmType))
                                    text = "N/A";
                                item.SubItems[columnIndex].Text = text;
                            }
                        }
                    }

                    this.lblAlarmsTableTitle.Text = m_gridTitle;
                }

                // A sort chosen by a column click is applied again after every refresh, because
                // rewriting the items does not keep them in order.
                if(-1 != this.m_sortColumn)
                {
                    // The saved column and order are put back together with a new comparer before
                    // Sort, just as a column click does.
                    this.lstAlarmTypesTable.Sorting = this.m_sortOrder;
                    this.lstAlarmTypesTable.ListViewItemSorter = new ListViewItemComparer(this.m_sortColumn, lstAlarmTypesTable.Sorting);
                    this.lstAlarmTypesTable.Sort();
                }

                // Positions past the old row count were never saved and stay unselected. Positions
                // that no longer exist are skipped by the loop's bound.
                for (int i = 0; i < this.lstAlarmTypesTable.Items.Count; i++)
                {
                    if (listSelections.ContainsKey(i))
                    {
                        bool prevSelection = false;
                        listSelections.TryGetValue(i, out prevSelection);
                        this.lstAlarmTypesTable.Items[i].Selected = prevSelection;
                    }
                }

                // Button state is refreshed on every redraw, because it depends on the current
                // session.
                this.EnableUIFeatures();

                // Reaching this point marks the view as in step with the data; if an exception is
                // thrown the flag is left as it was.
                this.m_isDirty = false;

                EnableEvents(true);

            }
            catch (Exception ex)
            {
                // The exception is only traced. The caller is not told, and m_isDirty keeps its
                // earlier value.
                Trace.WriteLine("Exception in Alarms_Panel::UpdateView()");
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                this.chart1.ResumeLayout();
                this.lstAlarmTypesTable.EndUpdate();
                this.lstAlarmTypesTable.ResumeLayout();
            }
        }

        /// <summary>
        /// Returns the unit text for an alarm type from the user's unit preferences. Types not
        /// listed, such as AllAlarms or the thermal runaway charger levels, get an empty string, so
        /// the cell shows the number followed by a space.
        /// </summary>
        private string GetUnitString(CAlarmInfo alarmInfo)
        {
            string txt = string.Empty;

            switch (alarmInfo.alarmType)
            {
                case Enum_EventIdentifier.BatteryDischarge:
                    // These branches call the unit lookup but discard its result, so discharge
                    // alarms show no unit text.
                    if (this.GetBatteryDischargeType() == Enum_DischargeTrigger.Current)
                    {
                        UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.CurrentAmps);
                    }
                    else
                    {
                        UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.CurrentAmps);
                    }
                    break;                

                // Temperature alarms, including the two thermal runaway temperature types, use the
                // user's temperature unit.
                case Enum_EventIdentifier.LowAmbientTemperature:
                case Enum_EventIdentifier.LowCellTemperature:
                case Enum_EventIdentifier.HighCellTemperature:
                case Enum_EventIdentifier.HighAmbientTemperature:
                case Enum_EventIdentifier.StringThermalRunawayCellToCellTemperature:
                case Enum_EventIdentifier.StringThermalRunawayCellToAmbientTemperature:
                    txt = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Temperature);
                    break;

                // Float current alarms use the milliamp unit, while ripple current below uses
                // amps.
                case Enum_EventIdentifier.HighFloatCurrent:
                case Enum_EventIdentifier.LowFloatCurrent:
                    txt = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.CurrentMilliAmps);
                    break;

                case Enum_EventIdentifier.HighRippleCurrent:
                    txt = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.CurrentAmps);
                    break;

                // volts
                case Enum_EventIdentifier.HighCellVoltage:
                case Enum_EventIdentifier.HighOverallVoltage:
                case Enum_EventIdentifier.LowCellVoltage:
                case Enum_EventIdentifier.LowOverallVoltage:
                // Equalize mode alarms show the voltage unit.
                case Enum_EventIdentifier.StringEqualizeMode:
                    txt = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Voltage);
                    break;

                // ohms
                case Enum_EventIdentifier.HighInterCellResistance:
                    txt = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.InterCellResistance);
                    break;

                case Enum_EventIdentifier.HighInternalResistance:
                case Enum_EventIdentifier.LowInternalResistance:
                    txt = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.CellResistance);
                    break;

                case Enum_EventIdentifier.HighIntertierResistance:
                    txt = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.InterTierResistance);
                    break;

                case Enum_EventIdentifier.AllAlarms:
                    break;
            }

            return txt;
        }

        /// <summary>
        /// Reads the current string's discharge record; it needs a current string and a matching
        /// discharge record to exist.
        /// </summary>
        private Enum_DischargeTrigger GetBatteryDischargeType()
        {
            // Reads the current string from the session held by the App singleton.
            StringBO str = App.Instance.UserSessions.CurrentString;
            // Looks up the discharge record by the string's battery ID and string ID. The record's
            // trigger decides the branch in GetUnitString.
            StringDischargeBO discharge = App.Instance.UserSessions.CurrentString.VOWMgr.FindStringDischarge(str.Data.BatteryID, str.Data.ID);
            return discharge.Data.TriggerForDischarge;
        }

        /// <summary>
        /// Returns true when a threshold, peak or actual value holds the unavailable marker for its
        /// alarm type, so the table shows "N/A" for it instead of a number.
        /// </summary>
        private bool isInvalidValue(float val, Enum_EventIdentifier alarmType)
        {
            // Types with no case below are checked only against 32767 and NaN.
            bool b_isInvalidValue = false;
            // 32767 or NaN marks an unavailable value for every alarm type, before any per-type
            // rounding is applied.
            if (val == 32767f || float.IsNaN(val))
			{
                return true;
            }

            float temp;
            switch (alarmType)
            {
                case Enum_EventIdentifier.HighCellTemperature:
                case Enum_EventIdentifier.HighAmbientTemperature:
                case Enum_EventIdentifier.LowCellTemperature:
                case Enum_EventIdentifier.LowAmbientTemperature:
                    // Temperatures are compared after conversion to the user's unit, so the
                    // unavailable marker 3276.7 is converted the same way before the comparison.
                    float temperatureUnavailable = (float)UserPreferences.Instance.GetConvertedTemperature(3276.7f, false);
                    // Rounding to one decimal lets a converted value such as 3276.70004 still
                    // match the converted marker.
                    temp = (float)Math.Round((double)val, 1);
                    // Temperatures use the converted marker, not the raw 3276.7 that the voltage
                    // cases compare with.
                    b_isInvalidValue = (temp == temperatureUnavailable);
                    break;

                // volts
                case Enum_EventIdentifier.HighOverallVoltage:
                case Enum_EventIdentifier.LowOverallVoltage:
                    // Example: 3276.7004 rounds to 3276.7 and is shown as "N/A", while 3276.69
                    // stays 3276.69 and is shown as a number.
                    temp = (float)Math.Round((double)val, 3);
                    // Overall voltages use 3276.7 as their marker, compared after rounding to
                    // three decimals.
                    b_isInvalidValue = (temp == 3276.7f);
                    break;

                case Enum_EventIdentifier.HighInternalResistance:
                case Enum_EventIdentifier.LowInternalResistance:
                case Enum_EventIdentifier.LowFloatCurrent:
                case Enum_EventIdentifier.HighFloatCurrent:
                case Enum_EventIdentifier.HighRippleCurrent:
                case Enum_EventIdentifier.HighInterCellResistance:
                case Enum_EventIdentifier.HighIntertierResistance:                
                    // These types use a whole-number marker, so values are rounded to an integer
                    // before the comparison with 32767.
                    temp = (float)Math.Round((double)val, 0);
                    // Example: 32766.6 rounds to 32767 and counts as unavailable, while 32766.4
                    // rounds to 32766 and does not.
                    b_isInvalidValue = (temp == 32767f);
                    break;

                // 32.767 volts
                case Enum_EventIdentifier.LowCellVoltage:
                case Enum_EventIdentifier.HighCellVoltage:
                    // Example: 32.7674 rounds to 32.767 and matches the marker, while 32.766 does
                    // not.
                    temp = (float)Math.Round((double)val, 3);
                    // Cell voltages use 32.767 as their marker, compared after rounding to three
                    // decimals.
                    b_isInvalidValue = (temp == 32.767f);
                    break;
            }

            return b_isInvalidValue;
        }

        

        /// <summary>
        /// Acknowledge and reset are disabled for embedded connections; if the session lookup
        /// throws, the buttons keep their previous state.
        /// </summary>
        private void EnableUIFeatures()
        {
            try
            {
                // The buttons are enabled for every connection type except OfflineDatabase.
                bool b_enabled = (SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType !=
                                        ConnectionTypeEnum.OfflineDatabase);
                this.tbtn_ackActiveAlarm.Enabled = b_enabled;
                this.tbtn_resetAllActiveAlarms.Enabled = b_enabled;
            }
            catch (Exception ex)
            {
                // The exception is traced and not passed on, so UpdateView continues and clears
                // the dirty flag.
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The year 1 stands for DateTime.MinValue, an unset time, and gives an empty string.
        /// Unspecified times are treated as UTC before the conversion.
        /// </summary>
        string GetDateTimeString(DateTime dt, DateTimeKind kind)
        {
            string dtTxt = string.Empty;
            // Example: default(DateTime) has the year 1 and gives an empty string.
            if (dt.Year != 1)
            {
                // Without this, ToLocalTime would treat an Unspecified time as local and leave it
                // unshifted, rather than treating it as UTC.
                if (dt.Kind == DateTimeKind.Unspecified)
                {
                    dt = DateTime.SpecifyKind(dt, DateTimeKind.Utc);
                }

                // Utc or Unspecified gives UTC text, Local gives local text, and any other kind
                // gives an empty string. The date and time formats follow the current culture.
                if (kind == DateTimeKind.Utc || kind == DateTimeKind.Unspecified)
                {
                    dtTxt = string.Format("{0} {1}", dt.ToUniversalTime().ToShortDateString(),
                        dt.ToUniversalTime().ToLongTimeString());
                }
                else if (kind == DateTimeKind.Local)
                {
                    dtTxt = string.Format("{0} {1}", dt.ToLocalTime().ToShortDateString(),
                        dt.ToLocalTime().ToLongTimeString());
                }
            }

            return dtTxt;
        }

        /// <summary>
        /// Copies the selected rows into SelectedAlarmsInfo by index in the filtered list. The
        /// index is read from each row's alarm number, so it still matches after a column sort
        /// has reordered the items.
        /// </summary>
        public void UpdateData()
        {
            m_selectedAlarmsInfo.Clear();
            // SelectedIndices gives positions in the current row order, which a column sort may
            // have changed.
            foreach(int itemIndex in this.lstAlarmTypesTable.SelectedIndices)
            {
                // Relies on m_filteredAlarmsInfo being unchanged since the grid was last filled.
                // After AlarmsInfo changes without an UpdateView, a number can point to a
                // different alarm or fall outside the list and throw.
                int alarmIndex = int.Parse(this.lstAlarmTypesTable.Items[itemIndex].SubItems[this.colAlarmNo.Index].Text);
                this.m_selectedAlarmsInfo.Add(this.m_filteredAlarmsInfo[alarmIndex]);
            }
        }

        public ViewValidationResult ValidateUserInput()
        {
            // Always passes, with empty texts. The panel has no input fields to check.
            ViewValidationResult result = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");

            return result;
        }

        public void EnableEvents(bool b_enabled)
        {
        }

        #region private methods
        /// <summary>
        /// Counts alarms per type into summary, which is cleared first. The returned total adds
        /// each type's running count as it goes, so two alarms of one type give 1 + 2 = 3, not 2.
        /// </summary>
        private int GetAlarmsSummary(ref Dictionary<Enum_EventIdentifier, int> summary)
        {
            int count = 0;
            int total = 0;
            // The caller's dictionary is cleared and filled in place, so m_alarmsSummary holds
            // only the types present in AlarmsInfo.
            summary.Clear();

            foreach (CAlarmInfo info in this.AlarmsInfo)
            {
                if (summary.ContainsKey(info.alarmType))
                {
                    count = summary[info.alarmType];
                    count++;
                    summary[info.alarmType] = count;
                }
                else
                {
                    //add new entry
                    count = 1;
                    summary[info.alarmType] = count;
                }

                // Example: three alarms of one type add 1 + 2 + 3 = 6 to the total, while the
                // summary entry holds 3.
                total += count;
            }


            return total;
        }

        /// <summary>
        /// Fills filtered with the alarms of alarmType, or with every alarm for AllAlarms; filtered
        /// is cleared first and keeps the order of AlarmsInfo.
        /// </summary>
        private void FilterByAlarmType(Enum_EventIdentifier alarmType, ref List<CAlarmInfo> filtered)
        {
            // Clearing first makes each call replace the result instead of adding to it.
            filtered.Clear();

            if (alarmType == Enum_EventIdentifier.AllAlarms)
            {
                // The same CAlarmInfo references are added in their original order, so row i
                // refers to AlarmsInfo[i] when no filter is set.
                filtered.AddRange(this.AlarmsInfo);
            }
            else
            {
                foreach (CAlarmInfo info in this.AlarmsInfo)
                {
                    if (info.alarmType == alarmType)
                    {
                        filtered.Add(info);
                    }
                }
            }

            return;
        }
        #endregion

        private void AlarmPanelGetHistoryBtn_Click(object sender, EventArgs e)
        {
            // Passes the click on to the alarms module of the main form's current instance, which
            // prompts for and downloads alarm history. The last argument is passed as false.
            MainApplicationForm.currentInstance.ThreePanePanel.AlarmsMod.PromptAndDownloadAlarmHistory(sender, e, false);
        }

        protected override void Dispose(bool disposing)
        {
            // Child controls are disposed by the base class. This step handles only the components
            // container.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Layout for the chart, the title labels, the toolbar and the alarms table; the
        /// constructor and the ViewMode setter reshape parts of it at runtime.
        /// </summary>
        private void InitializeComponent()
        {
            Dundas.Charting.WinControl.ChartArea chartArea1 = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series series1 = new Dundas.Charting.WinControl.Series();
            this.splitContainerVertical = new System.Windows.Forms.SplitContainer();
            this.splitContainerHorizontal = new System.Windows.Forms.SplitContainer();
            this.lblChartTitle = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chart1 = new Dundas.Charting.WinControl.Chart();
            this.splitContainerHorizontal2 = new System.Windows.Forms.SplitContainer();
            this.lblAlarmsTableTitle = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbtn_ackActiveAlarm = new System.Windows.Forms.ToolStripButton();
            this.tbtn_resetAllActiveAlarms = new System.Windows.Forms.ToolStripButton();
            this.lstAlarmTypesTable = new System.Windows.Forms.ListView();
            this.colAlarmNo = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colAlarmType = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colBatteryString = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colCell = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colStatus = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colSeverity = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colEventTime = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colThreshold = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colPeakValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colActualValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.splitContainerVertical.Panel1.SuspendLayout();
            this.splitContainerVertical.Panel2.SuspendLayout();
            this.splitContainerVertical.SuspendLayout();
            this.splitContainerHorizontal.Panel1.SuspendLayout();
            this.splitContainerHorizontal.Panel2.SuspendLayout();
            this.splitContainerHorizontal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.splitContainerHorizontal2.Panel1.SuspendLayout();
            this.splitContainerHorizontal2.Panel2.SuspendLayout();
            this.splitContainerHorizontal2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerVertical
            // 
            this.splitContainerVertical.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainerVertical.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainerVertical.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerVertical.Location = new System.Drawing.Point(0, 0);
            this.splitContainerVertical.Name = "splitContainerVertical";
            // 
            // splitContainerVertical.Panel1
            // 
            this.splitContainerVertical.Panel1.Controls.Add(this.splitContainerHorizontal);
            // 
            // splitContainerVertical.Panel2
            // 
            this.splitContainerVertical.Panel2.Controls.Add(this.splitContainerHorizontal2);
            this.splitContainerVertical.Size = new System.Drawing.Size(858, 295);
            this.splitContainerVertical.SplitterDistance = 364;
            this.splitContainerVertical.TabIndex = 0;
            // 
            // splitContainerHorizontal
            // 
            this.splitContainerHorizontal.Dock = DockStyle.Fill;
            this.splitContainerHorizontal.FixedPanel = FixedPanel.Panel1;
            this.splitContainerHorizontal.IsSplitterFixed = true;
            this.splitContainerHorizontal.Location = new System.Drawing.Point(0, 0);
            this.splitContainerHorizontal.Name = "splitContainerHorizontal";
            this.splitContainerHorizontal.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerHorizontal.Panel1
            // 
            this.splitContainerHorizontal.Panel1.Controls.Add(this.lblChartTitle);
            this.splitContainerHorizontal.Panel1.Controls.Add(this.label2);
            // 
            // splitContainerHorizontal.Panel2
            // 
            this.splitContainerHorizontal.Panel2.Controls.Add(this.chart1);
            this.splitContainerHorizontal.Size = new System.Drawing.Size(362, 293);
            this.splitContainerHorizontal.SplitterDistance = 35;
            this.splitContainerHorizontal.TabIndex = 0;
            // 
            // lblChartTitle
            // 
            this.lblChartTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblChartTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChartTitle.Location = new System.Drawing.Point(0, 0);
            this.lblChartTitle.Name = "lblChartTitle";
            this.lblChartTitle.Size = new System.Drawing.Size(362, 35);
            this.lblChartTitle.TabIndex = 2;
            this.lblChartTitle.Text = "Active Alarms";
            this.lblChartTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(362, 35);
            this.label2.TabIndex = 1;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chart1
            // 
            this.chart1.AlwaysRecreateHotregions = true;
            this.chart1.BackColor = System.Drawing.Color.Transparent;
            this.chart1.BackGradientEndColor = System.Drawing.Color.White;
            this.chart1.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            this.chart1.BackImageTranspColor = System.Drawing.Color.Transparent;
            this.chart1.BorderLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(59)))), ((int)(((byte)(105)))));
            this.chart1.BorderLineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
            this.chart1.BorderLineWidth = 2;
            this.chart1.BorderSkin.FrameBackColor = System.Drawing.Color.SteelBlue;
            this.chart1.BorderSkin.FrameBackGradientEndColor = System.Drawing.Color.LightBlue;
            this.chart1.BorderSkin.FrameBackImageTranspColor = System.Drawing.Color.Transparent;
            this.chart1.BorderSkin.FrameBorderWidth = 2;
            this.chart1.BorderSkin.PageColor = System.Drawing.Color.Transparent;
            this.chart1.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;
            chartArea1.Area3DStyle.Enable3D = true;
            chartArea1.Area3DStyle.Light = Dundas.Charting.WinControl.LightStyle.Realistic;
            chartArea1.AxisX.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.LightSteelBlue;
            chartArea1.AxisX.MajorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dash;
            chartArea1.AxisX2.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartArea1.AxisY.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.LightSteelBlue;
            chartArea1.AxisY.MajorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dash;
            chartArea1.AxisY2.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartArea1.BackColor = System.Drawing.Color.Transparent;
            chartArea1.BackGradientEndColor = System.Drawing.Color.Transparent;
            chartArea1.BorderColor = System.Drawing.Color.Transparent;
            chartArea1.Name = "StringAlarms";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.BackColor = System.Drawing.Color.Transparent;
            legend1.BackGradientEndColor = System.Drawing.Color.Silver;
            legend1.BackGradientType = Dundas.Charting.WinControl.GradientType.VerticalCenter;
            legend1.BorderColor = System.Drawing.Color.Gray;
            legend1.Enabled = false;
            legend1.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Column;
            legend1.Name = "Default";
            legend1.ShadowOffset = 2;
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(0, 0);
            this.chart1.Name = "chart1";
            this.chart1.Palette = Dundas.Charting.WinControl.ChartColorPalette.SemiTransparent;
            series1.BackGradientEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(190)))), ((int)(((byte)(220)))));
            series1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            series1.CustomAttributes = "PieLabelStyle=Outside, DrawingStyle=LightToDark, PieDrawingStyle=Concave";
            series1.Name = "StringAlarms";
            series1.PaletteCustomColors = new System.Drawing.Color[0];
            series1.ShadowOffset = 2;
            series1.ShowLabelAsValue = true;
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(362, 254);
            this.chart1.TabIndex = 2;
            this.chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseMove);
            // 
            // splitContainerHorizontal2
            // 
            this.splitContainerHorizontal2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerHorizontal2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerHorizontal2.IsSplitterFixed = true;
            this.splitContainerHorizontal2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerHorizontal2.Name = "splitContainerHorizontal2";
            this.splitContainerHorizontal2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerHorizontal2.Panel1
            // 
            this.splitContainerHorizontal2.Panel1.Controls.Add(this.lblAlarmsTableTitle);
            this.splitContainerHorizontal2.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainerHorizontal2.Panel2
            // 
            this.splitContainerHorizontal2.Panel2.Controls.Add(this.lstAlarmTypesTable);
            this.splitContainerHorizontal2.Size = new System.Drawing.Size(488, 293);
            this.splitContainerHorizontal2.SplitterDistance = 49;
            this.splitContainerHorizontal2.TabIndex = 0;
            // 
            // lblAlarmsTableTitle
            // 
            this.lblAlarmsTableTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlarmsTableTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAlarmsTableTitle.Location = new System.Drawing.Point(0, 25);
            this.lblAlarmsTableTitle.Name = "lblAlarmsTableTitle";
            this.lblAlarmsTableTitle.Size = new System.Drawing.Size(488, 24);
            this.lblAlarmsTableTitle.TabIndex = 0;
            this.lblAlarmsTableTitle.Text = "Alarms View";
            this.lblAlarmsTableTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtn_ackActiveAlarm,
            this.tbtn_resetAllActiveAlarms});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(488, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tbtn_ackActiveAlarm
            // 
            this.tbtn_ackActiveAlarm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtn_ackActiveAlarm.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtn_ackActiveAlarm.Name = "tbtn_ackActiveAlarm";
            this.tbtn_ackActiveAlarm.Size = new System.Drawing.Size(23, 22);
            this.tbtn_ackActiveAlarm.Text = "toolStripButton1";
            this.tbtn_ackActiveAlarm.ToolTipText = "Acknowledge Active Alarm";
            // 
            // tbtn_resetAllActiveAlarms
            // 
            this.tbtn_resetAllActiveAlarms.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtn_resetAllActiveAlarms.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtn_resetAllActiveAlarms.Name = "tbtn_resetAllActiveAlarms";
            this.tbtn_resetAllActiveAlarms.Size = new System.Drawing.Size(23, 22);
            this.tbtn_resetAllActiveAlarms.Text = "toolStripButton2";
            this.tbtn_resetAllActiveAlarms.ToolTipText = "Reset All Active Alarms";
            // 
            // lstAlarmTypesTable
            // 
            this.lstAlarmTypesTable.BackColor = System.Drawing.SystemColors.Window;
            this.lstAlarmTypesTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAlarmNo,
            this.colAlarmType,
            this.colBatteryString,
            this.colCell,
            this.colStatus,
            this.colSeverity,
            this.colEventTime,
            this.colThreshold,
            this.colPeakValue,
            this.colActualValue});
            this.lstAlarmTypesTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstAlarmTypesTable.FullRowSelect = true;
            this.lstAlarmTypesTable.GridLines = true;
            this.lstAlarmTypesTable.HideSelection = false;
            this.lstAlarmTypesTable.Location = new System.Drawing.Point(0, 0);
            this.lstAlarmTypesTable.Name = "lstAlarmTypesTable";
            this.lstAlarmTypesTable.Size = new System.Drawing.Size(488, 240);
            this.lstAlarmTypesTable.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lstAlarmTypesTable.TabIndex = 0;
            this.lstAlarmTypesTable.UseCompatibleStateImageBehavior = false;
            this.lstAlarmTypesTable.View = System.Windows.Forms.View.Details;
            // 
            // colAlarmNo
            // 
            this.colAlarmNo.Text = "Alarm #";
            this.colAlarmNo.Width = 54;
            // 
            // colAlarmType
            // 
            this.colAlarmType.Text = "Alarm Type";
            this.colAlarmType.Width = 118;
            // 
            // colBatteryString
            // 
            this.colBatteryString.Text = "Battery String";
            this.colBatteryString.Width = 104;
            // 
            // colCell
            // 
            this.colCell.Text = "Cell";
            this.colCell.Width = 34;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 106;
            // 
            // colSeverity
            // 
            this.colSeverity.Text = "Severity";
            this.colSeverity.Width = 89;
            // 
            // colEventTime
            // 
            this.colEventTime.Text = "Event Time";
            this.colEventTime.Width = 111;
            // 
            // colThreshold
            // 
            this.colThreshold.Text = "Threshold";
            this.colThreshold.Width = 91;
            // 
            // colPeakValue
            // 
            this.colPeakValue.Text = "Peak Value";
            this.colPeakValue.Width = 88;
            // 
            // colActualValue
            // 
            this.colActualValue.Text = "Actual Value";
            this.colActualValue.Width = 90;
            // 
            // Alarms_Panel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.splitContainerVertical);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Alarms_Panel";
            this.Size = new System.Drawing.Size(858, 295);
            this.splitContainerVertical.Panel1.ResumeLayout(false);
            this.splitContainerVertical.Panel2.ResumeLayout(false);
            this.splitContainerVertical.ResumeLayout(false);
            this.splitContainerHorizontal.Panel1.ResumeLayout(false);
            this.splitContainerHorizontal.Panel2.ResumeLayout(false);
            this.splitContainerHorizontal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.splitContainerHorizontal2.Panel1.ResumeLayout(false);
            this.splitContainerHorizontal2.Panel1.PerformLayout();
            this.splitContainerHorizontal2.Panel2.ResumeLayout(false);
            this.splitContainerHorizontal2.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Chart side on the left and table side on the right. Its SplitterDistance is added to a
        /// row click's X position to place the menu.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainerVertical;
        /// <summary>
        /// Chart title above the chart. Its SplitterDistance is added to a row click's Y position
        /// to place the menu.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainerHorizontal;
        /// <summary>
        /// The alarms table. Its column set depends on ViewMode, and row order depends on the last
        /// column click.
        /// </summary>
        private System.Windows.Forms.ListView lstAlarmTypesTable;
        /// <summary>
        /// Holds each alarm's zero-based index in the filtered list, which UpdateData parses back
        /// to find the alarm.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colAlarmNo;
        private System.Windows.Forms.ColumnHeader colAlarmType;
        /// <summary>
        /// Toolbar and table title above the table, with a fixed splitter.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainerHorizontal2;
        private System.Windows.Forms.Label lblAlarmsTableTitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ColumnHeader colCell;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colSeverity;
        /// <summary>
        /// Shown in historical mode. The active modes remove it.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colEventTime;
        private System.Windows.Forms.ColumnHeader colThreshold;
        /// <summary>
        /// Inserted after Threshold in historical mode and removed in both active modes.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colPeakValue;
        /// <summary>
        /// Inserted after Threshold in active string mode and removed in historical mode.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colActualValue;
        private System.Windows.Forms.Label lblChartTitle;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbtn_ackActiveAlarm;
        private System.Windows.Forms.ToolStripButton tbtn_resetAllActiveAlarms;
        private Dundas.Charting.WinControl.Chart chart1;
        /// <summary>
        /// Both string modes remove it and ViewMode never inserts it again, so it shows only while
        /// the designer columns are still in place.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colBatteryString;
    }
}
